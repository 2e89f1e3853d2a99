using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;

using Zentevik.EvvaVex.Private.Base.Utilities;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    /// <summary>
    /// Implements IPMSDataChildren interface exposed to COM by wrapping IDataChildren dotnet interface.
    /// </summary>
    internal class IPMSDataChildrenNotifyImpl
    {
        /// <summary>
        /// The wrapped object's three children events are subscribed once, all going to a single
        /// adapter. COM handlers are stored as the adapter's delegates, so the subscription is
        /// shared by all listeners of all three events.
        /// </summary>
        private object pureInnerObject;
        private DataChildrenNotifyAdapter dataChildrenNotifyAdapter;
        /// <summary>
        /// Prevents the adapter from being subscribed a second time, which would deliver each event
        /// twice.
        /// </summary>
        private bool dataChildrenConnected = false;

        public IPMSDataChildrenNotifyImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        ///  Connect to data children create, update, delete event notification.
        /// </summary>
        private void ConnectToDataChildrenNotify()
        {
            // Connect only, if not connected before.
            if (!this.dataChildrenConnected)
            {
                // Get events interface reference from the dotnet object.
                IDataChildrenEvents dataChildrenEventsRef = pureInnerObject as IDataChildrenEvents;
                // If the wrapped object has no IDataChildrenEvents, no adapter is created and the
                // add accessors drop the handler without raising an error.
                if (dataChildrenEventsRef != null)
                {
                    // Create notification adapter
                    this.dataChildrenNotifyAdapter = new DataChildrenNotifyAdapter();

                    dataChildrenEventsRef.DataChildrenCreated += new DataChildrenEventHandler(
                        this.dataChildrenNotifyAdapter.AdoptedDataChildrenCreatedEvent);
                    dataChildrenEventsRef.DataChildrenUpdated += new DataChildrenEventHandler(
                        this.dataChildrenNotifyAdapter.AdoptedDataChildrenUpdatedEvent);
                    dataChildrenEventsRef.DataChildrenDeleted += new DataChildrenEventHandler(
                        this.dataChildrenNotifyAdapter.AdoptedDataChildrenDeletedEvent);

                    this.dataChildrenConnected = true;
                }
            }
        }

        /// <summary>
        /// Disconnect from data children create, update, delete event notification.
        /// </summary>
        private void DisconnectFromDataChildrenNotify()
        {
            // Remove callback from the Delegate list if the call falis
            // Disconnect only, if connected before & if no clients are listening.
            if (this.dataChildrenConnected &&
                (this.dataChildrenNotifyAdapter.DataChildrenCreatedDelegate == null) && 
                (this.dataChildrenNotifyAdapter.DataChildrenUpdatedDelegate == null) &&
                (this.dataChildrenNotifyAdapter.DataChildrenDeletedDelegate == null) )
            {
                // Get events interface reference from the dotnet object.
                IDataChildrenEvents dataChildrenEventsRef = pureInnerObject as IDataChildrenEvents;
                // Unsubscribing happens only when all three adapter delegates are null, because
                // one adapter serves all three events. Removing the last handler of one event
                // leaves the subscription in place while the others still have handlers. Removal
                // works with new delegate instances because delegates compare equal by target and
                // method.
                if (dataChildrenEventsRef != null)
                {
                    // Disconnect from Notification
                    dataChildrenEventsRef.DataChildrenCreated -= new DataChildrenEventHandler(
                        this.dataChildrenNotifyAdapter.AdoptedDataChildrenCreatedEvent);
                    dataChildrenEventsRef.DataChildrenUpdated -= new DataChildrenEventHandler(
                        this.dataChildrenNotifyAdapter.AdoptedDataChildrenUpdatedEvent);
                    dataChildrenEventsRef.DataChildrenDeleted -= new DataChildrenEventHandler(
                        this.dataChildrenNotifyAdapter.AdoptedDataChildrenDeletedEvent);

                    // Reset the reference flags
                    this.dataChildrenConnected = false;
                    // Clearing the adapter makes the next add create a fresh adapter and subscribe
                    // again.
                    this.dataChildrenNotifyAdapter = null;
                }
            }

            // This runs on every remove, whether or not the subscription was dropped.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// GEN: Event: Notification that several new data children of an object are made available
        /// </summary>
        public event COMDataChildrenEventHandler onDataChildrenCreated
        {
            add
            {
                this.ConnectToDataChildrenNotify();
                // The adapter is null here only when the wrapped object has no
                // IDataChildrenEvents.
                if (dataChildrenNotifyAdapter != null)
                    dataChildrenNotifyAdapter.DataChildrenCreatedDelegate += value;
            }

            remove
            {
                // Removing a handler that was never added leaves the delegate unchanged. A null
                // adapter means there is nothing to remove.
                if (dataChildrenNotifyAdapter != null)
                    dataChildrenNotifyAdapter.DataChildrenCreatedDelegate -= value;

                // if no clients are listening, disconnect from notify. 
                this.DisconnectFromDataChildrenNotify();
            }
        } // onDataChildrenCreated

        /// <summary>
        /// GEN: Event: Notification that several data children of an object are deleted
        /// </summary>
        public event COMDataChildrenEventHandler onDataChildrenDeleted
        {
            add
            {
                this.ConnectToDataChildrenNotify();
                if (dataChildrenNotifyAdapter != null)
                    dataChildrenNotifyAdapter.DataChildrenDeletedDelegate += value;
            }

            remove
            {
                if (dataChildrenNotifyAdapter != null)
                    dataChildrenNotifyAdapter.DataChildrenDeletedDelegate -= value;

                // if no clients are listening, disconnect from notify.
                this.DisconnectFromDataChildrenNotify();
            }

        } // onDataChildrenDeleted

        /// <summary>
        /// GEN: Event: Notification that data children of an object have been updated.
        /// </summary>
        public event COMDataChildrenEventHandler onDataChildrenUpdated
        {
            add
            {
                this.ConnectToDataChildrenNotify();
                if (dataChildrenNotifyAdapter != null)
                    dataChildrenNotifyAdapter.DataChildrenUpdatedDelegate += value;
            }

            remove
            {
                if (dataChildrenNotifyAdapter != null)
                    dataChildrenNotifyAdapter.DataChildrenUpdatedDelegate -= value;

                // if no clients are listening, disconnect from notify.
                this.DisconnectFromDataChildrenNotify();
            }

        } // onDataChildrenUpdated
    } // IPMSDataChildrenNotifyImpl
}
