/*
 * Subscribes to the wrapped object's status-changed event through an adapter only when a handler
 * is first added, and forwards each handler to the adapter's delegate. The connected flag and the
 * adapter are shared by the connect and disconnect paths, and the adapter is non-null only while
 * connected.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.FSF
{
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
	using Zentevik.EvvaVex.Private.Base.Utilities;
	using Zentevik.EvvaVex.Private.Interfaces.Services.FSF;

	internal class IPMSParameterFunctionProxyNotifyImpl
	{
		//You can pass the object that your class is Wrapping here
		private object pureInnerObject;

		public IPMSParameterFunctionProxyNotifyImpl(object passedObject)
		{
			this.pureInnerObject=passedObject;
		}

        private ParameterFunctionProxyNotifyAdapter parameterFunctionProxyNotifyAdapter;
        /// <summary>
        /// True only while the adapter's handler is attached to the inner object's event, so
        /// repeated adds never subscribe twice.
        /// </summary>
        private bool parameterFunctionProxyChangedConnected;

		private void ConnectToParameterFunctionProxyChangedNotify()
		{
			if( this.parameterFunctionProxyChangedConnected == false )
			{
				// If the inner object lacks the events interface, the adapter stays null and the
				// add accessor drops the handler.
				IParameterFunctionProxyEvents eventSink = this.pureInnerObject as IParameterFunctionProxyEvents;
				if( eventSink != null )
				{
                    this.parameterFunctionProxyNotifyAdapter = new ParameterFunctionProxyNotifyAdapter();
                    eventSink.ParameterFunctionProxyStatusChangedEvent += new Zentevik.EvvaVex.Public.Interfaces.Services.FSF.ParameterFunctionProxyChangedEventHandler(this.parameterFunctionProxyNotifyAdapter.AdoptedProxyChangedEvent);
                    this.parameterFunctionProxyChangedConnected = true;
				}
			}
		}

		private void DisconnectToParameterFunctionProxyChangedNotify()
		{
			// Unsubscribes only once the last handler is gone: with two handlers added and one
			// removed, the delegate is still non-null and the subscription stays.
			if( this.parameterFunctionProxyChangedConnected == true && 
                this.parameterFunctionProxyNotifyAdapter.ValueChangedProxyDelegate == null )
			{
				IParameterFunctionProxyEvents eventSink = this.pureInnerObject as IParameterFunctionProxyEvents;
				if( eventSink != null )
				{
					// A new delegate instance still unsubscribes, because delegate equality
					// compares target and method.
					eventSink.ParameterFunctionProxyStatusChangedEvent -= new Zentevik.EvvaVex.Public.Interfaces.Services.FSF.ParameterFunctionProxyChangedEventHandler(this.parameterFunctionProxyNotifyAdapter.AdoptedProxyChangedEvent);
                    this.parameterFunctionProxyChangedConnected = false;
                    this.parameterFunctionProxyNotifyAdapter = null;
				}
			}
			// Runs on every removal, even when still connected.
			GarbageCollector.SuggestCleanup();
		}

        /// <summary>
        /// Parameter Function proxy Event
        /// It is triggered when parameter function proxy Changed event is received
        /// </summary>				
        public event COMParameterFunctionProxyEventHandler OnParameterFunctionProxyChanged
        {
            add
            {
                // Connecting first creates the adapter that the handler is then added to.
                this.ConnectToParameterFunctionProxyChangedNotify();
                if (parameterFunctionProxyNotifyAdapter != null)
                    parameterFunctionProxyNotifyAdapter.ValueChangedProxyDelegate += value;
            }
            remove
            {
                if (parameterFunctionProxyNotifyAdapter != null)
                    parameterFunctionProxyNotifyAdapter.ValueChangedProxyDelegate -= value;
                // Runs after the removal so the null check sees whether any handler remains.
                this.DisconnectToParameterFunctionProxyChangedNotify();
            }
        }

	}
}
