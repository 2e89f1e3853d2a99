/*
 * Adapts a COM job-queue object to the managed IJobQueue interface. The object given to the
 * constructor is stored as-is and cast again on every call. Each member follows one flow: an
 * optional entry log, then conversion of managed arguments into raw interface pointers or ints,
 * then the COM call, then wrapping of any returned pointer through PureDotnetWrapperFactory. A
 * finally block then writes the exit log and releases the raw pointers. Exceptions are captured,
 * converted by ComUtils.ParseException and rethrown only after that finally block, so the exit log
 * and the releases always run first.
 */
using System;
using System.Collections.Generic;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Queue
{
	/// <summary>
	/// Holds no state besides the wrapped object, and nothing is cached, so every member read or
	/// call makes a fresh COM call.
	/// </summary>
	class IJobQueueImpl : IJobQueue
	{
		#region constructor
		/// <summary>
		/// The object is stored without a type check; a value that is not an IPMSJobQueue fails
		/// only later, when a member's call throws inside its try.
		/// </summary>
		public IJobQueueImpl(object passedObject)
		{
			comExternObject = passedObject;
		}
		#endregion

		#region private method

		/// <summary>
		/// Uses 'as', so a wrong type yields null rather than an InvalidCastException; the
		/// NullReferenceException that follows is routed through ParseException like any COM error.
		/// </summary>
		private IPMSJobQueue IPMSJobQueueRef
		{
			get
			{ 
				return comExternObject as IPMSJobQueue; 
			}
		}

		#endregion

		#region IJobQueue Member

		void IJobQueue.DeleteJob(IJob job)
		{
			IntPtr jobRef = IntPtr.Zero;
			Exception excRef = null;
			// Read once into a local, so the entry and exit logs of one call stay paired even if
			// the logging setting changes during the call.
			bool log = ComUtils.EntryExitLogging("IJobQueue");
			try
			{
				if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.DeleteJob"); }
				// Turns the managed job into a raw pointer to its IPMSJob interface; deleteJob
				// receives that same GUID together with the pointer.
				ComUtils.returnPureAsRequestedCOMInterface(job,
					ComUtils.IPMSJobGuid, ref jobRef);
				IPMSJobQueueRef.deleteJob(
					 ref ComUtils.IPMSJobGuid,
					 jobRef);
			}
			catch (Exception e)
			{
				// Capturing instead of throwing lets the finally block log the failure and release
				// the pointer before the exception leaves the method.
				excRef = ComUtils.ParseException(e);
			}
			finally
			{
				if (log)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.DeleteJob", excRef);
				}
				// Runs on success and on failure; jobRef is still IntPtr.Zero if the conversion
				// threw before assigning it.
				ComUtils.Release(jobRef);
			}
			// Rethrown only here, after logging and release have finished.
			if (excRef != null) throw excRef;
		}

		IJob IJobQueue.SubmitContextJob(string jobName, string jobType, IDataObject dataObject, int priority, string submitterName, string earliestTime, string latestTime, int retainTime)
		{
			IJob retRef = null;
			Exception excRef = null;
			IntPtr jobRef = IntPtr.Zero;
			IntPtr dataObjectRef = IntPtr.Zero;
			bool log = ComUtils.EntryExitLogging("IJobQueue");
			try
			{
				if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.SubmitContextJob"); }
				// The data object reaches COM as a raw IPMSDataObject pointer, not as the managed
				// wrapper.
				ComUtils.returnPureAsRequestedCOMInterface(dataObject,
					ComUtils.IPMSDataObjectGuid, ref dataObjectRef);
				// Same as SubmitJob except for the COM method called; the new job comes back as a
				// raw pointer typed by IPMSJobGuid.
				IPMSJobQueueRef.submitContextJob(
					 jobName,
					 jobType,
					 ref ComUtils.IPMSDataObjectGuid,
					 dataObjectRef,
					 priority,
					 submitterName,
					 earliestTime,
					 latestTime,
					 retainTime,
					 ref ComUtils.IPMSJobGuid,
					 out jobRef);
				// The managed IJob is built from the raw pointer before finally releases that
				// pointer; 'as' gives null if the factory returns something that is not an IJob.
				retRef = (PureDotnetWrapperFactory.GetPureDotnetWrapperFor(jobRef, "CPMSJob") as IJob);
			}
			catch (Exception e)
			{
				excRef = ComUtils.ParseException(e);
			}
			finally
			{
				if (log)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.SubmitContextJob", excRef);
				}
				// Both pointers are released on every path, including a failed submit where jobRef
				// was never assigned and stays zero.
				ComUtils.Release(dataObjectRef);
				ComUtils.Release(jobRef);
			}
			if (excRef != null) throw excRef;
			return retRef;
		}

		/// <summary>
		/// Identical flow to SubmitContextJob, calling submitJob on the COM object instead.
		/// </summary>
		IJob IJobQueue.SubmitJob(string jobName, string jobType, IDataObject dataObject, int priority, string submitterName, string earliestTime, string latestTime, int retainTime)
		{
			IJob retRef = null;
			Exception excRef = null;
			IntPtr jobRef = IntPtr.Zero;
			IntPtr dataObjectRef = IntPtr.Zero;
			bool log = ComUtils.EntryExitLogging("IJobQueue");
			try
			{
				if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.SubmitJob"); }
				ComUtils.returnPureAsRequestedCOMInterface(dataObject,
					ComUtils.IPMSDataObjectGuid, ref dataObjectRef);
				IPMSJobQueueRef.submitJob(
					 jobName,
					 jobType,
					 ref ComUtils.IPMSDataObjectGuid,
					 dataObjectRef,
					 priority,
					 submitterName,
					 earliestTime,
					 latestTime,
					 retainTime,
					 ref ComUtils.IPMSJobGuid,
					 out jobRef);
				retRef = (PureDotnetWrapperFactory.GetPureDotnetWrapperFor(jobRef, "CPMSJob") as IJob);
			}
			catch (Exception e)
			{
				excRef = ComUtils.ParseException(e);
			}
			finally
			{
				if (log)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.SubmitJob", excRef);
				}
				ComUtils.Release(dataObjectRef);
				ComUtils.Release(jobRef);
			}

			if (excRef != null) throw excRef;
			return retRef;
		}

		/// <summary>
		/// Plain pass-through with no arguments or result; only logging and exception conversion
		/// are added around the call.
		/// </summary>
		void IJobQueue.EnabledMode()
		{
			Exception excRef = null;
			bool log = ComUtils.EntryExitLogging("IJobQueue");
			try
			{
				if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.EnabledMode"); }
				IPMSJobQueueRef.enabledMode();
			}
			catch (Exception e)
			{
				excRef = ComUtils.ParseException(e);
			}
			finally
			{
				if (log)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.EnabledMode", excRef);
				}
			}
			if (excRef != null) throw excRef;
		}

		/// <summary>
		/// Mirror of EnabledMode, calling disabledMode.
		/// </summary>
		void IJobQueue.DisabledMode()
		{
			Exception excRef = null;
			bool log = ComUtils.EntryExitLogging("IJobQueue");
			try
			{
				if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.DisabledMode"); }
				IPMSJobQueueRef.disabledMode();
			}
			catch (Exception e)
			{
				excRef = ComUtils.ParseException(e);
			}
			finally
			{
				if (log)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.DisabledMode", excRef);
				}
			}
			if (excRef != null) throw excRef;
		}

		System.Collections.IList IJobQueue.GetJobs(string[] jobType, JobStatus[] jobStatus)
		{
			System.Collections.IList retRef = null;

			// Taken before the try, so a null jobStatus throws here without an exit log or
			// ParseException; the buffer comes from a shared cache and goes back to it in finally.
			int[] jobStatusInts = Base.Utilities.Collections.Int32ArrayCacheLargeEnough.Cache.Alloc(jobStatus.Length);
			IntPtr sbAllJobs = IntPtr.Zero;
			Exception excRef = null;
			bool log = ComUtils.EntryExitLogging("IJobQueue");
			try
			{
				if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.GetJobs"); }

				// we do a copy because the C++ doesn't like the array JobStatus[]
				Array.Copy(jobStatus, jobStatusInts, jobStatus.Length);
				// The counts are the input lengths, not the cached array's length: two statuses
				// pass 2 even if the cache hands out a longer array. A null jobType throws here,
				// inside the try.
				IPMSJobQueueRef.getJobs(
				 jobType.Length,
				 jobType,
				 jobStatus.Length,
				 jobStatusInts,
				 ref ComUtils.IPMSOrderedCollectionGuid,
				 out sbAllJobs);
				// The result arrives as an ordered-collection pointer and is exposed as a
				// non-generic IList wrapper.
				retRef = (PureDotnetWrapperFactory.GetPureDotnetWrapperFor(sbAllJobs, "CPMSOrderedCollection") as System.Collections.IList);
			}
			catch (Exception e)
			{
				excRef = ComUtils.ParseException(e);
			}
			finally
			{
				if (log)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.GetJobs", excRef);
				}
				ComUtils.Release(sbAllJobs);

				// Kept in finally so the buffer returns to the cache on failure too.
				Base.Utilities.Collections.Int32ArrayCacheLargeEnough.Cache.Free(ref jobStatusInts);
			}
			if (excRef != null) throw excRef;

			return retRef;
		}

		void IJobQueue.Init(string jobQueueName, int maxNrCompletedJobs, int maxNrCancelledJobs, int maxNrFailedJobs, string persistencyDir, bool redoCompletedJobs)
		{
			Exception excRef = null;
			bool log = ComUtils.EntryExitLogging("IJobQueue");
			try
			{
				if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.Init"); }
				// The COM side takes the flag as an int: true becomes 1 and false becomes 0.
				int redo = redoCompletedJobs ? 1 : 0;
				IPMSJobQueueRef.init(
				 jobQueueName,
				 maxNrCompletedJobs,
				 maxNrCancelledJobs,
				 maxNrFailedJobs,
				 persistencyDir,
				 redo);
			}
			catch (Exception e)
			{
				excRef = ComUtils.ParseException(e);
			}
			finally
			{
				if (log)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.Init", excRef);
				}
			}
			if (excRef != null) throw excRef;
		}

		/// <summary>
		/// Makes one COM call per read; two reads of ID make two calls.
		/// </summary>
		string IJobQueue.ID
		{
			get
			{
				Exception excRef = null;
				string retVal = "";
				bool log = ComUtils.EntryExitLogging("IJobQueue");
				try
				{
					if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.ID"); }
					IPMSJobQueueRef.getID(out retVal);
				}
				catch (Exception e)
				{
					excRef = ComUtils.ParseException(e);
				}
				finally
				{
					if (log)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.ID", excRef);
					}
				}
				if (excRef != null) throw excRef;

				return retVal;
			}
		}

		string IJobQueue.JobQueueName
		{
			get
			{
				Exception excRef = null;
				string retVal = "";
				bool log = ComUtils.EntryExitLogging("IJobQueue");
				try
				{
					if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.JobQueueName"); }
					IPMSJobQueueRef.getJobQueueName(out retVal);
				}
				catch (Exception e)
				{
					excRef = ComUtils.ParseException(e);
				}
				finally
				{
					if (log)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.JobQueueName", excRef);
					}
				}
				if (excRef != null) throw excRef;

				return retVal;
			}
		}

		bool IJobQueue.IsDisabled
		{
			get
			{
				Exception excRef = null;
				int retVal = 0;
				bool log = ComUtils.EntryExitLogging("IJobQueue");
				try
				{
					if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.IsDisabled"); }
					IPMSJobQueueRef.isDisabled(out retVal);
				}
				catch (Exception e)
				{
					excRef = ComUtils.ParseException(e);
				}
				finally
				{
					if (log)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.IsDisabled", excRef);
					}
				}
				if (excRef != null) throw excRef;

				// Any nonzero value maps to true, for example 1 or -1; only 0 gives false.
				return (retVal != 0 ? true : false);
			}
		}

		 DisablingMode IJobQueue.DisablingMode
		{
			get
			{
				Exception excRef = null;
				int retVal = 0;
				DisablingMode dm = default(DisablingMode);
				bool log = ComUtils.EntryExitLogging("IJobQueue");
				try
				{
					if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.DisablingMode"); }
					IPMSJobQueueRef.getDisablingMode(out retVal);
					// The cast does no range check, so an int that matches no DisablingMode member
					// is returned as an unnamed enum value.
					dm = (DisablingMode)retVal;
				}
				catch (Exception e)
				{
					excRef = ComUtils.ParseException(e);
				}
				finally
				{
					if (log)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.DisablingMode", excRef);
					}
				}
				if (excRef != null) throw excRef;

				return dm;
			}
			set
			{
				Exception excRef = null;
				bool log = ComUtils.EntryExitLogging("IJobQueue");
				try
				{
					// Logs under the same name as the getter, so the log lines alone do not tell a
					// read from a write.
					if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.DisablingMode"); }
					// Sent as the enum's underlying int, the reverse of the getter's cast.
					IPMSJobQueueRef.setDisablingMode((int)value);
				}
				catch (Exception e)
				{
					excRef = ComUtils.ParseException(e);
				}
				finally
				{
					if (log)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.DisablingMode", excRef);
					}
				}
				if (excRef != null) throw excRef;
			}
		}

		System.Collections.IList IJobQueue.AllJobs
		{
			get
			{
				Exception excRef = null;
				System.Collections.IList retVal = null;
				IntPtr sbAllJobs = IntPtr.Zero;
				bool log = ComUtils.EntryExitLogging("IJobQueue");
				try
				{
					if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.AllJobs"); }
					// No type or status filter is passed, unlike GetJobs; the pointer arrives
					// typed by the ordered-collection GUID.
					IPMSJobQueueRef.getAllJobs(
					   ref ComUtils.IPMSOrderedCollectionGuid,
					   out sbAllJobs);
					retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(sbAllJobs, "CPMSOrderedCollection") as System.Collections.IList;
				}
				catch (Exception e)
				{
					excRef = ComUtils.ParseException(e);
				}
				finally
				{
					if (log)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.AllJobs", excRef);
					}
					// Released whether or not wrapping succeeded; the wrapper was built before
					// this point.
					ComUtils.Release(sbAllJobs);
				}
				if (excRef != null) throw excRef;

				return retVal;
			}
		}

		/// <summary>
		/// Each of the three limit getters makes one COM call per read and returns the int
		/// unchanged.
		/// </summary>
		int IJobQueue.MaxNrCompletedJobs
		{
			get
			{
				Exception excRef = null;
				int retVal = 0;
				bool log = ComUtils.EntryExitLogging("IJobQueue");
				try
				{
					if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.MaxNrCompletedJobs"); }
					IPMSJobQueueRef.getMaxNrCompletedJobs(
					   out retVal);
				}
				catch (Exception e)
				{
					excRef = ComUtils.ParseException(e);
				}
				finally
				{
					if (log)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.MaxNrCompletedJobs", excRef);
					}
				}
				if (excRef != null) throw excRef;

				return retVal;
			}
		}

		int IJobQueue.MaxNrFailedJobs
		{
			get
			{
				Exception excRef = null;
				int retVal = 0;
				bool log = ComUtils.EntryExitLogging("IJobQueue");
				try
				{
					if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.MaxNrFailedJobs"); }
					IPMSJobQueueRef.getMaxNrFailedJobs(
					   out retVal);
				}
				catch (Exception e)
				{
					excRef = ComUtils.ParseException(e);
				}
				finally
				{
					if (log)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.MaxNrFailedJobs", excRef);
					}
				}
				if (excRef != null) throw excRef;

				return retVal;
			}
		}

		int IJobQueue.MaxNrCancelledJobs
		{
			get
			{
				Exception excRef = null;
				int retVal = 0;
				bool log = ComUtils.EntryExitLogging("IJobQueue");
				try
				{
					if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueue.MaxNrCancelledJobs"); }
					IPMSJobQueueRef.getMaxNrCancelledJobs(
					   out retVal);
				}
				catch (Exception e)
				{
					excRef = ComUtils.ParseException(e);
				}
				finally
				{
					if (log)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueue.MaxNrCancelledJobs", excRef);
					}
				}
				if (excRef != null) throw excRef;

				return retVal;
			}
		}
		#endregion

		#region private variable

		/// <summary>
		/// The only state of the class; it is set once in the constructor and never replaced.
		/// </summary>
		private object comExternObject;

		#endregion
	}
}
