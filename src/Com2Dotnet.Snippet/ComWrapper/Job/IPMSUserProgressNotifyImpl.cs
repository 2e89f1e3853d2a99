/*
 * Bridges the inner object's UserProgressChanged .NET event to COM-style handlers registered
 * through onUserProgress. The first add creates a UserProgressNotifyAdapter and subscribes its
 * innerDelegate to the event, and each handler is combined into the adapter's
 * UserProgressDelegate. Each remove takes a handler out and detaches the adapter once that
 * delegate becomes null.
 */
using System;


using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Public.Interfaces.Job;

using Zentevik.EvvaVex.Private.Base.Utilities;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job
{
	/// <summary>
	/// Forwards IUserProgressEvents notifications to COM user progress listeners.
	/// </summary>
	internal class IPMSUserProgressNotifyImpl
	{
		private object pureInnerObject=null;

		private UserProgressNotifyAdapter userProgressNotifyAdapter=null;
		/// <summary>
		/// True while the adapter's innerDelegate is subscribed to the inner object's event;
		/// prevents a second subscription on later adds.
		/// </summary>
		private bool userProgressConnected=false;

		public IPMSUserProgressNotifyImpl(object passedObject)
		{
			pureInnerObject=passedObject;
		}

		private void ConnectToUserProgressNotify()
		{
			if (!userProgressConnected)
			{
				IUserProgressEvents events = pureInnerObject as IUserProgressEvents;
				// If the inner object does not raise IUserProgressEvents, no adapter is created,
				// and adds register nothing.
				if (events != null)
				{
					userProgressNotifyAdapter = new UserProgressNotifyAdapter();
					events.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
					userProgressConnected = true;
				}
			}
		}
		
		private void DisconnectToUserProgressNotify()
		{
			// Unhooks only after the last COM handler has been removed from the adapter.
			if (userProgressConnected && (this.userProgressNotifyAdapter.UserProgressDelegate == null))
			{
				IUserProgressEvents events = this.pureInnerObject as IUserProgressEvents;
				if (events != null)
				{
					events.UserProgressChanged -= this.userProgressNotifyAdapter.innerDelegate;
					this.userProgressNotifyAdapter = null;
					this.userProgressConnected = false;
				}
			}
			// Runs on every remove, whether or not the adapter was detached.
			GarbageCollector.SuggestCleanup();
		}

		public event COMUserProgressEventHandler onUserProgress
		{
			add
			{
				ConnectToUserProgressNotify();
				if (this.userProgressNotifyAdapter != null)
					this.userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Combine (this.userProgressNotifyAdapter.UserProgressDelegate, value);
			}
			remove
			{
				if (this.userProgressNotifyAdapter != null)
					this.userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Remove (this.userProgressNotifyAdapter.UserProgressDelegate, value);
				DisconnectToUserProgressNotify();
			}
		}
	}
}
