/*
 * Adapts a COM job-scheduler object to the .NET IJobScheduler interface by forwarding each member
 * to the matching call on the wrapped object. Every member follows one pattern. It reads whether
 * entry/exit logging is on and logs entry. It makes the COM call and converts any exception with
 * ComUtils.ParseException. It logs exit in a finally block with that exception, or null on
 * success. Only then does it rethrow the converted exception. Jobs, performers, queues and
 * collections cross as raw interface pointers tagged with interface GUIDs; returned pointers are
 * wrapped through PureDotnetWrapperFactory, and every pointer goes to ComUtils.Release in the
 * finally block.
 */
using System;
using System.Collections;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler;
using Zentevik.EvvaVex.Public.Interfaces.Job.Service;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Viewing;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Scheduler
{
	/// <summary>
	/// The interface members are implemented explicitly, so they are reachable only through an
	/// IJobScheduler reference; apart from the constructor, only the job-count indexer is public.
	/// </summary>
	internal class IJobSchedulerImpl : IJobScheduler
	{
		/// <summary>
		/// The COM object supplied at construction; it is never replaced afterwards, and every
		/// member reaches it through IPMSJobSchedulerRef.
		/// </summary>
		object comExternObject;

		public IJobSchedulerImpl(Object passedObject)
		{
			comExternObject = passedObject;
		}

		/// <summary>
		/// Casts with as, so if the held object does not implement IPMSJobScheduler this yields
		/// null. The next call on it then throws NullReferenceException, which each member catches
		/// and passes through ParseException like any COM failure.
		/// </summary>
		Ipms.Job.Scheduler.IPMSJobScheduler IPMSJobSchedulerRef
		{
			get
			{
				return (comExternObject as Ipms.Job.Scheduler.IPMSJobScheduler);
			}
		}


		#region IJobScheduler Members


		void IJobScheduler.EnabledMode()
		{
			Exception pmsException = null;
			// Read once per call, so the entry and exit logs of one call use the same setting and
			// stay paired.
			bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
			try
			{
				if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.EnabledMode");

				IPMSJobSchedulerRef.enabledMode();
			}
			catch (Exception ex)
			{
				// The converted exception, not the original, is what the caller finally receives;
				// it is held here so the exit log can record it before it is thrown.
				pmsException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.EnabledMode", pmsException);
			}

			// Throwing only after the finally block means the exit log line is written before the
			// error leaves the method.
			if (pmsException != null)
				throw pmsException;
		}

		void IJobScheduler.DisabledMode()
		{
			Exception pmsException = null;
			bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
			try
			{
				if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.DisabledMode");

				IPMSJobSchedulerRef.disabledMode();
			}
			catch (Exception ex)
			{
				pmsException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.DisabledMode", pmsException);
			}

			if (pmsException != null)
				throw pmsException;
		}

		IJob IJobScheduler.GetJob(IPerformer performer)
		{
			IJob job = null;
			// Both pointers start as IntPtr.Zero so the finally block has a defined value to pass
			// to Release even when a step fails before they are assigned.
			IntPtr pPerformer = IntPtr.Zero;
			IntPtr pJob = IntPtr.Zero;

			Exception pmsException = null;
			bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
			try
			{
				if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.GetJob");

				// Turns the .NET performer into a raw pointer for the interface named by
				// IPMSPerformerGuid, which the COM call takes instead of a managed reference.
				ComUtils.returnPureAsRequestedCOMInterface(performer, ComUtils.IPMSPerformerGuid, ref pPerformer);

				// The GUIDs are passed by ref as the COM signature requires; IPMSPerformerGuid
				// travels with the performer pointer and IPMSJobGuid with the out job pointer.
				IPMSJobSchedulerRef.getJob(ref ComUtils.IPMSPerformerGuid, pPerformer, ref ComUtils.IPMSJobGuid, out pJob);

				// The factory builds a wrapper from the raw pointer using the class name CPMSJob;
				// the as cast gives null rather than throwing if that wrapper is not an IJob.
				job = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pJob, "CPMSJob") as IJob;
			}
			catch (Exception ex)
			{
				pmsException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.GetJob", pmsException);

				// Both pointers are released on success and failure alike, and only after the
				// wrapper has been built from pJob.
				ComUtils.Release(pJob);
				ComUtils.Release(pPerformer);
			}
			
			if (pmsException != null)
				throw pmsException;

			return job;
		}

		IPerformer IJobScheduler.GetPerformer(IJob job)
		{
			IPerformer performer = null;
			IntPtr pJob = IntPtr.Zero;
			IntPtr pPerformer = IntPtr.Zero;

			Exception pmsException = null;
			bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
			try
			{
				if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.GetPerformer");

				// Mirror of GetJob: the job goes in as a raw pointer for the IPMSJob interface and
				// a performer pointer comes back.
				ComUtils.returnPureAsRequestedCOMInterface(job, ComUtils.IPMSJobGuid, ref pJob);

				IPMSJobSchedulerRef.getPerformer(ref ComUtils.IPMSJobGuid, pJob, ref ComUtils.IPMSPerformerGuid, out pPerformer);

				performer = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pPerformer, "CPMSPerformer") as IPerformer;
			}
			catch (Exception ex)
			{
				pmsException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.GetPerformer", pmsException);

				ComUtils.Release(pJob);
				ComUtils.Release(pPerformer);
			}
			
			if (pmsException != null)
				throw pmsException;

			return performer;		
		}

		void IJobScheduler.AddQueue(IJobQueue jobQueue)
		{
			IntPtr pJobQueue = IntPtr.Zero;

			Exception pmsException = null;
			bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
			try
			{
				if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.AddQueue");

				ComUtils.returnPureAsRequestedCOMInterface(jobQueue, ComUtils.IPMSJobQueueGuid, ref pJobQueue);

				// Nothing is returned, so only the queue pointer needs releasing afterwards.
				IPMSJobSchedulerRef.addQueue(ref ComUtils.IPMSJobQueueGuid, pJobQueue);
			}
			catch (Exception ex)
			{
				pmsException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.AddQueue", pmsException);

                ComUtils.Release(pJobQueue);
			}
			
			if (pmsException != null)
				throw pmsException;
		}

		void IJobScheduler.Init(int maxConcurrency, int maxRetryCount)
		{
			Exception pmsException = null;

			bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
			try
			{
				if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.Init");

				// Both limits go to the COM object unchanged; no range check happens here.
				IPMSJobSchedulerRef.init(maxConcurrency, maxRetryCount);
			}
			catch (Exception ex)
			{
				pmsException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.Init", pmsException);
			}

			if (pmsException != null)
				throw pmsException;		
		}

		IList IJobScheduler.Queues
		{
			get
			{
				Exception pmsException = null;
				IList queues = null;

				IntPtr pOrderedCollection = IntPtr.Zero;

				bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
				try
				{
					if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.Queues");

					// Queues and Performers both come back as one ordered-collection pointer,
					// wrapped under the class name CPMSOrderedCollection and exposed as IList. The
					// COM call and wrapping repeat on every read.
					IPMSJobSchedulerRef.getQueues(ref ComUtils.IPMSOrderedCollectionGuid, out pOrderedCollection);

					queues = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pOrderedCollection, "CPMSOrderedCollection") as IList;
				}
				catch (Exception ex)
				{
					pmsException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.Queues", pmsException);

					ComUtils.Release(pOrderedCollection);
				}

				if (pmsException != null)
					throw pmsException;

				return queues;
			}
		}

		IList IJobScheduler.Performers
		{
			get
			{
				Exception pmsException = null;
				IList performers = null;
				IntPtr pOrderedCollection = IntPtr.Zero;

				bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
				try
				{
					if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.Performers");

					IPMSJobSchedulerRef.getPerformers(ref ComUtils.IPMSOrderedCollectionGuid, out pOrderedCollection);

					performers = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pOrderedCollection, "CPMSOrderedCollection") as IList;
				}
				catch (Exception ex)
				{
					pmsException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.Performers", pmsException);

					ComUtils.Release(pOrderedCollection);
				}

				if (pmsException != null)
					throw pmsException;

				return performers;
			}
		}

		bool IJobScheduler.IsDisabled
		{
			get
			{
				Exception pmsException = null;
				int plDisabled = 0;

				bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
				try
				{
					if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.IsDisabled");

					IPMSJobSchedulerRef.isDisabled(out plDisabled);
				}
				catch (Exception ex)
				{
					pmsException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.IsDisabled", pmsException);
				}

				if (pmsException != null)
					throw pmsException;

				// Any nonzero value counts as disabled: 0 gives false, while 1 or -1 gives true.
				return !(plDisabled == 0);
			}
		}


		DisablingMode IJobScheduler.DisablingMode
		{
			get
			{
				Exception pmsException = null;
				int disablingMode = 0;

				bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
				try
				{
					if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.DisablingMode");

					IPMSJobSchedulerRef.getDisablingMode(out disablingMode);
				}
				catch (Exception ex)
				{
					pmsException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.DisablingMode", pmsException);
				}

				if (pmsException != null)
					throw pmsException;

				// The integer is cast without checking, so a value with no named DisablingMode
				// member still comes through as that number.
				return (DisablingMode) disablingMode;
			}
			set
			{
				Exception pmsException = null;

				bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
				try
				{
					if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.DisablingMode");

					// The enum is sent as its underlying integer, the reverse of the cast in the
					// getter.
					IPMSJobSchedulerRef.setDisablingMode((int)value);
				}
				catch (Exception ex)
				{
					pmsException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.DisablingMode", pmsException);
				}

				if (pmsException != null)
					throw pmsException;		
			}
		}

		int IJobScheduler.MaxConcurrency
		{
			get
			{
				Exception pmsException = null;
				int maxConcurrency = 0;

				bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
				try
				{
					if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.MaxConcurrency");

					IPMSJobSchedulerRef.getMaxConcurrency(out maxConcurrency);
				}
				catch (Exception ex)
				{
					pmsException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.MaxConcurrency", pmsException);
				}

				if (pmsException != null)
					throw pmsException;

				return maxConcurrency;
			}
		}

		/// <summary>
		/// Reads the number of jobs with the given status from the COM object; its log entries use
		/// the name IJobScheduler.NrJobs.
		/// </summary>
		public int this [int jobStatus]
		{
			get
			{
				Exception pmsException = null;
				int nrJobs = 0;

				bool bEntryExitLogging = ComUtils.EntryExitLogging("IJobScheduler");
				try
				{
					if (bEntryExitLogging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.NrJobs");

					IPMSJobSchedulerRef.getNrJobs(jobStatus, out nrJobs);
				}
				catch (Exception ex)
				{
					pmsException = ComUtils.ParseException(ex);
				}
				finally
				{
					if (bEntryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobScheduler.NrJobs", pmsException);
				}

				if (pmsException != null)
					throw pmsException;

				return nrJobs;
			}
		}

		/// <summary>
		/// Forwards to the indexer, so the interface method and the indexer share one
		/// implementation and one log name.
		/// </summary>
		int IJobScheduler.get_NrJobs(int jobStatus)
		{
			return this[jobStatus];
		}


		#endregion
	}
}
