/*
 * Adapts a COM job-queue schedule object to IJobQueueSchedule, exposing one read-only member that
 * fetches the eligible job as a managed IJob. It follows the same log, call, wrap and release flow
 * as the job-queue wrapper, but a failure is only handed to the exit log, and the getter then
 * returns null instead of throwing.
 */
using System;
using System.Collections.Generic;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Queue
{
	class IJobQueueScheduleImpl : IJobQueueSchedule
	{
		#region constructor
		public IJobQueueScheduleImpl(object passedObject)
		{
			comExternObject = passedObject;
		}
		#endregion

		#region private method

		private IPMSJobQueueSchedule IPMSJobQueueScheduleRef
		{
			get
			{ 
				return comExternObject as IPMSJobQueueSchedule; 
			}
		}

		#endregion

		#region IJobQueueSchedule Member

		IJob IJobQueueSchedule.EligibleJob
		{
			get
			{
				Exception excRef = null;
				IJob retVal = null;
				IntPtr eligibleJobRef = IntPtr.Zero;
				bool log = ComUtils.EntryExitLogging("IJobQueueSchedule");
				try
				{
					if (log) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJobQueueSchedule.EligibleJob"); }
					IPMSJobQueueScheduleRef.getEligibleJob(
					   ref ComUtils.IPMSJobGuid,
					   out eligibleJobRef);
					retVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(eligibleJobRef, "CPMSJob") as IJob;
				}
				catch (Exception e)
				{
					// Stored without ParseException and never rethrown, so callers get null on
					// failure; the exception is seen only by the exit log, and only when logging
					// is on.
					excRef = e;
				}
				finally
				{
					if (log)
					{
						ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJobQueueSchedule.EligibleJob", excRef);
					}
					ComUtils.Release(eligibleJobRef);
				}

				return retVal;
			}
		}
		#endregion

		#region private variable

		private object comExternObject;

		#endregion
	}
}
