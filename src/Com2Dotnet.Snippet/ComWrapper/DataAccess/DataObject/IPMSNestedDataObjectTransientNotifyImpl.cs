/*
 * Exposes three events for transient nested data objects being added, changed and removed, and
 * hooks them to a wrapped object's IActiveDataObjectEvents transient events through one shared
 * NestedDataObjectTransientNotifyAdapter. Subscribing is lazy: the first handler added to any of
 * the three events attaches the adapter to all three source events, and later handlers only extend
 * the adapter's matching delegate property. Removing a handler shrinks that property. When all
 * three properties are empty, the adapter is detached from the source and discarded.
 * GarbageCollector.SuggestCleanup is then called after every removal.
 */
using System;

using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet
{
	namespace ComWrapper.DataAccess.DataObject
	{
		internal class IPMSNestedDataObjectTransientNotifyImpl
		{
			///<summary>field for inner pure object.</summary>
			private Object pureInnerObject;

			///<summary>constructor for impl.</summary>
			public IPMSNestedDataObjectTransientNotifyImpl(Object passedObject)
			{
				pureInnerObject = passedObject;
			}

			#region Local variables
			/// <summary>
			/// One adapter serves all three transient events. It is created on the first
			/// subscription and dropped on disconnect, so a later subscription builds a fresh one.
			/// </summary>
			private NestedDataObjectTransientNotifyAdapter nestedDataObjectTransientNotifyAdapter;
			/// <summary>
			/// True exactly when the adapter field is non-null, since connect and disconnect change
			/// both together.
			/// </summary>
			private bool nestedDataObjectTransientConnected = false;

			#endregion Local variables

			#region methods

			private void ConnectToNestedDataObjectTransientNotify()
			{
				// Keeps the source events from being subscribed twice when handlers are added to
				// several of the three events.
				if (!nestedDataObjectTransientConnected)
				{
					IActiveDataObjectEvents adapted = pureInnerObject as IActiveDataObjectEvents;
					// Without IActiveDataObjectEvents nothing is attached and the flag stays
					// false, so each later add tries again and still stores no handler.
					if (adapted != null)
					{
						nestedDataObjectTransientNotifyAdapter = new NestedDataObjectTransientNotifyAdapter();
						adapted.NestedDataObjectTransientAdded += nestedDataObjectTransientNotifyAdapter.AdoptedNestedDataObjectTransientAddedEvent;
						adapted.NestedDataObjectTransientChanged += nestedDataObjectTransientNotifyAdapter.AdoptedNestedDataObjectTransientChangedEvent;
						adapted.NestedDataObjectTransientRemoved += nestedDataObjectTransientNotifyAdapter.AdoptedNestedDataObjectTransientRemovedEvent;
						nestedDataObjectTransientConnected = true;
					}
				}
			}

			private void DisconnectFromNestedDataObjectTransientNotify()
			{
				// Short-circuit order matters: the flag is checked before the adapter's
				// properties, so a never-connected instance skips the block instead of
				// dereferencing a null adapter.
				if ((nestedDataObjectTransientConnected)
					&& (nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientAddedDelegate == null)
					&& (nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientChangedDelegate == null)
					&& (nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientRemovedDelegate == null))
				{
					IActiveDataObjectEvents adapted = pureInnerObject as IActiveDataObjectEvents;
					if (adapted != null)
					{
						adapted.NestedDataObjectTransientAdded -= nestedDataObjectTransientNotifyAdapter.AdoptedNestedDataObjectTransientAddedEvent;
						adapted.NestedDataObjectTransientChanged -= nestedDataObjectTransientNotifyAdapter.AdoptedNestedDataObjectTransientChangedEvent;
						adapted.NestedDataObjectTransientRemoved -= nestedDataObjectTransientNotifyAdapter.AdoptedNestedDataObjectTransientRemovedEvent;
						nestedDataObjectTransientConnected = false;
						nestedDataObjectTransientNotifyAdapter = null;
					}
				}
				// Called on every removal, whether or not the source subscription was actually
				// dropped.
				GarbageCollector.SuggestCleanup();
			}

			#endregion methods

			#region events
			public event COMNestedDataObjectTransientEventHandler onNestedDataObjectTransientAdded
			{
				add
				{
					ConnectToNestedDataObjectTransientNotify();
					// Null only when connecting failed, in which case the handler is silently
					// dropped.
					if (nestedDataObjectTransientNotifyAdapter != null)
						nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientAddedDelegate = (COMNestedDataObjectTransientEventHandler)System.Delegate.Combine(nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientAddedDelegate, value);
				}
				remove
				{
					// On an instance that never connected, this does nothing. Delegate.Remove with
					// a handler not in the list returns the list unchanged, so removing an unknown
					// handler keeps the connection.
					if (nestedDataObjectTransientNotifyAdapter != null)
						nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientAddedDelegate = (COMNestedDataObjectTransientEventHandler)System.Delegate.Remove(nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientAddedDelegate, value);
					// Example: with two Added handlers and one Removed handler, removing one Added
					// handler leaves the connection in place. Removing the other Added handler and
					// the Removed handler then detaches the adapter from all three source events.
					DisconnectFromNestedDataObjectTransientNotify();
				}
			}
			public event COMNestedDataObjectTransientEventHandler onNestedDataObjectTransientRemoved
			{
				add
				{
					ConnectToNestedDataObjectTransientNotify();
					if (nestedDataObjectTransientNotifyAdapter != null)
						nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientRemovedDelegate = (COMNestedDataObjectTransientEventHandler)System.Delegate.Combine(nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientRemovedDelegate, value);
				}
				remove
				{
					if (nestedDataObjectTransientNotifyAdapter != null)
						nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientRemovedDelegate = (COMNestedDataObjectTransientEventHandler)System.Delegate.Remove(nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientRemovedDelegate, value);
					// Disconnects only when the Added, Changed and Removed properties are all
					// null, not just the one changed here.
					DisconnectFromNestedDataObjectTransientNotify();
				}
			}
			public event COMNestedDataObjectTransientEventHandler onNestedDataObjectTransientChanged
			{
				add
				{
					ConnectToNestedDataObjectTransientNotify();
					if (nestedDataObjectTransientNotifyAdapter != null)
						nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientChangedDelegate = (COMNestedDataObjectTransientEventHandler)System.Delegate.Combine(nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientChangedDelegate, value);
				}
				remove
				{
					if (nestedDataObjectTransientNotifyAdapter != null)
						nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientChangedDelegate = (COMNestedDataObjectTransientEventHandler)System.Delegate.Remove(nestedDataObjectTransientNotifyAdapter.NestedDataObjectTransientChangedDelegate, value);
					// Same check as the other remove accessors, so removing the last handler of
					// any one event can end the subscription.
					DisconnectFromNestedDataObjectTransientNotify();
				}
			}
			#endregion events
		}
	}
}
