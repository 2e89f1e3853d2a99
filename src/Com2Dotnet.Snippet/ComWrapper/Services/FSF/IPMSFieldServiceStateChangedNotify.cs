/*
 * Relays the wrapped object's field-service state-changed event to COM subscribers through a
 * single adapter. The first subscription attaches the adapter's handler to the source. Removing
 * the last handler detaches it and drops the adapter. Each removal also calls
 * GarbageCollector.SuggestCleanup, whether or not anything was detached.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using System;
using Guid = System.Guid;
using IntPtr = System.IntPtr;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.SessionManagement;
using Zentevik.EvvaVex.Private.Base.Utilities;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.FSF
{

    /// <summary>
    /// Pure Dotnet Component for Interface IPMSFieldServiceStateChangedNotify. This Class is used to
    /// support events/notification. 
    /// </summary>
    internal class IPMSFieldServiceStateChangedNotifyImpl
    {
        #region private-members

        private Object pureInnerObject = null;
        /// <summary>
        /// Created only when the source exposes IFieldServiceStateChangedEvent, so while it is
        /// null, subscribing and unsubscribing leave no handler stored.
        /// </summary>
        private FieldServiceStateChangedNotifyAdapter fieldServiceStateChangedNotifyAdapter = null;
        /// <summary>
        /// True only while the adapter's handler is attached to the source; it prevents a second
        /// attachment on later subscriptions.
        /// </summary>
        private bool fieldServiceStateChangedConnected = false;

        #endregion private-members

        #region Constructors

        public IPMSFieldServiceStateChangedNotifyImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        #endregion Constructors

        #region private-methods

        /// <summary>
        /// Called on each subscription. It builds the adapter and attaches it only once, on the
        /// first add made while unconnected.
        /// </summary>
        private void ConnectToFieldServiceStateChangedNotify()
        {
            if (!this.fieldServiceStateChangedConnected)
            {
                IFieldServiceStateChangedEvent notifier = this.pureInnerObject as IFieldServiceStateChangedEvent;
                if (notifier != null)
                {
                    fieldServiceStateChangedNotifyAdapter = new FieldServiceStateChangedNotifyAdapter();
                    notifier.FieldServiceStateChanged += this.fieldServiceStateChangedNotifyAdapter.AdoptedFieldServiceStateChanged;
                    this.fieldServiceStateChangedConnected = true;
                }
            }
        }

        private void DisconnectToFieldServiceStateChangedNotify()
        {
            // Detaches only while connected and once the adapter's handler list is empty, so other
            // subscribers keep the source attached.
            if (this.fieldServiceStateChangedConnected && 
                  (this.fieldServiceStateChangedNotifyAdapter.ValueChangedDelegate == null))
            {
                var notifier = this.pureInnerObject as IFieldServiceStateChangedEvent;
                if (notifier != null)
                {
                    notifier.FieldServiceStateChanged -=
                        this.fieldServiceStateChangedNotifyAdapter.AdoptedFieldServiceStateChanged;
                    this.fieldServiceStateChangedConnected = false;
                    // Dropping the adapter lets a later subscription build a new one and reattach
                    // it.
                    fieldServiceStateChangedNotifyAdapter = null;
                }
            }
            // Runs on every removal, including when the event stays attached.
            GarbageCollector.SuggestCleanup();
        }

        #endregion private-methods

        public event COMFieldServiceStateChangedEventHandler OnFieldServiceStateChanged 
        { 
            add
            {
                this.ConnectToFieldServiceStateChangedNotify();
                // Delegate.Combine appends the handler, so subscribing the same handler twice
                // means it runs twice per change.
                if (this.fieldServiceStateChangedNotifyAdapter != null)
                    this.fieldServiceStateChangedNotifyAdapter.ValueChangedDelegate = (COMFieldServiceStateChangedEventHandler)Delegate.Combine(this.fieldServiceStateChangedNotifyAdapter.ValueChangedDelegate, value);
            } 
            remove
            {
                // Delegate.Remove yields null once the last handler is gone, which lets the
                // following disconnect call detach the adapter.
                if (this.fieldServiceStateChangedNotifyAdapter != null)
                    this.fieldServiceStateChangedNotifyAdapter.ValueChangedDelegate = (COMFieldServiceStateChangedEventHandler)Delegate.Remove(this.fieldServiceStateChangedNotifyAdapter.ValueChangedDelegate, value);
                this.DisconnectToFieldServiceStateChangedNotify();
            }
        }
    }
}
