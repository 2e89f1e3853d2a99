/*
 * Lets a COM-side caller ask a wrapped .NET object for its eligible job through the
 * IPMSJobQueueSchedule interface. The constructor stores an untyped object. On each call it is
 * cast to IJobQueueSchedule, its EligibleJob is read, and ComUtils returns that result as
 * whichever interface the caller names by GUID. Any exception is converted by
 * ComUtils.ParseException and is rethrown only after exit logging has run.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Queue
{
    using System;
    using System.Runtime.InteropServices;


    using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
    using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;


    internal class IPMSJobQueueScheduleImpl :
        Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobQueueSchedule
    {
        #region fields and properties

        /// <summary>
        /// Kept untyped so one wrapper can hold any object. Support for IJobQueueSchedule is
        /// checked on every call, not when the wrapper is built.
        /// </summary>
        private object pureInnerObject;

        /// <summary>
        /// Re-evaluates the as-cast on each access. It yields null when the wrapped object does not
        /// implement IJobQueueSchedule, and the caller uses that null to raise FailException.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobQueueSchedule IJobQueueScheduleRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobQueueSchedule;
            }
        }

        #endregion fields and properties

        #region Constructor

        public IPMSJobQueueScheduleImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        #endregion Constructor

        #region Com Exported Functions

        /// <summary>
        /// The result leaves through ppIJobOut, which is set to IntPtr.Zero first so the out
        /// parameter has a defined value even when an exception ends the call. A null EligibleJob
        /// counts as an error and raises JobException instead of returning an empty pointer.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobQueueSchedule.getEligibleJob(ref System.Guid riid, out System.IntPtr ppIJobOut)
        {
            ppIJobOut =  System.IntPtr.Zero;
            System.Exception handledException = null;

            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobQueueSchedule");

            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobQueueSchedule.getEligibleJob");

                object dotnetOutputObject=null;

                if ( IJobQueueScheduleRef != null) 
                {
                    dotnetOutputObject = IJobQueueScheduleRef.EligibleJob;

                    if (dotnetOutputObject == null)
                    {
                        throw new Zentevik.EvvaVex.Public.Exceptions.JobException();
                    }
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces "  + "IJobQueueScheduleRef ");
                }

                // ppIJobOut is passed by ref so the helper can write the interface pointer
                // matching riid for the job object.
                EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.returnPureAsRequestedCOMInterface(dotnetOutputObject, riid, ref ppIJobOut);
            }
            catch (System.Exception evvaVexException)
            {
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobQueueSchedule.getEligibleJob",handledException);
            }

            // Rethrowing here, after finally, lets LogExit record the converted exception before
            // it reaches the caller.
            if (handledException != null)
                throw handledException;
        }

        #endregion Com Exported functions

    }

}
