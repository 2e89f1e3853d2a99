/*
 * Bridges a COM job-queue notification source to three .NET events: status changes, jobs added and
 * jobs removed. All three share one JobQueueComToDotnetListener held in jobQueueNotify, which is
 * created by whichever add runs first and keeps each event's handlers in a separate delegate.
 * Every accessor locks this, so the shared field is created, used and cleared by one thread at a
 * time across all six accessors. A remove on any event tears the listener down when CanUnadvise
 * reports true after that removal; the field is then null, and the next add on any event creates
 * and caches a new listener.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Queue
{
	internal class IJobQueueEventsImpl : IJobQueueEvents, IDotnetWrapper
	{
		#region Private Declarations

		// data members
		private object comExternObject;
		/// <summary>
		/// Shared by all three events; null means no COM connection is held and the next add must
		/// create one.
		/// </summary>
		private	JobQueueComToDotnetListener jobQueueNotify = null;
		#endregion // end of Private Declarations

		#region Constructor
		// constructor
		public IJobQueueEventsImpl(object passedObject)
		{
			comExternObject = passedObject;
		}
		#endregion // end of Constructor

		#region IJobQueueEvents Members
		// events
		public event JobQueueStatusEventHandler JobQueueStatusChanged
		{
			add
			{ 
				// Entry logging runs before the try block, so an exception thrown by it escapes
				// unconverted and without an exit log.
				Exception comException = null;
				bool entryExitLogging = ComUtils.EntryExitLogging("IJobQueueEvents");
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IJobQueueEvents.JobQueueStatusChanged");
				
				try
				{
					lock(this)
					{
						if (jobQueueNotify == null)
						{
							// The first subscriber to any of the three events lands here: the
							// listener is built from the COM object and the IPMSJobQueueNotify
							// GUID, then cached with the factory along with this wrapper.
							jobQueueNotify = 	
								new EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners.JobQueueComToDotnetListener(
								comExternObject, ref ComUtils.IPMSJobQueueNotifyGuid);
							
							PureDotnetWrapperFactory.CacheNotifyListener(jobQueueNotify, this);
						}
						// Only the status delegate is changed; handlers for added and removed jobs
						// on the same listener stay as they are.
						jobQueueNotify.JobQueueStatusEventDelegate +=	
							value;
					}
				}
				catch(Exception ex)
				{
					comException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
							"IJobQueueEvents.JobQueueStatusChanged", comException);
				}
				if (comException != null)			// if an exception occurred
					throw comException;				// rethrow it to the caller
			}
			remove
			{
				Exception comException = null;
				bool entryExitLogging = ComUtils.EntryExitLogging("IJobQueueEvents");
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IJobQueueEvents.JobQueueStatusChanged");
				
				try
				{
					lock(this)
					{
						// With no listener, for instance after a teardown, the removal returns
						// here without touching COM; returning inside try still runs finally, so
						// the exit log is written.
						if (jobQueueNotify == null)
							return;
						jobQueueNotify.JobQueueStatusEventDelegate -= value;
							
						// if are no more listeners from COM clients then...
						if (jobQueueNotify.CanUnadvise())	
						{
							// Because the listener is shared, the CanUnadvise check above decides
							// for all three events at once; after this the next add on any of them
							// builds a new listener.
							PureDotnetWrapperFactory.UnadviseNotifyListener(jobQueueNotify);
							jobQueueNotify = null;	// set member to null to indicate
													// re-create when the next Notification is needed
						}
					}
				}
				catch(Exception ex)
				{
					comException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
							"IJobQueueEvents.JobQueueStatusChanged", comException);
				}
				if (comException != null)			// if an exception occurred
					throw comException;				// rethrow it to the caller
			}
		}

		public event JobQueueEventHandler JobQueueJobAdded
		{
			add
			{ 
				Exception comException = null;
				bool entryExitLogging = ComUtils.EntryExitLogging("IJobQueueEvents");
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IJobQueueEvents.JobQueueJobAdded");
				
				try
				{
					lock(this)
					{
						// Same lazy creation as for status changes; a listener made by any earlier
						// add is reused here, so it is cached only once.
						if (jobQueueNotify == null)
						{
							jobQueueNotify = 	
								new EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners.JobQueueComToDotnetListener(
								comExternObject, ref ComUtils.IPMSJobQueueNotifyGuid);
							
							PureDotnetWrapperFactory.CacheNotifyListener(jobQueueNotify, this);
						}
						// Attaches to the added-job delegate of the shared listener, leaving the
						// other two delegates alone.
						jobQueueNotify.JobQueueAddedEventDelegate +=	
							value;
					}
				}
				catch(Exception ex)
				{
					comException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
							"IJobQueueEvents.JobQueueJobAdded", comException);
				}
				if (comException != null)			// if an exception occurred
					throw comException;				// rethrow it to the caller
			}
			remove
			{
				Exception comException = null;
				bool entryExitLogging = ComUtils.EntryExitLogging("IJobQueueEvents");
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IJobQueueEvents.JobQueueJobAdded");
				
				try
				{
					lock(this)
					{
						// A removal with no listener in place returns here; removing a handler
						// that was never added, while a listener exists, falls through to the
						// delegate removal and the CanUnadvise check.
						if (jobQueueNotify == null)
							return;
						jobQueueNotify.JobQueueAddedEventDelegate -= value;
							
						// if are no more listeners from COM clients then...
						if (jobQueueNotify.CanUnadvise())	
						{
							// As with status changes, teardown from this event clears the shared
							// field for all three events.
							PureDotnetWrapperFactory.UnadviseNotifyListener(jobQueueNotify);
							jobQueueNotify = null;	// set member to null to indicate
													// re-create when the next Notification is needed
						}
					}
				}
				catch(Exception ex)
				{
					comException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
							"IJobQueueEvents.JobQueueJobAdded", comException);
				}
				if (comException != null)			// if an exception occurred
					throw comException;				// rethrow it to the caller
			}
		}

		public event JobQueueEventHandler JobQueueJobRemoved
		{
			add
			{ 
				Exception comException = null;
				bool entryExitLogging = ComUtils.EntryExitLogging("IJobQueueEvents");
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IJobQueueEvents.JobQueueJobRemoved");
				
				try
				{
					lock(this)
					{
						if (jobQueueNotify == null)
						{
							// Whichever of the three add accessors gets the lock first with the
							// field still null builds the listener; the others only attach their
							// handler.
							jobQueueNotify = 	
								new EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners.JobQueueComToDotnetListener(
								comExternObject, ref ComUtils.IPMSJobQueueNotifyGuid);
							
							PureDotnetWrapperFactory.CacheNotifyListener(jobQueueNotify, this);
						}
						jobQueueNotify.JobQueueRemovedEventDelegate +=	
							value;
					}
				}
				catch(Exception ex)
				{
					comException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
							"IJobQueueEvents.JobQueueJobRemoved", comException);
				}
				if (comException != null)			// if an exception occurred
					throw comException;				// rethrow it to the caller
			}
			remove
			{
				Exception comException = null;
				bool entryExitLogging = ComUtils.EntryExitLogging("IJobQueueEvents");
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IJobQueueEvents.JobQueueJobRemoved");
				
				try
				{
					lock(this)
					{
						if (jobQueueNotify == null)
							return;
						// Detaches from the removed-job delegate only; the teardown check below
						// still applies to the whole shared listener.
						jobQueueNotify.JobQueueRemovedEventDelegate -= value;
							
						// if are no more listeners from COM clients then...
						if (jobQueueNotify.CanUnadvise())	
						{
							PureDotnetWrapperFactory.UnadviseNotifyListener(jobQueueNotify);
							jobQueueNotify = null;	// set member to null to indicate
													// re-create when the next Notification is needed
						}
					}
				}
				catch(Exception ex)
				{
					comException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
							"IJobQueueEvents.JobQueueJobRemoved", comException);
				}
				if (comException != null)			// if an exception occurred
					throw comException;				// rethrow it to the caller
			}
		}
		#endregion
	}
}
