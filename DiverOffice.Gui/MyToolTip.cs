/*
 * Shows a tooltip-style panel with a title, a description, an optional image, a learn-more link
 * and a close label, all laid out from the resource file. The public properties read and write the
 * child controls directly, so the control keeps no copy of its own. Clicking the body, the
 * description, the image or the close label hides the panel unless it is docked to fill its
 * parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    public class MyToolTip : UserControl
    {
        public MyToolTip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once, when the control is first loaded, so the picture box is shown or collapsed by
        /// the image present at that moment. Assigning ToolTipImage afterwards changes the picture
        /// but not its visibility. The designer assigns a default picture, so the box stays visible
        /// unless the image was set to null before loading.
        /// </summary>
        private void MyToolTip_Load(object sender, EventArgs e)
        {
            if (pictureBox1.Image == null)
            {
                pictureBox1.Visible = false;
            }
            else
            {
                pictureBox1.Visible = true;
            }
        }

        /// <summary>
        /// The control, the description label and the picture box share this handler. The title and
        /// the link have no click handler, so clicking them does not hide the panel. A Fill-docked
        /// instance ignores the click.
        /// </summary>
        private void MyToolTip_Click(object sender, EventArgs e)
        {
            if (Dock != DockStyle.Fill)
            {
                Hide();
            }
        }

        /// <summary>
        /// Follows the same Fill-dock rule as the body click. Hide only makes the control
        /// invisible, so a caller can show it again with its text and image unchanged.
        /// </summary>
        private void labelClose_Click(object sender, EventArgs e)
        {
            if (Dock != DockStyle.Fill)
            {
                Hide();
            }
        }

        [Category("Custom Settings"),
         Description("Gets or sets the title of the ToolTip.")]
        public string ToolTipTitle
        {
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }

        [Category("Custom Settings"),
         Description("Gets or sets the description of the ToolTip.")]
        public string ToolTipDesciption
        {
            get { return labelTip.Text; }
            set { labelTip.Text = value; }
        }

        [Category("Custom Settings"),
         Description("Gets or sets the description of the ToolTip.")]
        public Image ToolTipImage
        {
            get { return pictureBox1.Image; }
            set { pictureBox1.Image = value; }
        }

        [Category("Custom Settings"),
         Description("Gets or sets a label for the link label.")]
        public string ToolTipLinkLabelLearnMoreText
        {
            get { return linkLabelLearnMore.Text; }
            set { linkLabelLearnMore.Text = value; }
        }

        /// <summary>
        /// This getter and the three size getters after it have no setter, because the sizes come
        /// from the layout. They let callers place the panel or its parts.
        /// </summary>
        [Category("Custom Settings"),
         Description("Gets the label size (width/height) of the ToolTipTitle.")]
        public Size ToolTipTitleSize
        {
            get { return labelTitle.Size; }
        }

        [Category("Custom Settings"),
         Description("Gets the label size (width/height) of the ToolTipLink.")]
        public Size ToolTipLinkSize
        {
            get { return linkLabelLearnMore.Size; }
        }

        [Category("Custom Settings"),
         Description("Gets the label size (width/height) of the ToolTipCloseButton.")]
        public Size ToolTipCloseButton
        {
            get { return labelClose.Size; }
        }

        [Category("Custom Settings"),
         Description("Gets the label size (width/height) of the ToolTipText.")]
        public Size ToolTipTextSize
        {
            get { return labelTip.Size; }
        }

        [Category("Custom Settings"),
         Description("Gets or sets the visibility of the ToolTipCloseButton.")]
        public bool ToolTipCloseButtonVisible
        {
            get { return labelClose.Visible; }
            set { labelClose.Visible = value; }
        }

        /// <summary>
        /// The designer container is disposed only when disposing is true and the container exists.
        /// The base call then releases the control and its child controls.
        /// </summary>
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
        /// ApplyResources supplies positions, sizes and texts from the resource file. Layout stays
        /// suspended until all five children are added, so it runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MyToolTip));
            this.linkLabelLearnMore = new LinkLabel();
            this.labelTitle = new Label();
            this.labelTip = new Label();
            this.labelClose = new Label();
            this.pictureBox1 = new PictureBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // linkLabelLearnMore
            // 
            resources.ApplyResources(this.linkLabelLearnMore, "linkLabelLearnMore");
            this.linkLabelLearnMore.Name = "linkLabelLearnMore";
            this.linkLabelLearnMore.TabStop = true;
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // labelTip
            // 
            resources.ApplyResources(this.labelTip, "labelTip");
            this.labelTip.BackColor = Color.Transparent;
            this.labelTip.Name = "labelTip";
            this.labelTip.Click += new EventHandler(this.MyToolTip_Click);
            // 
            // labelClose
            // 
            resources.ApplyResources(this.labelClose, "labelClose");
            this.labelClose.BackColor = Color.Transparent;
            this.labelClose.Cursor = Cursors.Hand;
            this.labelClose.Name = "labelClose";
            this.labelClose.Click += new EventHandler(this.labelClose_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Cursor = Cursors.Default;
            this.pictureBox1.Image = DiverOffice.Gui.Properties.Resources.empty_picture;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.MyToolTip_Click);
            // 
            // MyToolTip
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Info;
            this.Controls.Add(this.labelTip);
            this.Controls.Add(this.labelClose);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.linkLabelLearnMore);
            this.Controls.Add(this.pictureBox1);
            this.Name = "MyToolTip";
            this.Load += new EventHandler(this.MyToolTip_Load);
            this.Click += new EventHandler(this.MyToolTip_Click);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Designer container for non-control components, disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components = null;
        private LinkLabel linkLabelLearnMore;
        private Label labelTitle;
        private Label labelTip;
        private PictureBox pictureBox1;
        private Label labelClose;
    }
}
