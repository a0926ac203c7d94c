/*
 * Wraps a WinForms TextBox so that only text forming a decimal within Minimum and Maximum can be
 * typed or pasted, and publishes the parsed number through DecimalValue. Keystrokes are filtered
 * in the KeyPress handler, which builds the text that would result and parses it with the current
 * culture; Ctrl+V, Ctrl+C and Ctrl+X are handled in KeyDown instead. Each text change is reparsed
 * in the TextChanged handler, which stores the number in DecimalValue and raises
 * DecimalValueChanged. A lone sign, a lone decimal separator or a sign followed by a separator is
 * allowed while typing and counts as no value. The parse helpers share the decValue, style and
 * culture fields, so each parse result must be read right after the parse runs.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace DiverOffice.Gui.Controls
{
    /// <summary>
    /// User control hosting a single inner TextBox; the value callers read is kept apart from the
    /// text shown, and the two are kept in step by the setters and the TextChanged handler.
    /// </summary>
    class DecimalTextBox : UserControl
    {
        #region MemberVariables

        /// <summary>
        /// Parse style and culture are reset before each parse by the key and validation handlers;
        /// only a leading sign and a decimal point are accepted, so group separators and exponents
        /// never parse.
        /// </summary>
        private NumberStyles style;
        private CultureInfo culture;
        private decimal minimum;
        private decimal maximum;
        private bool m_allowDecimal = true;
        /// <summary>
        /// Output of the most recent TryParse; CheckTextIsValidNumber writes it and the TextChanged
        /// handler reads it straight afterwards, so no other parse may run between the two.
        /// </summary>
        private decimal decValue;
        private string originalText;
        private string resultText;
        private bool m_enabled;
        /// <summary>
        /// Total digits allowed; both scale properties must stay strictly below it, which the scale
        /// setters enforce.
        /// </summary>
        private int m_precision = 8;
        private int m_scaleOnFocus = 2;
        private int m_scaleOnLostFocus = 2;
        private bool m_allowNegative;
        /// <summary>
        /// Variable to store temporarily the value given by the user (out of possible span range) in order to eliminate possible rounding out the value
        /// </summary>
        private decimal? m_internalValue = null;
        /// <summary>
        /// Value given back to the owner; null means the box is empty or holds only a partial
        /// entry.
        /// </summary>
        private decimal? m_currentDecimalValue = null;
        private bool m_checkPrecision;
        private System.ComponentModel.IContainer components;
        private TextBox tbDecimal;
        #endregion


        /// <summary>
        /// Custom event handler for DecimalValueChanged
        /// </summary>
        public event EventHandler DecimalValueChanged;       
        
        /// <summary>
        /// Constructor
        /// </summary>
        public DecimalTextBox()
        {
            InitializeComponent();
            maximum = 1000000M;
            minimum = -1000000M;

            // The box's own shortcuts are turned off so that copy, cut and paste reach only the
            // KeyDown handler, where pasted text is checked.
            m_enabled = tbDecimal.Enabled;
            tbDecimal.ShortcutsEnabled = false;
            tbDecimal.TextAlign = HorizontalAlignment.Right;
            tbDecimal.Text = "";

            tbDecimal.LostFocus += new EventHandler(TbDecimal_LostFocus);
            tbDecimal.GotFocus += new EventHandler(TbDecimal_GotFocus);
            tbDecimal.TextChanged += new EventHandler(TbDecimal_TextChanged);
            tbDecimal.KeyDown += new KeyEventHandler(TbDecimal_KeyDown);
            tbDecimal.KeyPress += new KeyPressEventHandler(TbDecimal_KeyPress);
            tbDecimal.Validating += new System.ComponentModel.CancelEventHandler(TbDecimal_Validating);
        }
        

        public int DecimalPrecision
        {
            get { return m_precision; }
            set
            {
                // A rejected value shows a message box and leaves the old precision in place.
                if (value < 0)
                {
                    MessageBox.Show("Precision cannot be negative!", "Decimal TextBox", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }               
                else if (value < this.DecimalScaleOnFocus)
                {
                    // The scale is lowered before the new precision is stored, so the scale setter
                    // still checks against the old precision; with precision 8 and scale 2,
                    // setting precision 1 first sets the scale to 1 (1 < 8 passes) and then stores
                    // precision 1.
                    this.DecimalScaleOnFocus = value;
                }
                this.m_precision = value;
            }
        }

        public bool AllowDecimal
        {
            get { return m_allowDecimal; }
            set
            {
                m_allowDecimal = value;
            }
        }

        public bool CheckPrecision
        {
            get { return m_checkPrecision; }
            set { m_checkPrecision = value; }
        }

        public int DecimalScaleOnFocus
        {
            get { return m_scaleOnFocus; }
            set
            {
                // Accepted values run from zero up to one less than DecimalPrecision; anything
                // else shows a message box and keeps the previous scale.
                if (value < 0)
                {
                    MessageBox.Show("Scale cannot be negative!", "Decimal TextBox", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;                    
                } 
                else if (value >= this.DecimalPrecision)
                {
                    MessageBox.Show("Scale cannot be larger than precission!", "Decimal TextBox", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                m_scaleOnFocus = value;
            }
        }

        public int DecimalScaleOnLostFocus
        {
            get { return m_scaleOnLostFocus; }
            set
            {
                // Same range as DecimalScaleOnFocus: zero up to one less than DecimalPrecision,
                // otherwise a message and no change.
                if (value < 0)
                {
                    MessageBox.Show("Scale cannot be negative!", "Decimal TextBox", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else if (value >= this.DecimalPrecision)
                {                    
                    MessageBox.Show("Scale cannot be larger than precesion!", "Decimal TextBox", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                m_scaleOnLostFocus = value;
            }
        }

        public bool AllowNegative
        {
            get { return m_allowNegative; }
            set { m_allowNegative = value; }
        }

        private string DecimalSeperator
        {
            // Read from the current culture on each access, so a culture change takes effect
            // without rebuilding the control.
            get { return NumberFormatInfo.CurrentInfo.NumberDecimalSeparator; }
        }

        private string GroupSeperator
        {
            get 
            { 
                return NumberFormatInfo.CurrentInfo.NumberGroupSeparator; 
            }
        }

        /// <summary>
        /// This is the returned value to the owner of the control and not the value seen in the textbox
        /// </summary>
        public object DecimalValue
        {
            get
            {
                return m_currentDecimalValue;
            }
            set
            {
                // The separators are read from the current culture so that the partial entries
                // recognised here match those the key handlers let through.
                NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
                string decimalSep = nfi.NumberDecimalSeparator;
                string groupSep = nfi.NumberGroupSeparator;
                string negSep = nfi.NegativeSign;
                string posSep = nfi.PositiveSign;

                if (value == null)
                {
                    // A null value clears the box unless it holds a partial entry, so typing a
                    // lone sign is not wiped when the TextChanged handler sets the value to null;
                    // the event is raised even if the value was already null.
                    if (tbDecimal.Text != negSep && tbDecimal.Text != String.Concat(negSep, decimalSep)
                        && tbDecimal.Text != decimalSep)
                    {
                        tbDecimal.Text = string.Empty;
                    }
                    m_currentDecimalValue = null;                    
                    OnDecimalValueChanged(new EventArgs());
                    return;
                }

                // Equals compares the boxed value with the boxed current value, so assigning the
                // number already held does nothing and raises no event.
                if (!value.Equals(m_currentDecimalValue))
                {
                    // Zero is written back only when its text already matches or the box is empty;
                    // typing "0." parses to 0, whose text "0" differs, so the box keeps "0." and
                    // the user can go on typing decimals.
                    if (Convert.ToDecimal(value) != 0 || Convert.ToString(value) == tbDecimal.Text || tbDecimal.Text.Equals(String.Empty))
                    {
                        int textLength = tbDecimal.Text.Length;
                        int selectionStart = tbDecimal.SelectionStart;
                        string newText = Convert.ToString(value);
                        // When the new text is one character longer than the old, the caret moves
                        // one place right; equal lengths keep it where it was.
                        if (newText.Length == textLength + 1)
                        {
                            selectionStart++;
                        }
                        tbDecimal.Text = newText;
                        tbDecimal.SelectionStart = selectionStart;
                    }

                    try
                    {
                        // If the value cannot be turned into a decimal, the held value becomes
                        // null, yet the event is still raised.
                        m_currentDecimalValue = Convert.ToDecimal(value);
                    }
                    catch
                    {
                        m_currentDecimalValue = null;
                    }
                    OnDecimalValueChanged(new EventArgs());
                }
            }
        }

        public void Clear()
        {
            // Clearing the text runs the TextChanged handler, which sets DecimalValue to null and
            // raises DecimalValueChanged.
            tbDecimal.Text = string.Empty;
        }

        /// <summary>
        /// Checks the entry of the decimal and only allows valid ones
        /// </summary>
        /// <param name="sender">TextBox object, the one in the upper containr</param>
        /// <param name="e">Key Press arguments</param>
        private void TbDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            originalText = tbDecimal.Text;
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            string decimalSep = nfi.NumberDecimalSeparator;
            string groupSep = nfi.NumberGroupSeparator;
            string negSep = nfi.NegativeSign;
            string posSep = nfi.PositiveSign;

            style = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            culture = CultureInfo.CurrentCulture;

            // Builds the text the key would produce by replacing the current selection with the
            // typed character; with "12" fully selected and "5" typed, the result is "5".
            resultText = originalText.Remove(tbDecimal.SelectionStart, tbDecimal.SelectionLength);
            resultText = resultText.Insert(tbDecimal.SelectionStart, e.KeyChar.ToString());

            // Partial entries are let through unparsed because none of them is a number yet.
            if (!resultText.Equals(negSep) && !resultText.Equals(posSep) && !resultText.Equals(decimalSep)
                && !resultText.Equals(String.Concat(negSep, decimalSep)))
            {
                // Character 8 is backspace, which is never blocked here; any other key that yields
                // text that does not parse is rejected. With Maximum 1000000 and "100000" in the
                // box, typing "0" gives 1000000 and is kept, while another "0" gives 10000000 and
                // is dropped.
                if (Decimal.TryParse(resultText, style, culture, out decValue) && e.KeyChar != 8)
                {                    
                    // A key is kept only if the result lies within Minimum and Maximum.
                    if (!(decValue >= minimum && decValue <= maximum))
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    if (e.KeyChar != 8)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the entry of the decimal and only allows valid ones
        /// </summary>
        private bool CheckTextIsValidNumber(bool bPasteAction)
        {
            bool bResult = false;
            string aux = string.Empty;
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            string decimalSep = nfi.NumberDecimalSeparator;
            string groupSep = nfi.NumberGroupSeparator;
            string negSep = nfi.NegativeSign;
            string posSep = nfi.PositiveSign;

            style = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            culture = CultureInfo.CurrentCulture;

            // The clipboard is read even when no paste takes place; its text is used only when
            // bPasteAction is true.
            aux = Clipboard.GetText(TextDataFormat.Text);

            // The selected span is removed before parsing, and for a paste the clipboard text is
            // inserted at the selection start, so the check sees the text as it would be after the
            // edit.
            string checkedText = tbDecimal.Text.Remove(tbDecimal.SelectionStart, tbDecimal.SelectionLength);
            if (bPasteAction)
            {
                checkedText = checkedText.Insert(tbDecimal.SelectionStart, aux);
            }
            // When only a partial entry is present, TryParse has failed and left decValue at zero,
            // so the range check below accepts it only while zero lies between Minimum and
            // Maximum.
            if (Decimal.TryParse(checkedText, style, culture, out decValue)
                || checkedText.Equals(negSep) || checkedText.Equals(posSep) || checkedText.Equals(decimalSep)
                || checkedText.Equals(String.Concat(negSep, decimalSep)) || checkedText.Equals(String.Concat(posSep, decimalSep)))
            {
                if (decValue >= minimum && decValue <= maximum)
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }
            }
            else
            {
                bResult = false;
            }
            return bResult;
        }
        

        /// <summary>
        /// Handles the copy, cut and paste shortcuts
        /// </summary>
        /// <param name="sender">tbDecimal</param>
        /// <param name="e">Key Arguments</param>
        private void TbDecimal_KeyDown(object sender, KeyEventArgs e)
        {
            bool bAuxTimeAction = false;
            bool bIsCtrlZ = e.KeyCode == Keys.Z && e.Modifiers == Keys.Control;

            bool bIsCtrlX = e.KeyCode == Keys.X && e.Modifiers == Keys.Control;
            bool bIsCtrlC = e.KeyCode == Keys.C && e.Modifiers == Keys.Control;

            if ((e.KeyCode == Keys.V)
                && (e.Modifiers == Keys.Control))
            {
                // Retrieve the text from the clipboard.
                string strPaste = string.Empty;

                strPaste = Clipboard.GetText(TextDataFormat.Text);

                int editSelectionStart = tbDecimal.SelectionStart;
                int editSelectionLength = tbDecimal.SelectionLength;
                // The paste is applied only if the spliced text passes the number and range check;
                // the caret is then put after the pasted text, so pasting "5" into "1234" with the
                // caret at 2 gives "12534" with the caret at 3.
                if (CheckTextIsValidNumber(true))
                {
                    // Assigning through this control's Text setter updates the held value and
                    // raises DecimalValueChanged before the TextChanged handler reparses the box.
                    Text = tbDecimal.Text.Remove(editSelectionStart, editSelectionLength).Insert(editSelectionStart, strPaste);
                    tbDecimal.SelectionStart = editSelectionStart + strPaste.Length;
                }
                // Marked so that the key press is suppressed below, keeping the paste keystroke
                // from also reaching the KeyPress filter.
                bAuxTimeAction = true;
            }
            
            // The clipboard refuses empty text, so nothing is copied or cut without a selection.
            if (bIsCtrlC)
            {
                if (tbDecimal.SelectionLength > 0)
                {
                    Clipboard.SetText(tbDecimal.SelectedText);
                }
                e.Handled = true;
                return;
            }

            if (bIsCtrlX)
            {
                int editSelectionStart = tbDecimal.SelectionStart;

                // The selected text goes to the clipboard before it is removed, and the caret is
                // put back where the selection began.
                if (tbDecimal.SelectionLength > 0)
                {
                    Clipboard.SetText(tbDecimal.SelectedText);
                }
                Text = tbDecimal.Text.Remove(editSelectionStart, tbDecimal.SelectionLength);
                
                tbDecimal.SelectionStart = editSelectionStart;
                e.Handled = true;
                return;
            }
            
            if (bAuxTimeAction)
            {
                e.SuppressKeyPress = true;
            }
            else
            {                
                base.OnKeyDown(e);
            }
        }

        private void TbDecimal_TextChanged(object sender, EventArgs e)
        {
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            string decimalSep = nfi.NumberDecimalSeparator;
            string groupSep = nfi.NumberGroupSeparator;
            string negSep = nfi.NegativeSign;
            string posSep = nfi.PositiveSign;
            string text = tbDecimal.Text;
            // Runs first so that decValue holds the parse of the current text when it is stored
            // below.
            bool isValidNumber = CheckTextIsValidNumber(false);

            // Partial entries clear the held value, but only when one is set, so repeated partial
            // edits raise no further events.
            if (text.Equals(negSep) || text.Equals(posSep) || text.Equals(decimalSep) ||
                text.Equals(String.Concat(negSep, decimalSep)) || text.Equals(String.Concat(posSep, decimalSep)))
            {
                if (DecimalValue != null)
                {
                    DecimalValue = null;
                }
            }
            else
            {
                if (isValidNumber)
                {
                    m_internalValue = decValue;
                    DecimalValue = decValue;
                }
                else
                {
                    // Text that is neither a partial entry nor a valid number within range leaves
                    // the last held value unchanged, unless the box is empty, which clears it.
                    if (text.Equals(String.Empty))
                    {
                        DecimalValue = null;
                    }
                }
            }
        }


        void TbDecimal_GotFocus(object sender, EventArgs e)
        {
            
        }

        void TbDecimal_LostFocus(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns the text of the textbox
        /// </summary>
        /// <returns>the text as entered</returns>
        protected string FormatNumber()
        {
            // Returns the box text exactly as entered, with no rounding or formatting applied.
            StringBuilder result = new StringBuilder();

            return tbDecimal.Text;
        }

        /// <summary>
        /// This property determines the minimum value allowed by this control, it defaults to -1000000
        /// </summary>
        public decimal Minimum
        {
            get { return minimum; }
            set { minimum = value; }
        }

        /// <summary>
        /// This property determines the maximum value allowed by this control, it defaults to 1000000
        /// </summary>
        public decimal Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }
        private void TbDecimal_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Event Raiser
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected void OnDecimalValueChanged(EventArgs e)
        {
            // The null check skips raising when no handler is attached.
            if (DecimalValueChanged != null)
            {
                DecimalValueChanged(this, e);
            }
        }

        /// <summary>
        /// Replaces the control's Text so that callers read and write the inner box rather than the
        /// user control's own caption.
        /// </summary>
        public override string Text
        {
            get
            {
                // Gives the box's text only while a value is held, and empty otherwise.
                if (m_currentDecimalValue.HasValue)
                {
                    return tbDecimal.Text;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Text that does not convert to a decimal empties the box and sets the value to
                // null; either way DecimalValueChanged is raised once here, before the TextChanged
                // handler reparses the box.
                try
                {
                    tbDecimal.Text = Convert.ToString(value);
                    m_currentDecimalValue = Convert.ToDecimal(value);
                    OnDecimalValueChanged(new EventArgs());
                }
                catch
                {
                    tbDecimal.Text = string.Empty;
                    m_currentDecimalValue = null;
                    OnDecimalValueChanged(new EventArgs());
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            // Disposes the designer components only on an explicit dispose, then lets the base
            // class release the rest.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DecimalTextBox));
            this.tbDecimal = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            resources.ApplyResources(this.tbDecimal, "tbDecimal");
            this.tbDecimal.Name = "tbDecimal";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.Controls.Add(this.tbDecimal);
            this.Name = "DecimalTextBox";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
