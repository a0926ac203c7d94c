/*
 * A WinForms user control that wraps one TextBox and keeps its content a number within Minimum and
 * Maximum. It filters single keystrokes in KeyPress and Ctrl-V, Ctrl-C, Ctrl-X and Delete in
 * KeyDown. On each text change it parses the text with the current culture and stores the result
 * as a nullable decimal, which NumericValue and Text report and NumericValueChanged announces. The
 * TextChanged and LostFocus handlers rewrite the box's text under the m_isNoChangeEvent guard, so
 * the change events their own writes cause return early. InitializeComponent must run before the
 * constructor touches tbNumeric.
 */
using System;
using System.Windows.Forms;

namespace DiverOffice.Gui.Controls
{
    internal partial class NumericTextBox : UserControl
    {
        /// <summary>
        /// Lower bound used by KeyPress, the paste handler and TextChanged; the constructor sets it
        /// to -1000000.
        /// </summary>
        private decimal
            minimum;

        /// <summary>
        /// Upper bound used by the same three places; the constructor sets it to 1000000.
        /// </summary>
        private decimal
            maximum;

        /// <summary>
        /// Enabled state reported by the Enabled property and copied to the inner box when that
        /// property is set.
        /// </summary>
        private Boolean m_enabled;

        /// <summary>
        /// Starts false, so the minus key is swallowed until AllowNegative is set.
        /// </summary>
        private Boolean m_allowNegative;

        /// <summary>
        /// True while TextChanged or LostFocus rewrite tbNumeric.Text, so the nested TextChanged
        /// returns at its guard. The empty-text and lone-sign branch runs before that guard and so
        /// still runs during nested calls.
        /// </summary>
        private Boolean m_isNoChangeEvent = false;
        /// <summary>
        /// Last value parsed by TextChanged or LostFocus; TextChanged compares the length of its
        /// string with the box text to move the caret.
        /// </summary>
        private decimal? m_internalValue = null;


        /// <summary>
        /// Backing delegate for NumericValueChanged; OnNumericValueChanged invokes it.
        /// </summary>
        private EventHandler m_numericValueChangedHandler;
        public event EventHandler NumericValueChanged
        {
            add { m_numericValueChangedHandler += value; }
            remove { m_numericValueChangedHandler -= value; }
        }

        public NumericTextBox()
        {
            // Creates tbNumeric, so it must come before any line below that uses the box.
            InitializeComponent();
            maximum = 1000000;
            minimum = -1000000;

            m_enabled = tbNumeric.Enabled;
            tbNumeric.TextAlign =     HorizontalAlignment.Right;

            // Runs before the TextChanged handler is attached below, so clearing the box here
            // raises no value change.
            tbNumeric.Text = "";

            tbNumeric.LostFocus += new System.EventHandler(this.tbNumeric_LostFocus);
            tbNumeric.GotFocus += new System.EventHandler(this.tbNumeric_GotFocus);

            tbNumeric.TextChanged += new System.EventHandler(this.tbNumeric_TextChanged);
            tbNumeric.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbNumeric_KeyDown);

            tbNumeric.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbNumeric_KeyPress);
            tbNumeric.Validating += new System.ComponentModel.CancelEventHandler(this.tbNumeric_Validating);
        }

        /// <summary>
        /// This declares a new member with the inherited name, so it is used only through a
        /// reference typed as NumericTextBox. It enables or disables the inner box, not the user
        /// control itself.
        /// </summary>
        public Boolean Enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                tbNumeric.Enabled = m_enabled;

            }

        }

        /// <summary>
        /// Upper limit for both scale settings; their setters reject any value greater than or
        /// equal to it.
        /// </summary>
        private int m_precision = 8;


        public int NumericPrecision
        {
            get { return m_precision; }
            set
            {

                // A negative precision shows a message and keeps the old value.
                if (value < 0)
                {
                    MessageBox.Show("Precision cannot be negative!",
                              "Numeric TextBox",
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Asterisk);
                    return;
                }
                else if (value < NumericScaleOnFocus)
                {
                    // The scale is assigned while m_precision still holds the old value, so the
                    // scale setter checks against the old precision. With precision 8 and scale 2,
                    // setting precision 1 first makes the scale 1 and then the precision 1. The
                    // lost-focus scale is left as it is.
                    NumericScaleOnFocus = value;
                }

                m_precision = value;

            }
        }

        /// <summary>
        /// KeyPress is the only place that reads this; when it is false, only digits can be typed,
        /// but paste and the Text setter can still add a decimal separator.
        /// </summary>
        private bool m_allowDecimal = true;
        public bool AllowDecimal{
            get { return m_allowDecimal; }
            set {
                m_allowDecimal = value;
            }
        }

        /// <summary>
        /// When true, KeyPress rejects a keystroke that would leave more fraction digits than
        /// NumericScaleOnFocus. With scale 2, typing "5" after "3.14" gives "3.145", which has 3
        /// fraction digits, so the key is dropped.
        /// </summary>
        private bool m_checkPrecision = false;
        public bool CheckPrecision
        {
            get { return m_checkPrecision; }
            set
            {
                m_checkPrecision = value;
            }
        }


        /// <summary>
        /// Number of fraction digits the precision check allows. A value of zero also turns off the
        /// separator-based caret handling in KeyPress and TextChanged.
        /// </summary>
        private int m_scaleOnFocus = 2;
        public int NumericScaleOnFocus
        {
            get { return m_scaleOnFocus; }
            set
            {

                // A rejected value shows a message and keeps the old scale. With precision 8,
                // scales 0 to 7 are accepted.
                if (value < 0)
                {
                    MessageBox.Show("Scale cannot be negative!",
                                 "Numeric TextBox",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                    return;

                }
                else if (value >= NumericPrecision)
                {
                    MessageBox.Show("Scale cannot be larger than precission!",
                                 "Numeric TextBox",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                    return;
                }

                m_scaleOnFocus = value;

            }

        }

        /// <summary>
        /// Only tested against zero, in TextChanged and LostFocus, where it chooses which branch
        /// assigns the formatted text.
        /// </summary>
        private int m_scaleOnLostFocus = 2;
        public int NumericScaleOnLostFocus
        {
            get { return m_scaleOnLostFocus; }
            set
            {
                // Same limits as the on-focus scale: it must be non-negative and below
                // NumericPrecision, otherwise a message is shown and the old value is kept.
                if (value < 0)
                {
                    MessageBox.Show("Scale cannot be negative!",
                                      "Numeric TextBox",
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Asterisk);
                    return;

                }
                else if (value >= NumericPrecision)
                {
                    MessageBox.Show("Scale cannot be larger than precesion!",
                                 "Numeric TextBox",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                    return;
                }


                m_scaleOnLostFocus = value;
            }

        }

        /// <summary>
        /// Read by the minus-key handling in KeyPress and by the lone "-" check in TextChanged.
        /// </summary>
        public Boolean AllowNegative
        {
            get { return m_allowNegative; }
            set { m_allowNegative = value; }
        }

        /// <summary>
        /// The value reported by NumericValue and Text; it is null when the box is empty or holds
        /// only a sign or a separator.
        /// </summary>
        private decimal? m_currentNumericValue = null;

        /// <summary>
        /// Read from the current culture on each use, so it follows the thread's culture, such as
        /// "." or ",".
        /// </summary>
        private String DecimalSeperator
        {
            get { return System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator; }
        }

        /// <summary>
        /// Also read from the current culture on each use; KeyPress swallows it and TextChanged
        /// strips it when it comes first.
        /// </summary>
        private String GroupSeperator
        {
            get { return System.Globalization.NumberFormatInfo.CurrentInfo.NumberGroupSeparator; }
        }

        public object NumericValue
        {
            // Returns a boxed decimal, or null.
            get { return m_currentNumericValue; }
            set
            {
                if (value == null)
                {
                    // The null case raises the event even when the value was already null.
                    tbNumeric.Text = string.Empty;
                    m_currentNumericValue = null;
                    OnNumericValueChanged(new EventArgs());
                }
                else if (!value.Equals(m_currentNumericValue))
                {
                    // Setting the text first runs TextChanged, which may call this setter again
                    // with the parsed decimal, so NumericValueChanged can also be raised by that
                    // nested call.
                    tbNumeric.Text = Convert.ToString(value);
                    try
                    {
                        m_currentNumericValue = Convert.ToDecimal(value);
                    }
                    catch
                    {
                        // A value that cannot be converted leaves its string in the box but stores
                        // null.
                        m_currentNumericValue = null;
                    }

                    OnNumericValueChanged(new System.EventArgs());
                }
            }
        }


        public void Clear()
        {
            // TextChanged then takes the empty branch, which sets NumericValue to null and raises
            // the event.
            tbNumeric.Text = string.Empty;
        }


        /// <summary>
        /// Event handler.  Called by tbNumeric for key press events.
        /// </summary>
        private void tbNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Set below to true when the caret is at or before the decimal separator.
            Boolean IsInFractPart = false;
            // Caret position saved before the text is rewritten for the plus key.
            int k = 0;

           //  Handle Grouping Seperator
            if (e.KeyChar.Equals(Convert.ToChar(GroupSeperator)))
            {
                // Group separators are never typed; the key is dropped.
                e.Handled = true;
                return;
            }

            //  Handle Minus Sign
            if (e.KeyChar.Equals('-') )
            {
                if (AllowNegative)
                {
                    // Pressing minus replaces the whole text with "-" and puts the caret after it,
                    // so "12" becomes "-" rather than "-12".
                    tbNumeric.Text = "-";
                    tbNumeric.SelectionStart = 1;
                    e.Handled = true;
                    return;
                }

                e.Handled = true;
                return;
            }

            //  Handle Plus Sign
            if (e.KeyChar.Equals('+'))
            {
                //  convert to positive number
                if (tbNumeric.Text.IndexOf('-') >= 0)
                {
                    // For the plus key, with no selection the number is parsed as a double and
                    // negated, so "-12" becomes "12" and the caret moves one place left. If
                    // parsing fails, every minus sign is removed instead. If the whole text is
                    // selected, the box is cleared; a partial selection changes nothing.
                    int SLength = tbNumeric.SelectionLength;

                    if (SLength == 0)
                    {
                        k = tbNumeric.SelectionStart;
                        double d;
                        tbNumeric.Text = Double.TryParse(tbNumeric.Text, out d) ? Convert.ToString(d * -1) : tbNumeric.Text.Replace("-", String.Empty);
                        tbNumeric.SelectionStart = k - 1;
                        e.Handled = true;
                    }
                    else
                    {
                        //  remove the text specified by selection
                        if (tbNumeric.TextLength == tbNumeric.SelectionLength)
                        {
                            tbNumeric.Text = String.Empty;
                            e.Handled = true;
                        }
                    }
                }

                // The plus character itself is never inserted.
                e.Handled = true;
                return;
            }

            //  Backspace OK
            if (e.KeyChar == 8)
            {
                //  check for the return condition
                if (tbNumeric.SelectionLength == tbNumeric.Text.Length &&
                  !tbNumeric.Text.Trim().Equals(String.Empty))
                {
                    tbNumeric.Text = String.Empty;
                    tbNumeric.SelectionStart = 00;
                    e.Handled = true;
                }

                return;
            }

            //  Checks to see if it is a valid number
            String AllowedCharacters = String.Empty;
            if (AllowDecimal)
            {
                AllowedCharacters = "1234567890" + DecimalSeperator;
            }
            else
            {
                AllowedCharacters = "1234567890";
            }
            // Anything that is not a digit, or an allowed separator, is dropped. Letters and other
            // control characters are dropped too.
            if (AllowedCharacters.IndexOf(e.KeyChar) < 0)
            {
                e.Handled = true;
                return;
            }

            //  Check whether the caret is before the decimal separator
            if (m_scaleOnFocus != 0 && tbNumeric.Text.IndexOf(DecimalSeperator) >= 0)
            {
                // Example: for "12.5" the separator is at index 2, so a caret at index 1 gives
                // true and a caret at index 3 gives false.
                IsInFractPart = (tbNumeric.SelectionStart < tbNumeric.Text.IndexOf(DecimalSeperator) + 1);
            }

            //  Is the Seperator in Selection
            //         If YES, Modify the selection to the decimal parts
            if (e.KeyChar.ToString() == DecimalSeperator)
            {
                // A second separator is refused: typing "." in "1.5" does nothing.
                if (tbNumeric.Text.Trim().IndexOf(DecimalSeperator) >= 0)
                {
                    e.Handled = true;
                    return;
                }
                else if (IsInFractPart)
                {
                    tbNumeric.SelectionStart = tbNumeric.Text.IndexOf(DecimalSeperator) + 1;
                    tbNumeric.SelectionLength = 0;
                }
            }

            //  Check for Min and Max
            /*  The only chars that will get here are numbers and decimal chars */
            int selstart = tbNumeric.SelectionStart;
            int sellen = tbNumeric.SelectionLength;
            int textlen = tbNumeric.Text.Length;
            String newtext = tbNumeric.Text.Substring(0, selstart) +
                             e.KeyChar.ToString() +
                            tbNumeric.Text.Substring(selstart + sellen, textlen - selstart - sellen);

            Decimal newValue;
            // Text that does not parse, such as a lone separator, is let through without range or
            // precision checks.
            if (Decimal.TryParse(newtext, out newValue))
            {
                // With the default maximum, "100000" followed by "0" gives 1000000 and is
                // accepted; one more "0" is refused.
                if (newValue > maximum || newValue < minimum)
                {
                    e.Handled = true;
                    return;
                }

                    try
                    {
                        //  PRECISON CHECK 
                      
                        if (m_checkPrecision & 
                            newtext.IndexOf(DecimalSeperator) >= 0)
                        {
                            // Counts the characters after the separator: "3.145" has length 5 and
                            // the separator at index 1, which gives 5 - 1 - 1 = 3.
                            int annex = newtext.Length -
                                newtext.IndexOf(DecimalSeperator) - 1;
                            if (annex > m_scaleOnFocus)
                            {
                                e.Handled = true;
                                return;
                            }
                        }
                    }
                    catch
                    {
                        // Any exception in the check drops the key.
                        e.Handled = true;
                    }
                
            }

        }

        /// <summary>
        /// Event handler.  Called by tbNumeric for when the input key is being
        ///   forwarded to the control and when the key remains pressed.
        /// </summary>
        private void tbNumeric_KeyDown(object sender, KeyEventArgs e)
        {
            //  Handle the Windows shortcuts: Ctrl-V, Ctrl-C & Ctrl-X.  The data in
            //  the clipboard will be tested for suitability as input and failing this
            //  test, the handler will return, effectively ignoring the user's paste request.
            //  Ctrl-V, Paste
            if ((e.KeyCode == Keys.V) && ((e.Modifiers & Keys.Control) != 0))
            {
                // Ctrl-V builds the text that would result from replacing the selection with the
                // clipboard text. It parses that text with only AllowDecimalPoint, so a sign, a
                // group separator or whitespace makes the parse fail and the paste is ignored:
                // "-5" is never pasted.
                int selstart = tbNumeric.SelectionStart;
                int sellen = tbNumeric.SelectionLength;
                int textlen = tbNumeric.Text.Length;
                String clipdata = Clipboard.GetText();
                String newtext = tbNumeric.Text.Substring(0, selstart) + clipdata +
                               tbNumeric.Text.Substring(selstart + sellen,
                                                        textlen - selstart - sellen);

                System.Globalization.NumberStyles numValid =
                    System.Globalization.NumberStyles.AllowDecimalPoint;

                System.Globalization.CultureInfo numCulture =
                    System.Globalization.CultureInfo.CurrentCulture;
                try
                {
                    decimal result;
                    if (decimal.TryParse(newtext,
                                         numValid,
                                         numCulture,
                                         out result))
                    {
                        if (!(result > maximum) &&
                             !(result < minimum))
                        {
                            // This is the control's own Text setter, which writes the inner box
                            // (running TextChanged) and stores the value.
                            Text = newtext;
                        }
                    }
                }
                catch
                {
                }
                // The key is marked handled whether or not the paste was applied.
                e.Handled = true;
                return;
            }

            //  Ctrl-C, Copy
            if ((e.KeyCode == Keys.C) && ((e.Modifiers & Keys.Control) != 0))
            {
                // The whole text is copied, regardless of the selection. The clipboard refuses
                // empty text, so an empty box copies nothing.
                if (tbNumeric.Text.Length > 0)
                {
                    Clipboard.SetText(tbNumeric.Text);
                }
                e.Handled = true;
                return;
            }

            //  Ctrl-X, Cut
            if ((e.KeyCode == Keys.X) && ((e.Modifiers & Keys.Control) != 0))
            {
                // Cut copies the whole text, not only the selection. It then clears the box, which
                // sets the value to null through TextChanged, and nulls the value again directly.
                if (tbNumeric.Text.Length > 0)
                {
                    Clipboard.SetText(tbNumeric.Text);
                }
                tbNumeric.Text = string.Empty;
                m_currentNumericValue = null;
                e.Handled = true;
                return;
            }

            //  Handles the Delete Key
            switch (e.KeyCode)
            {
                // Delete with the whole text selected clears the box, whether or not it has a
                // minus sign.
                case Keys.Delete:
                    //  Handles the case where there is no minus sign
                    if (tbNumeric.Text.IndexOf('-') < 0)
                    {
                        if (tbNumeric.SelectionLength == tbNumeric.Text.Length)
                        {
                            tbNumeric.Text = String.Empty;
                            tbNumeric.SelectionStart = 00;
                            e.Handled = true;
                            return;
                        }
                    }
                    //  Handles the case when the minus sign is present
                    else
                    {
                        //  if all the text is selected, clear the text in the control setting SelectionStart to 0
                        if (tbNumeric.SelectionLength == tbNumeric.Text.Length)
                        {
                            tbNumeric.Text = String.Empty;
                            tbNumeric.SelectionStart = 00;
                            e.Handled = true;
                            return;
                        }
                        //  clear the text when all digits apart from the minus sign are selected
                        else
                        {
                            double selVal;
                            // With a minus sign present, selecting just the digits also clears
                            // everything instead of leaving a lone "-". For "-12.5" with "12.5"
                            // selected, 12.5 equals Math.Abs(-12.5), so the box is emptied. Other
                            // deletes fall through to the TextBox.
                            if ((tbNumeric.SelectionLength > 0) &&
                                (tbNumeric.SelectedText != "-") &&
                                Double.TryParse(tbNumeric.SelectedText, out selVal) &&
                                (selVal == Math.Abs(Convert.ToDouble(tbNumeric.Text))))
                            {
                                tbNumeric.Text = String.Empty;
                                tbNumeric.SelectionStart = 00;
                                e.Handled = true;
                                return;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private void tbNumeric_TextChanged(object sender, System.EventArgs e)
        {
            // Caret position to restore after the text is rewritten.
            int selpos = 0;
            // Set when the caret sits exactly at the decimal separator.
            Boolean IsInFractPart = false;

            // An empty box, a lone decimal separator or a lone "-" (when negatives are allowed) is
            // left as typed, so a number can be started with a sign or a separator. Each case
            // clears NumericValue; only the empty case also goes through the NumericValue setter.
            if (tbNumeric.Text.Equals(String.Empty) ||
                tbNumeric.Text.Trim().Equals(DecimalSeperator) ||
                (m_allowNegative && tbNumeric.Text.Trim().Equals("-")))
            {
                if (!tbNumeric.Text.Trim().Equals("-") &&
                   !tbNumeric.Text.Equals(String.Empty) && !tbNumeric.Text.Trim().Equals(DecimalSeperator))
                {
                    this.NumericValue = Convert.ToDecimal(tbNumeric.Text);
                }

                if (tbNumeric.Text.Equals(String.Empty))
                {
                    this.NumericValue = null;
                }
                else if (m_currentNumericValue != null)
                {
                    m_currentNumericValue = null;
                    OnNumericValueChanged(new EventArgs());
                }

                return;
            }

            // Returns for nested calls caused by this handler's own writes, and when the caret
            // position is -1.
            if (m_isNoChangeEvent || tbNumeric.SelectionStart == -1)
            {
                return;
            }

            String Value;

            //  prevent recursive calls
            m_isNoChangeEvent = true;

            //  Clears text that consists of whitespace only
            if (String.Empty.Equals(tbNumeric.Text.Trim()))
            {
                tbNumeric.Text = String.Empty;
            }

            //  Removes the Grouping Seperator if the first char is GroupSeperator
            if (tbNumeric.Text.Substring(0, 1) == GroupSeperator)
            {
                tbNumeric.Text = tbNumeric.Text.Substring(1);
            }

            //  save the selStart.
            if (m_scaleOnFocus != 0)
            {
                if (tbNumeric.SelectionStart == tbNumeric.Text.IndexOf(DecimalSeperator))
                {
                    IsInFractPart = true;
                }
                else
                {
                    selpos = tbNumeric.SelectionStart;
                }
            }
            else
            {
                selpos = tbNumeric.SelectionStart;
            }

            if (!m_allowNegative || !tbNumeric.Text.Trim().Equals("-"))
            {
                try
                {
                    Value = tbNumeric.Text;
                    // Allows surrounding whitespace, a leading sign and a decimal point, but no
                    // group separators or exponent. Under an en-US culture, "1,000" fails here and
                    // the previous text is restored.
                    System.Globalization.NumberStyles styles =
                        System.Globalization.NumberStyles.AllowLeadingWhite |
                        System.Globalization.NumberStyles.AllowTrailingWhite |
                        System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint;

                    System.Globalization.CultureInfo culture =
                        System.Globalization.CultureInfo.CurrentCulture;
                    Decimal result;

                    if (Decimal.TryParse(Value, styles, culture, out result) &&
                        result <= maximum && result >= minimum)
                    {
                        //  Before FORMATTING if the TextBox.Text is different from the Result
                        //      value, it means that there is filler character somewhere in the
                        //      text that apears at the ends.  Because of this, move the cursor
                        //      to the left to compensate.
                        //  Accounts for filler characters(such as GroupSeperator).
                        {
                            // The NumericValue setter below rewrites the box with the decimal's
                            // own string, so the caret is moved to match. Typing "5" after "."
                            // gives ".5", which parses to 0.5 and becomes "0.5"; the caret moves
                            // from 2 to 3, after the "5". When the value's string is shorter, the
                            // caret moves back one place, but only if it was at the separator or
                            // the previous value's string was longer than the text.
                            if (result.ToString().Length > tbNumeric.Text.Length)
                            {
                                selpos += 1;
                            }
                            else if (result.ToString().Length < tbNumeric.Text.Length &&
                                     (IsInFractPart ||
                                       m_internalValue.ToString().Length > tbNumeric.Text.Length))
                            {
                                selpos -= 1;
                            }
                        }

                        // If the new value equals the stored one, the setter leaves the text as
                        // typed: going from "1.5" to "1.50" raises no event and keeps "1.50".
                        m_internalValue = result;
                        NumericValue = result;
                    }
                    else
                    {
                        // Unparsable or out-of-range text is replaced by the last stored value, or
                        // emptied.
                        if (NumericValue != null)
                        {
                            tbNumeric.Text = NumericValue.ToString();
                        }
                        else
                        {
                            tbNumeric.Text = String.Empty;
                        }
                    }
                }
                catch
                {
                    if (NumericValue != null)
                    {
                        tbNumeric.Text = NumericValue.ToString();
                    }
                    else
                    {
                        tbNumeric.Text = String.Empty;
                    }
                }
            }

            // FormatNumber returns the current text, so each branch writes the box's own text back
            // while the guard makes the nested TextChanged return at once.
            if (tbNumeric.Focused)
            {
                if (m_scaleOnFocus != 0)
                {
                    tbNumeric.Text = FormatNumber();
                }
                else
                {
                    if (tbNumeric.Text.IndexOf('-') < 0)
                    tbNumeric.Text = FormatNumber();
                    else
                    {
                        if (tbNumeric.Text.Equals('-'))
                        {
                            tbNumeric.Text = "";
                        }
                        else
                        {
                            tbNumeric.Text = FormatNumber();
                        }
                    }
                }
            }
            else
            {
                if (m_scaleOnLostFocus != 0)
                {
                    tbNumeric.Text = FormatNumber();
                }
                else
                {
                    if (tbNumeric.Text.IndexOf('-') < 0)
                        tbNumeric.Text = FormatNumber();
                    else
                    {
                        if (tbNumeric.Text.Equals('-'))
                        {
                            tbNumeric.Text = "";
                        }
                        else
                        {
                            tbNumeric.Text = FormatNumber();
                        }
                    }
                }
            }

            //  Set the cursor position to the previous position	  
            if (m_scaleOnFocus != 0)
            {
                // When the caret was at the separator, it is placed at the separator's new index;
                // otherwise it goes to the saved position. With zero scale, the position is
                // clamped to at least 0.
                if (IsInFractPart)
                {
                    int decimalPos = tbNumeric.Text.IndexOf(DecimalSeperator);

                    if (decimalPos > -1)
                    {
                        tbNumeric.SelectionStart = decimalPos;
                    }
                }
                else
                {
                    if (selpos > -1)
                    {
                        tbNumeric.SelectionStart = selpos;
                    }
                }
            }
            else
            {
                tbNumeric.SelectionStart = Math.Max(selpos, 0);
            }

            // Released only here at the end; the early return above leaves the guard untouched.
            m_isNoChangeEvent = false;
        }

        private void tbNumeric_GotFocus(object sender, System.EventArgs e)
        {
        }

        private void tbNumeric_LostFocus(object sender, System.EventArgs e)
        {

            //  Prevent recursive calls
            m_isNoChangeEvent = true;

            //  Only set m_internalValue if tbNumeric.Text != empty
            //  and the text can be parsed as a number.

            if (tbNumeric.Text.Length > 0)
            {
                decimal d;
                // Empty or unparsable text leaves both the box and m_internalValue unchanged, and
                // clears the guard on each early return. NumericValue is never changed here.
                if (Decimal.TryParse(tbNumeric.Text, out d))
                {
                    m_internalValue = Convert.ToDecimal(tbNumeric.Text);
                }
                else
                {
                    m_isNoChangeEvent = false;
                    return;
                }
            }
            else
            {
                m_isNoChangeEvent = false;
                return;
            }

            // The lone-"-" check below is reached only with text that already parsed, because such
            // text returns above.
            if (m_scaleOnLostFocus != 0)
            {
                tbNumeric.Text = FormatNumber();
            }
            else
            {
                if (tbNumeric.Text.IndexOf('-') < 0)
                    tbNumeric.Text = FormatNumber();
                else
                {
                    if (tbNumeric.Text.Equals("-"))
                    {
                        tbNumeric.Text = "";
                    }
                    else
                    {
                        tbNumeric.Text = FormatNumber();
                    }
                }
            }

            m_isNoChangeEvent = false;
        }


        /// <summary>
        /// FormatNumber returns the text currently shown in the box.  
        /// </summary>  
        protected string FormatNumber()
        {
            // Returns the text unchanged, so callers that assign the result write back the same
            // string.
            return tbNumeric.Text;
        }

        /// <summary>
        /// Minimum
        /// </summary>
        public decimal Minimum
        {
            // Setting the bound does not re-check the value already held; it applies from the next
            // keystroke, paste or text change.
            get { return minimum; }
            set { minimum = value; }
        }

        /// <summary>
        /// Maximum
        /// </summary>
        public decimal Maximum
        {
            // Like Minimum, it is not checked against the other bound or against the current
            // value.
            get { return maximum; }
            set { maximum = value; }
        }

        private void tbNumeric_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        protected void OnNumericValueChanged(EventArgs e)
        {
            // Raised with this control as sender, and only when there are subscribers.
            if (m_numericValueChangedHandler != null)
            {
                m_numericValueChangedHandler(this, e);
            }
        }

        /// <summary>
        /// Text Property
        /// </summary>
        public override String Text
        {
            get
            {
                // Reports the stored value, not the box text: a box that shows "-" returns an
                // empty string.
                if (m_currentNumericValue != null)
                {
                    return m_currentNumericValue.ToString();
                }
                else
                {
                    return String.Empty;
                }
            }
            // Writing the inner text runs TextChanged first. If the decimal conversion then fails,
            // as for "abc", the box and the value are cleared. The event is raised on both paths.
            set
            {
                try
                {
                    tbNumeric.Text = Convert.ToString(value);
                    m_currentNumericValue = Convert.ToDecimal(value);
                    OnNumericValueChanged(new System.EventArgs());
                }
                catch
                {
                    tbNumeric.Text = String.Empty;
                    m_currentNumericValue = null;
                    OnNumericValueChanged(new System.EventArgs());
                }
            }
        }
    }
}
