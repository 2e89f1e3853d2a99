/*
 * Exposes the ServiceStatusChanged event of a wrapped .NET object to COM clients through a
 * ServiceStatusNotifyAdapter, and hooks the inner event only while COM handlers are registered.
 * The first handler added creates the adapter and subscribes its AdoptedEvent once. Removing the
 * last handler unsubscribes the adapter and drops it. If the wrapped object lacks
 * IServiceStatusEvents, no adapter exists and added handlers are ignored.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces;
using Zentevik.EvvaVex.Public.Interfaces.Job.Service;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Service
{
    class IPMSServiceStatusNotifyImpl
    {      
        private object pureInnerObject;
        private ServiceStatusNotifyAdapter serviceStatusNotifyAdapter;
        /// <summary>
        /// Guards against a second inner subscription; any number of COM handlers share one hook.
        /// </summary>
        private bool serviceStatusChangedConnected = false;

        private void ConnectToServiceStatusChangedNotify()
        {
            if (!serviceStatusChangedConnected)
            {
                if (pureInnerObject is IServiceStatusEvents)
                {
                    serviceStatusNotifyAdapter = new ServiceStatusNotifyAdapter();
                    (pureInnerObject as IServiceStatusEvents).ServiceStatusChanged += new ServiceStatusEventHandler(serviceStatusNotifyAdapter.AdoptedEvent);
                    serviceStatusChangedConnected = true;
                }
            }
        }

        private void DisconnectToServiceStatusChangedNotify()
        {
            // Unhooks only after the adapter's delegate list is null; for example, removing one of
            // two handlers keeps the connection. A fresh delegate unsubscribes because delegates
            // compare by target and method.
            if (serviceStatusChangedConnected && serviceStatusNotifyAdapter.ServiceStatusChangedDelegate == null)
            {
                if (pureInnerObject is IServiceStatusEvents)
                {
                    (pureInnerObject as IServiceStatusEvents).ServiceStatusChanged -= new ServiceStatusEventHandler(serviceStatusNotifyAdapter.AdoptedEvent);
                    serviceStatusNotifyAdapter = null;
                    serviceStatusChangedConnected = false;
                }
            }
            // Called on every removal, whether or not anything was unhooked.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// ServiceStatusChanged notification.
        /// </summary>
        public event Framework.NotificationAdapters.COMServiceStatusEventHandler onServiceStatusChanged
        {
            add
            {
                this.ConnectToServiceStatusChangedNotify();
                // Null when the wrapped object has no IServiceStatusEvents, so the handler is
                // silently not stored.
                if (this.serviceStatusNotifyAdapter != null)
                    this.serviceStatusNotifyAdapter.ServiceStatusChangedDelegate += value;
            }
            remove
            {
                if (this.serviceStatusNotifyAdapter != null)
                    this.serviceStatusNotifyAdapter.ServiceStatusChangedDelegate -= value;
                // Runs after the removal so that the emptiness check sees the updated list.
                this.DisconnectToServiceStatusChangedNotify();
            } 
        }
        
        #region constructor
 
        public IPMSServiceStatusNotifyImpl(object passedObject)
        {
            pureInnerObject = passedObject; 
        }
               
        #endregion constructor
    }
}
