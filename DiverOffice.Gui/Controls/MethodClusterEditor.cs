using System.Windows.Forms;

namespace DiverOffice.Gui.Controls
 {
    /// <summary>
    /// Represents the method editor event handler
    /// </summary>
    public delegate void MethodClusterEditorEventHandler(object sender, MethodClusterEditorEventArgs e);
}

namespace DiverOffice.Gui.Controls
{
    /// <summary>
    /// Event data of MethodClusterEditorEventHandler; the event carries no values.
    /// </summary>
    public class MethodClusterEditorEventArgs : System.EventArgs
    {
    }
}
