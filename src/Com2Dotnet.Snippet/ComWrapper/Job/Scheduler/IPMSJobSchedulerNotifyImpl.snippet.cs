/*
 * Exposes the JobSchedulerChanged event of a wrapped .NET object to COM clients through a
 * JobSchedulerNotifyAdapter, and stays subscribed to the inner event only while COM handlers are
 * registered. Adding a handler connects lazily: the adapter is created and its AdoptedEvent is
 * hooked once. Removing the last handler unhooks the adapter and drops it. If the wrapped object
 * does not implement IJobSchedulerEvents, no adapter is created and added handlers are ignored.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Scheduler
{
    class IPMSJobSchedulerNotifyImpl
    {      
        private object pureInnerObject;
        private JobSchedulerNotifyAdapter jobSchedulerNotifyAdapter;
        /// <summary>
        /// Prevents hooking the inner event twice; for example, two added handlers share one inner
        /// subscription.
        /// </summary>
        private bool jobSchedulerChangedConnected = false;

        private void ConnectToJobSchedulerChangedNotify()
        {
            if (!jobSchedulerChangedConnected)
            {
                if (pureInnerObject is IJobSchedulerEvents)
                {
                    jobSchedulerNotifyAdapter = new JobSchedulerNotifyAdapter();
                    (pureInnerObject as IJobSchedulerEvents).JobSchedulerChanged += new JobSchedulerEventHandler(jobSchedulerNotifyAdapter.AdoptedEvent);
                    jobSchedulerChangedConnected = true;
                }
            }
        }

        private void DisconnectToJobSchedulerChangedNotify()
        {
            // Unhooks only once the adapter's delegate list has become null after the last handler
            // is removed; removing one of two handlers leaves the subscription in place. A new
            // delegate can unsubscribe because delegates compare equal by target and method.
            if (jobSchedulerChangedConnected && jobSchedulerNotifyAdapter.JobSchedulerChangedDelegate == null)
            {
                if (pureInnerObject is IJobSchedulerEvents)
                {
                    (pureInnerObject as IJobSchedulerEvents).JobSchedulerChanged -= new JobSchedulerEventHandler(jobSchedulerNotifyAdapter.AdoptedEvent);
                    jobSchedulerNotifyAdapter = null;
                    jobSchedulerChangedConnected = false;
                }
            }
            // Called on every removal, whether or not the inner event was unhooked.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// JobSchedulerChanged notification.
        /// </summary>
        public event Framework.NotificationAdapters.COMJobSchedulerEventHandler onJobSchedulerChanged
        {
            add
            {
                this.ConnectToJobSchedulerChangedNotify();
                // The null check covers wrapped objects without IJobSchedulerEvents, for which
                // connecting creates no adapter.
                if (this.jobSchedulerNotifyAdapter != null)
                    this.jobSchedulerNotifyAdapter.JobSchedulerChangedDelegate += value;
            }
            remove
            {
                if (this.jobSchedulerNotifyAdapter != null)
                    this.jobSchedulerNotifyAdapter.JobSchedulerChangedDelegate -= value;
                // Runs after the handler is removed so that the emptiness test sees the updated
                // delegate list.
                this.DisconnectToJobSchedulerChangedNotify();
            } 
        }
        
        #region constructor
 
        public IPMSJobSchedulerNotifyImpl(object passedObject)
        {
            pureInnerObject = passedObject; 
        }
               
        #endregion constructor
    }
}
