namespace DiverOffice.Gui.Controls
{
    partial class VerticalLabel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private string m_NewText = string.Empty;
        public string NewText
        {
            get { return m_NewText; }
            set { m_NewText = value; this.Invalidate(); }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Brush objBrush = new System.Drawing.SolidBrush(this.ForeColor);

            System.Drawing.SizeF MySize = e.Graphics.MeasureString(NewText, this.Font, this.Parent.Width);

            this.Width = (int)MySize.Height;
            this.Height = (int)MySize.Width;

            e.Graphics.TranslateTransform(0, this.ClientRectangle.Height);
            e.Graphics.RotateTransform(270);
            e.Graphics.DrawString(NewText, this.Font, objBrush, 0, 0);
            base.OnPaint(e);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VerticalLabel
            // 
            this.Name = "VerticalLabel";
            this.Size = new System.Drawing.Size(18, 249);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
