/*
 * Lets a COM-side caller drive a wrapped .NET job through the IPMSJobUpdate interface. Each
 * exported method checks that the stored object implements IJobUpdate. It then forwards one state
 * change (start, stop, suspend, resume, retry, complete, fail) or one property write (retry count,
 * hanging flag, output parameters), and raises FailException when that interface is missing. Every
 * method uses the same envelope. It reads the logging switch once and logs entry, and any
 * exception is turned by ComUtils.ParseException into the one actually thrown. That exception is
 * thrown only after LogExit has recorded it. The wrapper holds no state beyond the wrapped object,
 * so its methods can be called in any order the wrapped job accepts.
 */
namespace  Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Queue
{
    using System;
    using System.Runtime.InteropServices;

    using Zentevik.EvvaVex.Public.Interfaces.Job;
    using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
    using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;

    using COMUtils = EvvaVex.Private.Base.Com2Dotnet.Framework;

    internal class IPMSJobUpdateImpl :
        Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate
    {
        #region fields and properties
        /// <summary>
        /// The wrapped object, stored as passed. Its type is only tested when an exported method
        /// runs.
        /// </summary>
        object pureInnerObject;

        /// <summary>
        /// Re-runs the as-cast on each access. It is null whenever the wrapped object is not an
        /// IJobUpdate, and every exported method uses that to choose between forwarding and
        /// FailException.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate IJobUpdateRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate;
            }
        }


        #endregion fields and properties

        #region Constructor
        /// <summary>
        /// Performs no validation. A wrapper can therefore be built around any object, and a
        /// mismatch only shows up when a method is called.
        /// </summary>
        public IPMSJobUpdateImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }
        #endregion Constructor


        #region Com Exported Functions
        /// <summary>
        /// Forwards to IJobUpdate.Stop. The envelope here repeats in every method below. bLog is
        /// read once, so entry and exit logging are both done or both skipped for one call.
        /// handledException carries the converted exception out of catch so finally can pass it to
        /// LogExit before it is thrown.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate.stop()
        {
            System.Exception handledException = null;

            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobUpdate");

            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.stop");
                // Checking before the call means an unsupported object yields the descriptive
                // FailException instead of a null dereference on Stop.
                if (IJobUpdateRef != null)
                {
                    IJobUpdateRef.Stop();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces "  + "IJobUpdateRef ");
                }
            }
            catch (System.Exception evvaVexException)
            {
                // The original exception is not rethrown. Callers receive whatever ParseException
                // returns, which is also what LogExit sees.
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.stop",handledException);
            }

            // Thrown after finally, so the exit log line is written before control leaves for the
            // COM caller.
            if (handledException != null)
                throw handledException;
        }

        /// <summary>
        /// Forwards to IJobUpdate.Fail inside the same logging and exception envelope as stop.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate.fail()
        {
            System.Exception handledException = null;

            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobUpdate");

            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.fail");
                if (IJobUpdateRef != null)
                {
                    IJobUpdateRef.Fail();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces "  + "IJobUpdateRef ");
                }
            }
            catch (System.Exception evvaVexException)
            {
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.fail",handledException);
            }

            if (handledException != null)
                throw handledException;
        }

        /// <summary>
        /// Forwards to IJobUpdate.Complete. The logged name "IPMSJobUpdate.complete" matches in
        /// both entry and exit so the two lines can be paired.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate.complete()
        {
            System.Exception handledException = null;
            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobUpdate");
            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.complete");
                if (IJobUpdateRef != null)
                {
                    IJobUpdateRef.Complete();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces "  + "IJobUpdateRef ");
                }
            }
            catch (System.Exception evvaVexException)
            {
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.complete",handledException);
            }

            if (handledException != null)
                throw handledException;
        }

        /// <summary>
        /// Forwards to IJobUpdate.Retry. This wrapper does not consult or change RetryCount, so any
        /// limit on retries is left to the wrapped job.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate.retry()
        {
            System.Exception handledException = null;

            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobUpdate");

            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.retry");
                if (IJobUpdateRef != null)
                {
                    IJobUpdateRef.Retry();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces "  + "IJobUpdateRef ");
                }
            }
            catch (System.Exception evvaVexException)
            {
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.retry",handledException);
            }

            if (handledException != null)
                throw handledException;
        }

        /// <summary>
        /// Forwards to IJobUpdate.Resume inside the shared envelope. No check of the job's current
        /// state is made here.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate.resume()
        {
            System.Exception handledException = null;
            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobUpdate");

            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.resume");
                if (IJobUpdateRef != null)
                {
                    IJobUpdateRef.Resume();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobUpdateRef ");
                }
            }
            catch (System.Exception evvaVexException)
            {
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.resume",handledException);
            }

            if (handledException != null)
                throw handledException;
        }

        /// <summary>
        /// Forwards to IJobUpdate.Suspend. Any rule about which states may be suspended belongs to
        /// the wrapped object.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate.suspend()
        {
            System.Exception handledException = null;

            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobUpdate");

            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.suspend");
                if (IJobUpdateRef != null)
                {
                    IJobUpdateRef.Suspend();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobUpdateRef ");
                }
            }
            catch (System.Exception evvaVexException)
            {
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.suspend",handledException);
            }

            if (handledException != null)
                throw handledException;
        }

        /// <summary>
        /// Forwards to IJobUpdate.Start with the same interface check, logging and exception
        /// conversion as the other state changes.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate.start()
        {
            System.Exception handledException = null;

            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobUpdate");

            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.start");
                if (IJobUpdateRef != null)
                {
                    IJobUpdateRef.Start();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces "  + "IJobUpdateRef ");
                }
            }
            catch (System.Exception evvaVexException)
            {
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.start",handledException);
            }

            if (handledException != null)
                throw handledException;
        }

        /// <summary>
        /// Assigns count to IJobUpdate.RetryCount unchanged. No range check is done here, so zero
        /// or negative values reach the wrapped job as given.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate.setRetryCount(int count)
        {
            System.Exception handledException = null;

            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobUpdate");

            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.setRetryCount");
                if (IJobUpdateRef != null)
                {
                    IJobUpdateRef.RetryCount = count;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces "  + "IJobUpdateRef ");
                }
            }
            catch (System.Exception evvaVexException)
            {
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.setRetryCount",handledException);
            }

            if (handledException != null)
                throw handledException;
        }

        /// <summary>
        /// Converts the COM integer flag to a bool before assigning IJobUpdate.IsHanging.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate.setHanging(int flag)
        {
            System.Exception handledException = null;

            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobUpdate");

            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.setHanging");
                bool bFlag = false;

                // Any nonzero value counts as true. For example, 1 and -1 both set IsHanging to
                // true, and only 0 sets it to false.
                if( flag != 0)
                    bFlag = true;

                if (IJobUpdateRef != null)
                {
                    IJobUpdateRef.IsHanging = bFlag;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces "  + "IJobUpdateRef ");
                }
            }
            catch (System.Exception evvaVexException)
            {
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.setHanging",handledException);
            }

            if (handledException != null)
                throw handledException;
        }

        /// <summary>
        /// Accepts a raw COM pointer plus the GUID of the interface it claims to be. It wraps the
        /// pointer as a .NET data object and stores it as the job's OutParameters.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate.setOutParameters ( ref Guid riid , System.IntPtr pIDataObject)
        {
            System.Exception handledException = null;

            bool bLog = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSJobUpdate");

            try
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.setOutParameters");
                // Runs before any wrapping, so a pointer declared with the wrong interface GUID is
                // rejected before the factory touches it. This also happens when the wrapped
                // object lacks IJobUpdate.
                COMUtils.ComUtils.CheckGUIDAndThrowException(riid,COMUtils.ComUtils.IPMSDataObjectGuid);

                // The factory builds a .NET-side wrapper for the raw pointer, keyed by
                // "CPMSDataObject". The result is typed object and is narrowed below.
                object dotnetInputObject    = COMUtils.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject,"CPMSDataObject");

                if (IJobUpdateRef != null)
                {
                    // The as-cast means a wrapper that is not an IDataObject sets OutParameters to
                    // null rather than throwing.
                    IJobUpdateRef.OutParameters = dotnetInputObject as IDataObject;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobUpdateRef ");
                }
            }
            catch (System.Exception evvaVexException)
            {
                handledException = EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(evvaVexException);
            }
            finally
            {
                if (bLog)
                    EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType ().Assembly.FullName ,GetType().Name,"IPMSJobUpdate.setOutParameters",handledException);
            }

            if (handledException != null)
                throw handledException;
        }
#endregion Com Exported functions


    }
}
