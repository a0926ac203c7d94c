/*
 * Builds a resizable error dialog in code from either an exception or a plain message. Both public
 * constructors pass a message and optional details to the private one. For an exception the
 * details are its ToString text, which holds the type, message and stack trace, and the dialog is
 * made taller to show them in a scrollable text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Error dialog: the message, and for an exception its details below it.
    /// </summary>
    public class FormApplicationError : Form
    {
        public FormApplicationError(Exception ex)
            : this(ex.Message, ex.ToString())
        {
        }

        public FormApplicationError(string errorMessage)
            : this(errorMessage, null)
        {
        }

        private FormApplicationError(string errorMessage, string details)
        {
            Text = ResourceManagerWrapper.ApplicationTitle;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.Sizable;
            // Without details only the message row and the button are needed, so the dialog starts
            // 160 pixels high instead of 360.
            ClientSize = new Size(520, details == null ? 160 : 360);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            var picture = new PictureBox { Image = SystemIcons.Error.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(10) };
            var labelMessage = new Label { Text = errorMessage ?? string.Empty, AutoSize = true, MaximumSize = new Size(440, 0), Margin = new Padding(6, 14, 6, 6) };
            var panelTop = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
            panelTop.Controls.Add(picture);
            panelTop.Controls.Add(labelMessage);

            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var panelBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            panelBottom.Controls.Add(buttonOk);

            if (details != null)
            {
                // The fill-docked details box is added before the two panels; WinForms docks the
                // last-added controls first, so the panels take the top and bottom edges and the
                // text box gets the space left between them.
                Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Text = details });
            }
            Controls.Add(panelTop);
            Controls.Add(panelBottom);
            // Giving OK the focus makes Enter and Escape dismiss the dialog straight away, even
            // when the details box is present.
            ActiveControl = buttonOk;
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
        }
    }
}
