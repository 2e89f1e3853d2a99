/*
 * Bridges COM change notifications of a data object to two .NET events, DataUpdated and
 * DataDeleted, through one listener object shared by both. The first subscription to either event
 * creates the listener against the COM object and hands it to the wrapper factory's cache. Each
 * add then combines the handler into that event's delegate on the listener. Each remove takes the
 * handler out and asks the listener whether it can unadvise; if so, the factory unadvises it and
 * the field is cleared, so a later add starts a fresh listener. All four accessors lock on this,
 * log entry and exit, and rethrow failures after exit logging.
 */
using System;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

#pragma warning disable 1591

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{

internal class IDataObjectEventsImpl : IDataObjectEvents, IDotnetWrapper
{
	private object comExternObject;
	/// <summary>
	/// Null before the first subscription and again after a removal that unadvises. It is shared by
	/// both events, and CanUnadvise rather than either event alone decides when it goes away.
	/// </summary>
	private Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners.DataObjectComToDotnetListener dataObjectNotifyListener;
	public IDataObjectEventsImpl(object passedObject)
    {
       comExternObject = passedObject;
	}
	
	public event Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.DataObjectEventHandler DataUpdated
	{
		add
		{
			Exception parsedException = null;
			bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectEvents");			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectEvents.DataUpdated");
			}

			try
			{
				// Locking on this serialises creating or reusing the listener with concurrent adds
				// and removes of either event, so two first subscriptions cannot create two
				// listeners.
				lock(this)
				{
					if (dataObjectNotifyListener == null)
					{
						dataObjectNotifyListener = new Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners.DataObjectComToDotnetListener(comExternObject, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectNotifyGuid);
						// Handed to the factory's cache together with this wrapper right after
						// creation, before any handler is attached.
						Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.CacheNotifyListener(dataObjectNotifyListener, this);
					}
					// Combine appends, so subscribing handler H twice leaves the invocation list
					// as [H, H]. If the delegate was null, Combine simply returns value.
					dataObjectNotifyListener.DataObjectUpdatedEventDelegate = (DataObjectEventHandler) Delegate.Combine(dataObjectNotifyListener.DataObjectUpdatedEventDelegate, value);
				}
			}
			catch(Exception _error)
			{
				parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(_error);		
			}
			finally
			{
				if(isLoggingEnabled)
				{
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectEvents.DataUpdated", parsedException);
				}
			}

			if(parsedException != null)
			{
				throw parsedException;
			}
		}
		remove
		{
			Exception parsedException = null;
			bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectEvents");			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectEvents.DataUpdated");
			}

			try
			{
				lock(this)
				{
					// Removing before any add is a no-op. The return still runs finally, so exit
					// is logged with no exception.
					if (dataObjectNotifyListener == null)
						return;
					// Delegate.Remove drops only the last occurrence: from [H, H] one removal
					// leaves [H]. A handler that was never added leaves the list unchanged.
					dataObjectNotifyListener.DataObjectUpdatedEventDelegate = (DataObjectEventHandler) Delegate.Remove(dataObjectNotifyListener.DataObjectUpdatedEventDelegate, value);
					// Asked after every removal. When it answers true, the listener is unadvised
					// and the field is cleared, so the next add of either event builds a new one.
					if(dataObjectNotifyListener.CanUnadvise())
					{
						Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.UnadviseNotifyListener(dataObjectNotifyListener);
						dataObjectNotifyListener = null;

					}
				}
			}
			catch(Exception _error)
			{
				parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(_error);		
			}
			finally
			{
				if(isLoggingEnabled)
				{
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectEvents.DataUpdated", parsedException);
				}
			}

			if(parsedException != null)
			{
				throw parsedException;
			}
		}
	}
	public event Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.DataObjectEventHandler DataDeleted
	{
		add
		{
			Exception parsedException = null;
			bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectEvents");			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectEvents.DataDeleted");
			}

			try
			{
				lock(this)
				{
					if (dataObjectNotifyListener == null)
					{
						// Same shared listener as DataUpdated; whichever event is subscribed first
						// creates it.
						dataObjectNotifyListener = new Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners.DataObjectComToDotnetListener(comExternObject, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectNotifyGuid);
						Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.CacheNotifyListener(dataObjectNotifyListener, this);
					}
					// Deleted handlers are kept in their own delegate on the listener, separate
					// from the updated handlers.
					dataObjectNotifyListener.DataObjectDeletedEventDelegate = (DataObjectEventHandler) Delegate.Combine(dataObjectNotifyListener.DataObjectDeletedEventDelegate, value);
				}
			}
			catch(Exception _error)
			{
				parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(_error);		
			}
			finally
			{
				if(isLoggingEnabled)
				{
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectEvents.DataDeleted", parsedException);
				}
			}

			if(parsedException != null)
			{
				throw parsedException;
			}
		}
		remove
		{
			Exception parsedException = null;
			bool isLoggingEnabled = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IDataObjectEvents");			if(isLoggingEnabled)
			{
				Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectEvents.DataDeleted");
			}

			try
			{
				lock(this)
				{
					if (dataObjectNotifyListener == null)
						return;
					dataObjectNotifyListener.DataObjectDeletedEventDelegate = (DataObjectEventHandler) Delegate.Remove(dataObjectNotifyListener.DataObjectDeletedEventDelegate, value);
					// Same unadvise check as DataUpdated, because both events share this listener.
					if(dataObjectNotifyListener.CanUnadvise())
					{
						Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.UnadviseNotifyListener(dataObjectNotifyListener);
						dataObjectNotifyListener = null;

					}
				}
			}
			catch(Exception _error)
			{
				parsedException = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(_error);		
			}
			finally
			{
				if(isLoggingEnabled)
				{
					Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IDataObjectEvents.DataDeleted", parsedException);
				}
			}

			if(parsedException != null)
			{
				throw parsedException;
			}
		}
	}
}

}
