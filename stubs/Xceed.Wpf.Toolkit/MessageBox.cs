// Stand-in for the Extended WPF Toolkit's MessageBox (Xceed.Wpf.Toolkit), which no registry here
// serves. It shows WPF's own message box with the same text and caption.
using System.Windows;

namespace Xceed.Wpf.Toolkit
{
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageText, string caption)
        {
            return System.Windows.MessageBox.Show(messageText, caption);
        }
    }
}
