/*
 * A fixed-size dialog shows a prompt label above one text box, with OK and Cancel buttons; the
 * caller sets the caption, prompt, length limit and starting text, shows it, then reads InputValue
 * back after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Asks the user for one line of text.
    /// </summary>
    public class InputBox : Form
    {
        private readonly Label m_label;
        private readonly TextBox m_textBox;

        public InputBox()
        {
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 110);

            m_label = new Label { Location = new Point(12, 12), AutoSize = true };
            m_textBox = new TextBox { Location = new Point(12, 36), Width = 336 };
            // A button's DialogResult closes a modal dialog on click and becomes ShowDialog's
            // return value, so no click handlers are needed.
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 72) };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 72) };
            Controls.AddRange(new Control[] { m_label, m_textBox, buttonOk, buttonCancel });
            // Enter triggers OK and Escape triggers Cancel.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public string LabelText
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }

        /// <summary>
        /// The limit applies only to text the user types or pastes, not to text assigned through
        /// InputValue.
        /// </summary>
        public int InputValueMaxLenght
        {
            get { return m_textBox.MaxLength; }
            set { m_textBox.MaxLength = value; }
        }

        public string InputValue
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }
    }
}
