using System;
using System.Threading;
using System.Windows.Input;

namespace ALTALIX.Diver.GateSConfigurator.Utilities
{
    /// <summary>
    /// An ICommand that runs a delegate; CanExecuteChanged is raised on demand, on the thread
    /// (synchronization context) the command was made on, as steps may ask from a worker thread.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            if (context == null || SynchronizationContext.Current == context)
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            else
                context.Post(_ => CanExecuteChanged?.Invoke(this, EventArgs.Empty), null);
        }
    }
}
