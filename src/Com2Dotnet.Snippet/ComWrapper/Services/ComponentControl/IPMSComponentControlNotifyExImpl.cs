/*
 * Bridges the inner object's ComponentExited event to COM-side handlers through a
 * ComponentControlExNotifyAdapter. Adding a componentExited handler first attaches the adapter to
 * the inner object's IComponentControlEvents once, then stores the handler in the adapter.
 * Removing a handler drops it from the adapter, and the adapter is detached from the inner event
 * once it holds no handlers.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Private.Base.Utilities;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.ComponentControl
{
    internal class IPMSComponentControlNotifyExImpl
    {
        private object pureInnerObject;

        /// <summary>
        /// Prevents attaching the adapter to ComponentExited more than once; it stays false when
        /// the inner object does not implement IComponentControlEvents.
        /// </summary>
        private bool componentControlExChangedConnected = false;
        private ComponentControlExNotifyAdapter componentControlExNotifyAdapter = new ComponentControlExNotifyAdapter();

        public IPMSComponentControlNotifyExImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        #region enable native events
        private void ConnectToComponentControlExChangedNotify()
        {
            if (componentControlExChangedConnected == false)
            {
                IComponentControlEvents componentControlEvents = pureInnerObject as IComponentControlEvents;
                if (componentControlEvents != null)
                {
                    componentControlEvents.ComponentExited += componentControlExNotifyAdapter.AdoptedExitedEvent;
                    componentControlExChangedConnected = true;
                }
            }
        }

        private void DisconnectToComponentControlExChangedNotify()
        {
            // Detaches only when connected and the adapter holds no handlers: with two handlers
            // added, the first removal leaves one and the subscription stays, while the second
            // leaves null and the adapter is detached.
            if (componentControlExChangedConnected && (componentControlExNotifyAdapter.ValueChangedExitedDelegate == null))
            {
                IComponentControlEvents componentControlEvents = pureInnerObject as IComponentControlEvents;
                if (componentControlEvents != null)
                {
                    componentControlEvents.ComponentExited -= componentControlExNotifyAdapter.AdoptedExitedEvent;
                    componentControlExChangedConnected = false;
                }
            }
            // Called on every removal, whether or not the adapter was detached.
            GarbageCollector.SuggestCleanup();
        }
        #endregion

        #region events to be handled by com supporting delegate pattern
        public event COMComponentControlExEventHandler componentExited
        {
            add
            {
                // Connecting before storing the handler means the adapter is already attached to
                // the inner event when the first handler lands in it.
                this.ConnectToComponentControlExChangedNotify();
                if (componentControlExNotifyAdapter != null)
                    componentControlExNotifyAdapter.ValueChangedExitedDelegate += value;
            }
            remove
            {
                if (componentControlExNotifyAdapter != null)
                    componentControlExNotifyAdapter.ValueChangedExitedDelegate -= value;
                // Called after the removal so the emptiness check sees the adapter's handler list
                // without this handler.
                this.DisconnectToComponentControlExChangedNotify();
            }
        }
        #endregion

    }
}
