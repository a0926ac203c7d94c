using System.Windows.Forms;

namespace DiverOffice.Gui.Controls
{
    partial class VerticalLabel : Label
    {
    }
}
