/*
 * Lets a collection send change notifications to subscribers on other threads: each handler whose
 * target is a dispatcher-bound object owned by a different thread is queued on that object's
 * dispatcher, and every other handler runs at once on the raising thread.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Talretec.Control;
using System;

namespace Talretec.AlbumMaker.Service
{
    /// <summary>
    /// 멀티스레드에 대한 ObservableCollection
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MTObservableCollection<T> : ObservableCollection<T>
    {
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Copying the delegate to a local fixes the handler list for this raise, even if
            // subscriptions change meanwhile.
            NotifyCollectionChangedEventHandler CollectionChanged = this.CollectionChanged;
            if (CollectionChanged != null)
            {
                foreach (NotifyCollectionChangedEventHandler nh in CollectionChanged.GetInvocationList())
                {
                    // Handlers whose target isn't a DispatcherObject, including static methods
                    // with a null target, fall through and run directly.
                    DispatcherObject dispObj = nh.Target as DispatcherObject;
                    if (dispObj != null)
                    {
                        Dispatcher dispatcher = dispObj.Dispatcher;
                        if (dispatcher != null && !dispatcher.CheckAccess())
                        {
                            // The queued call passes a Reset rather than the original arguments,
                            // so that listener rereads the whole collection instead of applying
                            // one item change.
                            dispatcher.BeginInvoke(
                                (Action)(() => nh(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset))),
                                DispatcherPriority.DataBind);
                            continue;
                        }
                    }
                    nh(this, e);
                }
            }
        }
    }
}
