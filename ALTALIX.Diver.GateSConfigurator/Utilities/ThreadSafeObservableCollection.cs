using System.Collections.ObjectModel;
using System.Threading;

namespace ALTALIX.Diver.GateSConfigurator.Utilities
{
    /// <summary>
    /// An observable collection that may be changed from a worker thread: each change runs on the
    /// synchronization context (the UI thread) the collection was created on.
    /// </summary>
    public class ThreadSafeObservableCollection<T> : ObservableCollection<T>
    {
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        private void OnContext(SendOrPostCallback change)
        {
            if (context == null || SynchronizationContext.Current == context)
                change(null);
            else
                context.Send(change, null);
        }

        protected override void InsertItem(int index, T item)
        {
            OnContext(_ => base.InsertItem(index, item));
        }

        protected override void RemoveItem(int index)
        {
            OnContext(_ => base.RemoveItem(index));
        }

        protected override void SetItem(int index, T item)
        {
            OnContext(_ => base.SetItem(index, item));
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            OnContext(_ => base.MoveItem(oldIndex, newIndex));
        }

        protected override void ClearItems()
        {
            OnContext(_ => base.ClearItems());
        }
    }
}
