/*
 * Exposes job change notifications of a COM object as the .NET JobChanged event. A single
 * JobComToDotnetListener is created on the first subscription, bound to the COM object and the job
 * notify interface identifier, and cached with PureDotnetWrapperFactory against this wrapper.
 * Every handler is attached to that listener. Add and remove lock this instance, and remove hands
 * the listener back to the factory when it reports it can be unadvised, after which the next
 * subscription creates a new one.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Queue
{
	// service implementation of .Net interface IJobEvents
	internal class IJobEventsImpl : IJobEvents, IDotnetWrapper
	{
		private object comExternObject;
		/// <summary>
		/// Null while no listener is connected; read and replaced by add and remove only under the
		/// lock on this instance.
		/// </summary>
		private JobComToDotnetListener jobNotify = null;

		public IJobEventsImpl(object passedObject)
		{
			comExternObject = passedObject;
		}


		#region IPMSJobEvents implementation

		public event JobEventHandler JobChanged
		{
			add
			{
				Exception exceptionDuringFunction = null;

				bool entryExitLogging = ComUtils.EntryExitLogging("IJobEvents");
				// parameter logging
				if (entryExitLogging)
				{
					// Entry is logged outside the try block, so only the listener work below is
					// covered by the exception handling.
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobEvents.JobChanged");
				}

				try
				{
					// Lock the event as described in ECMA-335 Standard (C# Version 4), section 8.12.
					lock (this)
					{
						// base components for notify mechanism
						// create notify listener object and init it
						if (jobNotify == null)
						{
							// The job notify interface identifier is passed by reference to the
							// listener constructor.
							jobNotify = new JobComToDotnetListener(comExternObject, ref ComUtils.IPMSJobNotifyGuid);
							PureDotnetWrapperFactory.CacheNotifyListener(jobNotify, this);
						}

						// hook .Net event to listener
						jobNotify.JobEventDelegate += value;
					}
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobEvents.JobChanged", exceptionDuringFunction);
					}
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}
			}
			remove
			{
				Exception exceptionDuringFunction = null;

				bool entryExitLogging = ComUtils.EntryExitLogging("IJobEvents");
				// parameter logging
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobEvents.JobChanged");
				}

				try
				{
					lock (this)
					{
						// Removing a handler when no listener exists does nothing; the return
						// still passes through finally, which logs a clean exit.
						if (jobNotify == null)
							return;
						// un-hook .Net event from listener
						jobNotify.JobEventDelegate -= value;
						// remove notify listener
						if (jobNotify.CanUnadvise())
						{
							// After unadvising, the field is cleared so the next add connects a
							// fresh listener rather than the disconnected one.
							PureDotnetWrapperFactory.UnadviseNotifyListener(jobNotify);
							jobNotify = null;
						}
					}
				}
				catch (Exception ex)
				{
					exceptionDuringFunction = ComUtils.ParseException(ex);
				}
				finally
				{
					if (entryExitLogging)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobEvents.JobChanged", exceptionDuringFunction);
					}
				}
				if (exceptionDuringFunction != null)
				{
					throw exceptionDuringFunction;
				}
			}
		}
		#endregion
	}
}
