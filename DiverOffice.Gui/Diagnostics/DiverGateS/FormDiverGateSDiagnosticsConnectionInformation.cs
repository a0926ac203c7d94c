/*
 * Shows a fixed dialog whose picture and text come from resources applied in InitializeComponent;
 * the Close button's handler just closes it.
 */
using System;
using System.Windows.Forms;

namespace DiverOffice.Gui.Diagnostics.DiverGateS
{
    public partial class FormDiverGateSDiagnosticsConnectionInformation : Form
    {
        public FormDiverGateSDiagnosticsConnectionInformation()
        {
            InitializeComponent();
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
