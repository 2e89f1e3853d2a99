/*
 * Bridges the wrapped object's PerformerChanged event to COM-style handlers through a
 * PerformerNotifyAdapter created on demand. Adding the first handler hooks the adapter's
 * AdoptedEvent onto the inner event, and later handlers are combined into ValueChangedDelegate.
 * Removing the last handler unhooks and drops the adapter.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Performer {

	/// <description>Platform independant implementation of a C++ interface given by .h-File.</description>
	internal class IPMSPerformerNotifyImpl {

		private object pureInnerObject;

		/// <summary>
		/// Exists only while connected and holds the combined handlers in ValueChangedDelegate.
		/// </summary>
		private PerformerNotifyAdapter performerNotifyAdapter;
		private bool performerConnected;

		/// <description>Constructor for implementation of C++ interface given by .h-File.</description>
		/// <param name="passedObject">passed object</param>
		public IPMSPerformerNotifyImpl(object passedObject) {
			pureInnerObject = passedObject;
		}

		private void ConnectToPerformerNotify() {
			// The flag keeps repeated adds from hooking the inner event more than once.
			if (!performerConnected) {
				IPerformerEvents perfEvents = pureInnerObject as IPerformerEvents;
				if (perfEvents != null) {
					performerNotifyAdapter = new PerformerNotifyAdapter();
					perfEvents.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
					performerConnected = true;
				}
			}
		}

		private void DisconnectFromPerformerNotify() {
			// Unhooks only when no handler remains: after two adds and one remove the delegate is
			// still non-null, so the connection stays until the second remove.
			if (performerConnected && (performerNotifyAdapter.ValueChangedDelegate == null)) {
				IPerformerEvents perfEvents = pureInnerObject as IPerformerEvents;
				if (perfEvents != null) {
					perfEvents.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
					performerNotifyAdapter = null;
					performerConnected = false;
				}
			}
			// Called on every remove, whether or not the connection was dropped.
			GarbageCollector.SuggestCleanup();
		}

		public event COMPerformerEventHandler onPerformerChanged {
			add {
				ConnectToPerformerNotify();
				// If the inner object lacks IPerformerEvents, no adapter exists and the added
				// handler is silently ignored.
				if (performerNotifyAdapter != null)
					performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)System.Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
			}
			remove {
				if (performerNotifyAdapter != null)
					performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)System.Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value);
				DisconnectFromPerformerNotify();
			}
		}
	}
}
