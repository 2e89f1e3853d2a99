/*
 * Exposes three events for nested data objects being added, changed and removed, and hooks them to
 * a wrapped object's IActiveDataObjectEvents events through one shared
 * NestedDataObjectNotifyAdapter. The first handler added to any of the three events subscribes the
 * adapter to all three source events. Later handlers are only combined into the adapter's matching
 * delegate property. Each removal takes the handler out of that property, unsubscribes from the
 * source once all three properties are empty, and then calls GarbageCollector.SuggestCleanup.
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
		internal class IPMSNestedDataObjectNotifyImpl
		{
			///<summary>field for inner pure object.</summary>
			private Object pureInnerObject;

			///<summary>constructor for impl.</summary>
			public IPMSNestedDataObjectNotifyImpl(Object passedObject)
			{
				pureInnerObject = passedObject;
			}

			#region Local variables
			private NestedDataObjectNotifyAdapter nestedDataObjectNotifyAdapter;
			/// <summary>
			/// True exactly when nestedDataObjectNotifyAdapter is non-null, because connect sets
			/// both together and disconnect clears both together.
			/// </summary>
			private bool nestedDataObjectConnected = false;

			#endregion Local variables

			#region methods

			private void ConnectToNestedDataObjectNotify()
			{
				// Prevents a second subscription to the source events when handlers are added to
				// more than one of the three events.
				if (!nestedDataObjectConnected)
				{
					IActiveDataObjectEvents adapted = pureInnerObject as IActiveDataObjectEvents;
					// If the object does not implement IActiveDataObjectEvents, nothing is
					// connected, the adapter stays null, and the add accessors drop the handler
					// without error.
					if (adapted != null)
					{
						nestedDataObjectNotifyAdapter = new NestedDataObjectNotifyAdapter();
						adapted.NestedDataObjectAdded += nestedDataObjectNotifyAdapter.AdoptedNestedDataObjectAddedEvent;
						adapted.NestedDataObjectChanged += nestedDataObjectNotifyAdapter.AdoptedNestedDataObjectChangedEvent;
						adapted.NestedDataObjectRemoved += nestedDataObjectNotifyAdapter.AdoptedNestedDataObjectRemovedEvent;
						nestedDataObjectConnected = true;
					}
				}
			}

			private void DisconnectFromNestedDataObjectNotify()
			{
				// The connected flag is tested first, so the adapter is not dereferenced while
				// null. The null checks rely on Delegate.Remove returning null once the last
				// handler of a list is gone.
				if ((nestedDataObjectConnected)
					&& (nestedDataObjectNotifyAdapter.NestedDataObjectAddedDelegate == null)
					&& (nestedDataObjectNotifyAdapter.NestedDataObjectChangedDelegate == null)
					&& (nestedDataObjectNotifyAdapter.NestedDataObjectRemovedDelegate == null))
				{
					IActiveDataObjectEvents adapted = pureInnerObject as IActiveDataObjectEvents;
					if (adapted != null)
					{
						adapted.NestedDataObjectAdded -= nestedDataObjectNotifyAdapter.AdoptedNestedDataObjectAddedEvent;
						adapted.NestedDataObjectChanged -= nestedDataObjectNotifyAdapter.AdoptedNestedDataObjectChangedEvent;
						adapted.NestedDataObjectRemoved -= nestedDataObjectNotifyAdapter.AdoptedNestedDataObjectRemovedEvent;
						nestedDataObjectNotifyAdapter = null;
						nestedDataObjectConnected = false;
					}
				}

				// Runs on every removal, including removals that leave the subscription in place.
				GarbageCollector.SuggestCleanup();
			}

			#endregion methods

			#region events
			public event COMNestedDataObjectEventHandler onNestedDataObjectAdded
			{
				add
				{
					ConnectToNestedDataObjectNotify();
					// Null only when connecting found no IActiveDataObjectEvents, in which case
					// the handler is stored nowhere.
					if (nestedDataObjectNotifyAdapter != null)
						nestedDataObjectNotifyAdapter.NestedDataObjectAddedDelegate = (COMNestedDataObjectEventHandler)System.Delegate.Combine(nestedDataObjectNotifyAdapter.NestedDataObjectAddedDelegate, value);
				}
				remove
				{
					// Delegate.Remove takes out the last matching occurrence, so a handler added
					// twice needs two removals before the property becomes null.
					if (nestedDataObjectNotifyAdapter != null)
						nestedDataObjectNotifyAdapter.NestedDataObjectAddedDelegate = (COMNestedDataObjectEventHandler)System.Delegate.Remove(nestedDataObjectNotifyAdapter.NestedDataObjectAddedDelegate, value);
					// Example: with one Added and one Changed handler, removing the Added handler
					// keeps the connection because the Changed property is still set. Removing the
					// Changed handler too then disconnects all three source events.
					DisconnectFromNestedDataObjectNotify();
				}
			}

			public event COMNestedDataObjectEventHandler onNestedDataObjectRemoved
			{
				add
				{
					ConnectToNestedDataObjectNotify();
					if (nestedDataObjectNotifyAdapter != null)
						nestedDataObjectNotifyAdapter.NestedDataObjectRemovedDelegate = (COMNestedDataObjectEventHandler)System.Delegate.Combine(nestedDataObjectNotifyAdapter.NestedDataObjectRemovedDelegate, value);
				}
				remove
				{
					if (nestedDataObjectNotifyAdapter != null)
						nestedDataObjectNotifyAdapter.NestedDataObjectRemovedDelegate = (COMNestedDataObjectEventHandler)System.Delegate.Remove(nestedDataObjectNotifyAdapter.NestedDataObjectRemovedDelegate, value);
					DisconnectFromNestedDataObjectNotify();
				}
			}
			public event COMNestedDataObjectEventHandler onNestedDataObjectChanged
			{
				add
				{
					ConnectToNestedDataObjectNotify();
					if (nestedDataObjectNotifyAdapter != null)
						nestedDataObjectNotifyAdapter.NestedDataObjectChangedDelegate = (COMNestedDataObjectEventHandler)System.Delegate.Combine(nestedDataObjectNotifyAdapter.NestedDataObjectChangedDelegate, value);
				}
				remove
				{
					if (nestedDataObjectNotifyAdapter != null)
						nestedDataObjectNotifyAdapter.NestedDataObjectChangedDelegate = (COMNestedDataObjectEventHandler)System.Delegate.Remove(nestedDataObjectNotifyAdapter.NestedDataObjectChangedDelegate, value);
					DisconnectFromNestedDataObjectNotify();
				}
			}
			#endregion events
		}
	}
}
