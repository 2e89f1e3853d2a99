/*
 * Forwards the wrapped object's PerformerProgressChanged event to COM-style handlers via a
 * PerformerProgressNotifyAdapter. The adapter is created and hooked onto the inner event when the
 * first handler is added, and it collects all handlers in ValueChangedDelegate. It is unhooked and
 * released once removals leave that delegate null, so the inner object keeps at most one
 * subscription from this wrapper.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Performer {

	/// <description>Platform independant implementation of a C++ interface given by .h-File.</description>
	internal class IPMSPerformerProgressNotifyImpl {

		private object pureInnerObject;

		/// <summary>
		/// Null whenever progressConnected is false; it is recreated on the next connect.
		/// </summary>
		private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
		private bool progressConnected;

		/// <description>Constructor for implementation of C++ interface given by .h-File.</description>
		/// <param name="passedObject">passed object</param>
		public IPMSPerformerProgressNotifyImpl(object passedObject) {
			pureInnerObject = passedObject;
		}

		private void ConnectToPerformerProgressNotify() {
			// Repeated adds skip this block, so only one AdoptedEvent subscription exists.
			if (!progressConnected) {
				IPerformerProgressEvents perfEvents = pureInnerObject as IPerformerProgressEvents;
				if (perfEvents != null) {
					performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
					perfEvents.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
					progressConnected = true;
				}
			}
		}

		private void DisconnectFromPerformerProgressNotify() {
			// Both conditions are needed: the wrapper must be connected, and the last handler must
			// be gone, because Delegate.Remove returns null only after the final handler is taken
			// out.
			if (progressConnected && (performerProgressNotifyAdapter.ValueChangedDelegate == null)) {
				IPerformerProgressEvents perfEvents = pureInnerObject as IPerformerProgressEvents;
				if (perfEvents != null) {
					perfEvents.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
					performerProgressNotifyAdapter = null;
					progressConnected = false;
				}
			}
			GarbageCollector.SuggestCleanup();
		}

		public event COMPerformerProgressEventHandler onPerformerProgressChanged {
			add {
				ConnectToPerformerProgressNotify();
				// The null check covers inner objects without IPerformerProgressEvents; their
				// handlers are dropped without error.
				if (performerProgressNotifyAdapter != null)
					performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)System.Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value);
			}
			remove {
				if (performerProgressNotifyAdapter != null)
					performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)System.Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value);
				// Runs after the removal so it can see whether the delegate has just become empty.
				DisconnectFromPerformerProgressNotify();
			}
		}
	}
}
