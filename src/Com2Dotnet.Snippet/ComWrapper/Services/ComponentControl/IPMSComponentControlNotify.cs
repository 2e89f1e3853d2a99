/*
 * Lets .NET callers subscribe to four lifecycle events (initialized, activated, deactivated,
 * shutdownCompleted) of a wrapped object that implements IComponentControlEvents, routing them
 * through one shared ComponentControlNotifyAdapter. The first add on any of the four events
 * creates the adapter and hooks its Adopted handlers to the inner object's Initialized, Activated,
 * Deactivated and ShutdownCompleted events. The caller's handler is then stored in the adapter's
 * matching ValueChanged delegate. Each remove takes the handler off that delegate and then tries
 * to unhook, which only happens once all four delegates are empty. The connected flag and the
 * adapter field are set and cleared together, so the flag is true exactly while an adapter exists.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.ComponentControl
{
    /// <summary>
    /// IPMSComponentControlNotify delivers the wrapper object for IComponentControlEvents interface.
    /// </summary>
    internal class IPMSComponentControlNotifyImpl
    {
        /// <summary>
        /// the pure object to wrap.
        /// </summary>
        private object pureInnerObject;

        /// <summary>
        /// store the adapter of IComponentControlEvents interface of framework
        /// </summary>
        private ComponentControlNotifyAdapter componentControlNotifyAdapter = null;

        /// <summary>
        /// indicate whether componentControlNotifyAdapter is connect to IComponentControlEventsNotify
        /// </summary>
        private bool componentControlChangedConnected = false;

        /// <summary>
        /// Construct pure COM object "CPMSComponentControlNotify" related wrapper method.
        /// </summary>
        /// <param name="passedObject">the pure COM object to be wrapped.</param>
        public IPMSComponentControlNotifyImpl(Object passedObject)
        {
            // No check is made here; if the object is null or does not implement
            // IComponentControlEvents, the later as-casts yield null, no adapter is ever created
            // and handlers passed to add are not stored anywhere.
            this.pureInnerObject = passedObject;
        }

        #region Related Event Connect/Disconnect Methods

        /// <summary>
        /// Method to connect related delegate to the pure dotnet object 
        /// </summary>
        private void ConnectToComponentControlChangedNotify()
        {
            // Guards against a second add, on the same or a different event, building another
            // adapter and hooking the inner object's events a second time.
            if (!this.componentControlChangedConnected)
            {
                Public.Interfaces.Services.ComponentControl.IComponentControlEvents pureLocalOwner = this.pureInnerObject as Public.Interfaces.Services.ComponentControl.IComponentControlEvents;
                if (pureLocalOwner != null)
                {
                    // One adapter serves all four events, so all four inner events are hooked at
                    // once even when the caller subscribes to only one of them.
                    this.componentControlNotifyAdapter = new ComponentControlNotifyAdapter();
                    pureLocalOwner.Initialized += componentControlNotifyAdapter.AdoptedInitializedEvent;
                    pureLocalOwner.Activated += componentControlNotifyAdapter.AdoptedActivatedEvent;
                    pureLocalOwner.Deactivated += componentControlNotifyAdapter.AdoptedDeactivatedEvent;
                    pureLocalOwner.ShutdownCompleted += componentControlNotifyAdapter.AdoptedShutdownCompletedEvent;
                    // Set only after the hooks are in place; when the cast fails the flag stays
                    // false and the next add tries the cast again.
                    this.componentControlChangedConnected = true;
                }
            }
        }

        /// <summary>
        /// Method to disconnect related delegate to the pure dotnet object 
        /// </summary>
        private void DisconnectToComponentControlChangedNotify()
        {
            // Unhooks only when no caller handler remains on any of the four adapter delegates;
            // for example, removing the last initialized handler while an activated handler is
            // still attached leaves all four inner hooks in place. The adapter is non-null
            // whenever the flag is true, so reading its delegates here is guarded by the flag test
            // that comes first.
            if (this.componentControlChangedConnected && this.componentControlNotifyAdapter.ValueChangedInitializedDelegate == null && this.componentControlNotifyAdapter.ValueChangedActivatedDelegate == null && this.componentControlNotifyAdapter.ValueChangedDeactivatedDelegate == null && this.componentControlNotifyAdapter.ValueChangedShutdownCompletedDelegate == null)
            {
                Public.Interfaces.Services.ComponentControl.IComponentControlEvents pureLocalOwner = this.pureInnerObject as Public.Interfaces.Services.ComponentControl.IComponentControlEvents;
                if (pureLocalOwner != null)
                {
                    pureLocalOwner.Initialized -= this.componentControlNotifyAdapter.AdoptedInitializedEvent;
                    pureLocalOwner.Activated -= this.componentControlNotifyAdapter.AdoptedActivatedEvent;
                    pureLocalOwner.Deactivated -= this.componentControlNotifyAdapter.AdoptedDeactivatedEvent;
                    pureLocalOwner.ShutdownCompleted -= this.componentControlNotifyAdapter.AdoptedShutdownCompletedEvent;
                    // Dropping the adapter and clearing the flag together lets a later add build a
                    // fresh adapter and hook the inner events again.
                    this.componentControlNotifyAdapter = null;
                    this.componentControlChangedConnected = false;
                }
            }
            // Runs on every remove, whether or not anything was unhooked above.
            Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        #endregion

        #region Supported Event Definition

        /// <summary>
        /// event for "Initialized" event
        /// </summary>
        public event COMComponentControlEventHandler initialized
        {
            add
            {
                // Connect first so the adapter exists before the handler is stored on it; the null
                // check covers an inner object without IComponentControlEvents, where no adapter
                // is ever made.
                this.ConnectToComponentControlChangedNotify();
                if (this.componentControlNotifyAdapter != null)
                    this.componentControlNotifyAdapter.ValueChangedInitializedDelegate += value;
            }
            remove
            {
                if (this.componentControlNotifyAdapter != null)
                    this.componentControlNotifyAdapter.ValueChangedInitializedDelegate -= value;
                // Disconnect runs after the handler is taken off, so its emptiness test already
                // sees this handler gone.
                this.DisconnectToComponentControlChangedNotify();
            }
        }

        /// <summary>
        /// event for "deactivated" event
        /// </summary>
        public event COMComponentControlEventHandler deactivated
        {
            add
            {
                // Same order as initialized: connect, then store the handler on the adapter's
                // deactivated delegate.
                this.ConnectToComponentControlChangedNotify();
                if (this.componentControlNotifyAdapter != null)
                    this.componentControlNotifyAdapter.ValueChangedDeactivatedDelegate += value;
            }
            remove
            {
                if (this.componentControlNotifyAdapter != null)
                    this.componentControlNotifyAdapter.ValueChangedDeactivatedDelegate -= value;
                // Removal comes before disconnect, so when this was the last handler on all four
                // delegates the inner object is unhooked in this call.
                this.DisconnectToComponentControlChangedNotify();
            }
        }

        /// <summary>
        /// event for the ShutdownCompleted event
        /// </summary>
        public event COMComponentControlEventHandler shutdownCompleted
        {
            add
            {
                // Same order as initialized: connect, then store the handler on the adapter's
                // shutdown-completed delegate.
                this.ConnectToComponentControlChangedNotify();
                if (this.componentControlNotifyAdapter != null)
                    this.componentControlNotifyAdapter.ValueChangedShutdownCompletedDelegate += value;
            }
            remove
            {
                if (this.componentControlNotifyAdapter != null)
                    this.componentControlNotifyAdapter.ValueChangedShutdownCompletedDelegate -= value;
                // Removal comes before disconnect, so when this was the last handler on all four
                // delegates the inner object is unhooked in this call.
                this.DisconnectToComponentControlChangedNotify();
            }
        }

        /// <summary>
        /// event for the Activated event
        /// </summary>
        public event COMComponentControlEventHandler activated
        {
            add
            {
                // Same order as initialized: connect, then store the handler on the adapter's
                // activated delegate.
                this.ConnectToComponentControlChangedNotify();
                if (this.componentControlNotifyAdapter != null)
                    this.componentControlNotifyAdapter.ValueChangedActivatedDelegate += value;
            }
            remove
            {
                if (this.componentControlNotifyAdapter != null)
                    this.componentControlNotifyAdapter.ValueChangedActivatedDelegate -= value;
                // Removal comes before disconnect, so when this was the last handler on all four
                // delegates the inner object is unhooked in this call.
                this.DisconnectToComponentControlChangedNotify();
            }
        }


        #endregion


    }



}
