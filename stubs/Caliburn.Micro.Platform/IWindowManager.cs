// Stand-in for the WPF part of Caliburn.Micro (Caliburn.Micro.Platform), which no registry here
// serves (only Caliburn.Micro.Core is): the window manager contract that DiverField.WpfClient.ViewModels's view models are
// handed by the shell that hosts them.
using System.Collections.Generic;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }
}
