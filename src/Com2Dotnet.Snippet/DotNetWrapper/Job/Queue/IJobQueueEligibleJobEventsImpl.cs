/*
 * Bridges a COM notification source to the .NET JobQueueEligibleJob event. Subscribers are
 * attached to a single JobQueueEligibleJobComToDotnetListener, created on the first add and
 * released when it reports it can unadvise. Creation, attach, detach and teardown all run under
 * lock(this), so concurrent add and remove calls see the listener either fully set up or null.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Queue
{
	internal class IJobQueueEligibleJobEventsImpl : IJobQueueEligibleJobEvents, IDotnetWrapper
	{
		#region Private Declarations

		// data members
		private object comExternObject;
		/// <summary>
		/// Null means no COM connection is held; it is set by the first add and cleared after a
		/// removal for which CanUnadvise reports true.
		/// </summary>
		private	JobQueueEligibleJobComToDotnetListener jobQueueEligibleJobNotify = null;
		#endregion // end of Private Declarations

		#region Constructor
		// constructor
		public IJobQueueEligibleJobEventsImpl(object passedObject)
		{
			comExternObject = passedObject;
		}
		#endregion // end of Constructor

		#region IJobQueueEligibleJobEvents Members
		// events
		public event JobQueueEligibleJobEventHandler JobQueueEligibleJob
		{
			add
			{ 
				Exception comException = null;
				bool entryExitLogging = ComUtils.EntryExitLogging("IJobQueueEligibleJobEvents");
				// Entry logging runs before the try block, so an exception thrown by it escapes
				// unconverted and without an exit log.
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IJobQueueEligibleJobEvents.JobQueueEligibleJob");
				
				try
				{
					lock(this)
					{
						if (jobQueueEligibleJobNotify == null)
						{
							// The listener is built from the wrapped COM object and the
							// IPMSJobQueueEligibleJobNotify GUID, then cached with the factory
							// together with this wrapper before any delegate is attached.
							jobQueueEligibleJobNotify = 	
								new EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners.JobQueueEligibleJobComToDotnetListener(
								comExternObject, ref ComUtils.IPMSJobQueueEligibleJobNotifyGuid);
							
							PureDotnetWrapperFactory.CacheNotifyListener(jobQueueEligibleJobNotify, this);
						}
						jobQueueEligibleJobNotify.JobQueueEligibleJobEventDelegate +=	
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
							"IJobQueueEligibleJobEvents.JobQueueEligibleJob", comException);
				}
				if (comException != null)			// if an exception occurred
					throw comException;				// rethrow it to the caller
			}
			remove
			{
				Exception comException = null;
				bool entryExitLogging = ComUtils.EntryExitLogging("IJobQueueEligibleJobEvents");
				if (entryExitLogging)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, 
						"IJobQueueEligibleJobEvents.JobQueueEligibleJob");
				
				try
				{
					lock(this)
					{
						// With no listener there is nothing to detach; returning inside try still
						// runs finally, so the exit log is still written.
						if (jobQueueEligibleJobNotify == null)
							return;
						jobQueueEligibleJobNotify.JobQueueEligibleJobEventDelegate -= value;
							
						// if are no more listeners from COM clients then...
						if (jobQueueEligibleJobNotify.CanUnadvise())	
						{
							// This is the only teardown path: the factory unadvises the listener,
							// and nulling the field makes the next add build and cache a fresh
							// one.
							PureDotnetWrapperFactory.UnadviseNotifyListener(jobQueueEligibleJobNotify);
							jobQueueEligibleJobNotify = null;	// set member to null to indicate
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
							"IJobQueueEligibleJobEvents.JobQueueEligibleJob", comException);
				}
				if (comException != null)			// if an exception occurred
					throw comException;				// rethrow it to the caller
			}
		}
		#endregion
	}
}
