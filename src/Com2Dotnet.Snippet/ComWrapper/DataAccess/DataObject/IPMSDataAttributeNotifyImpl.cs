/*
 * Bridges the inner object's data-attribute events (added, changed, removed) to COM-style event
 * handlers. Subscription is lazy: the first handler added to any of the three events creates a
 * DataAttributeNotifyAdapter and attaches its handler methods to the inner object's
 * IActiveDataObjectEvents. The adapter keeps one delegate per event. Removing handlers detaches
 * the adapter only once all three delegates are empty, so handlers on one event keep the
 * connection alive for the others.
 */
using System;
using System.Collections.Generic;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.DataObject
{
    class IPMSDataAttributeNotifyImpl
    {
        private object pureInnerObject;
        /// <summary>
        /// Created on connect and cleared on disconnect, so it is non-null exactly while
        /// dataAttributeConnected is true.
        /// </summary>
        private DataAttributeNotifyAdapter dataAttributeNotifyAdapter = null;
        private bool dataAttributeConnected = false;
        public IPMSDataAttributeNotifyImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Returns at once when already connected, and does nothing when the inner object has no
        /// IActiveDataObjectEvents, which leaves the adapter null.
        /// </summary>
        private void ConnectToDataAttributeNotify()
        {
            if (dataAttributeConnected)
                return;

            var notify = pureInnerObject as IActiveDataObjectEvents;
            if (notify == null)
                return;

            dataAttributeNotifyAdapter = new DataAttributeNotifyAdapter();

            notify.DataAttributeAdded += dataAttributeNotifyAdapter.AdoptedDataAttributeAddedEvent;
            notify.DataAttributeChanged += dataAttributeNotifyAdapter.AdoptedDataAttributeChangedEvent;
            notify.DataAttributeRemoved += dataAttributeNotifyAdapter.AdoptedDataAttributeRemovedEvent;
            dataAttributeConnected = true;
        }

        private void DisconnectFromDataAttributeNotify()
        {
            // The short-circuit on dataAttributeConnected keeps the adapter from being read while
            // it is null. Example: with one handler on added and one on changed, removing the
            // added handler leaves the changed delegate set, so the connection stays; removing the
            // changed handler then empties all three and detaches.
            if (dataAttributeConnected && dataAttributeNotifyAdapter.DataAttributeAddedDelegate == null &&
                dataAttributeNotifyAdapter.DataAttributeChangedDelegate == null &&
                dataAttributeNotifyAdapter.DataAttributeRemovedDelegate == null)
            {
                var notify = pureInnerObject as IActiveDataObjectEvents;
                if (notify != null)
                {
                    notify.DataAttributeAdded -= dataAttributeNotifyAdapter.AdoptedDataAttributeAddedEvent;
                    notify.DataAttributeChanged -= dataAttributeNotifyAdapter.AdoptedDataAttributeChangedEvent;
                    notify.DataAttributeRemoved -= dataAttributeNotifyAdapter.AdoptedDataAttributeRemovedEvent;

                    dataAttributeNotifyAdapter = null;
                    dataAttributeConnected = false;
                }
            }
            // Runs on every remove, whether or not the adapter was detached.
            GarbageCollector.SuggestCleanup();
        }

        public event COMDataAttributeEventHandler onDataAttributeAdded
        {
            add
            {
                ConnectToDataAttributeNotify();
                // When the inner object offers no events, the adapter is still null and the
                // handler is dropped without error. Delegate.Combine with a null existing delegate
                // simply returns value.
                if (dataAttributeNotifyAdapter != null)
                    dataAttributeNotifyAdapter.DataAttributeAddedDelegate = (COMDataAttributeEventHandler)Delegate.Combine(dataAttributeNotifyAdapter.DataAttributeAddedDelegate, value);
            }
            remove
            {
                if (dataAttributeNotifyAdapter != null)
                    dataAttributeNotifyAdapter.DataAttributeAddedDelegate = (COMDataAttributeEventHandler)Delegate.Remove(dataAttributeNotifyAdapter.DataAttributeAddedDelegate, value);
                // Called after the delegate is removed so the all-empty check sees the updated
                // state; a later add reconnects with a fresh adapter.
                DisconnectFromDataAttributeNotify();
            }
        }


        public event COMDataAttributeEventHandler onDataAttributeRemoved
        {
            add
            {
                ConnectToDataAttributeNotify();
                if (dataAttributeNotifyAdapter != null)
                    dataAttributeNotifyAdapter.DataAttributeRemovedDelegate = (COMDataAttributeEventHandler)Delegate.Combine(dataAttributeNotifyAdapter.DataAttributeRemovedDelegate, value);
            }
            remove
            {
                if (dataAttributeNotifyAdapter != null)
                    dataAttributeNotifyAdapter.DataAttributeRemovedDelegate = (COMDataAttributeEventHandler)Delegate.Remove(dataAttributeNotifyAdapter.DataAttributeRemovedDelegate, value);
                DisconnectFromDataAttributeNotify();
            }
        }

        public event COMDataAttributeEventHandler onDataAttributeChanged
        {
            add
            {
                ConnectToDataAttributeNotify();
                if (dataAttributeNotifyAdapter != null)
                    dataAttributeNotifyAdapter.DataAttributeChangedDelegate = (COMDataAttributeEventHandler)Delegate.Combine(dataAttributeNotifyAdapter.DataAttributeChangedDelegate, value);
            }
            remove
            {
                if (dataAttributeNotifyAdapter != null)
                    dataAttributeNotifyAdapter.DataAttributeChangedDelegate = (COMDataAttributeEventHandler)Delegate.Remove(dataAttributeNotifyAdapter.DataAttributeChangedDelegate, value);
                DisconnectFromDataAttributeNotify();
            }
        }
    }
}
