/*
 * Adapts a COM job-update object to the .NET IJobUpdate interface. Every action method and
 * property setter casts the stored object to IPMSJobUpdate at call time and forwards to the
 * matching COM method, converting arguments where the COM signature differs. Each member uses the
 * same wrapper: it reads the tracing switch for the call, logs entry, and captures any failure
 * through ParseException. It then logs exit with the captured exception in finally and rethrows
 * only after that. The class keeps no state besides the COM object and does not enforce any order
 * between Start, Stop, Suspend and the other calls.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Queue
{
    using System;

    /// <summary>IJobUpdateImpl Class</summary>
    internal class IJobUpdateImpl : Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate
    {
        /// <summary>Field for COM external object</summary>
        private object comExternObject;

        /// <summary>Initializes a new instance of the IJobUpdateImpl class</summary>
        /// <param name= "passedObject">object</param>
        public IJobUpdateImpl(object passedObject)
        {
            // The object is stored untyped and is only cast when a member is used, so construction
            // itself never fails on an object of the wrong kind.
            this.comExternObject = passedObject;
        }

        /// <summary>Gets IPMSJobUpdate Reference</summary>
        private Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate IPMSJobUpdateRef
        {
            get
            {
                // The as cast yields null when the stored object does not implement IPMSJobUpdate.
                // The caller then gets a NullReferenceException inside its own try block, and that
                // exception goes through ParseException like any COM error.
                return this.comExternObject as Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobUpdate;
            }
        }

        /// <summary>This function will be called by the job utility to stop the job.</summary>
        void Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate.Stop()
        {
            // Holds the converted failure so it can be passed to LogExit in the finally block
            // before it is thrown.
            Exception exception = null;
            // The tracing switch is read once per call and keyed by the interface name, so the
            // entry and exit logs for this call are either both written or both skipped.
            bool bTraceEntryExit = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IJobUpdate");

            try
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Stop");
                // Forwards directly with no checks of job state; whether stopping is allowed right
                // now is decided by the COM object.
                this.IPMSJobUpdateRef.stop();
            }            
            catch (Exception e)
            {
                // The original exception is not rethrown. The object returned by ParseException
                // replaces it, and that is what the caller receives.
                exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
            }
            finally
            {
                // Runs on both paths. Exception is null on success and holds the converted failure
                // otherwise, so the exit log records the outcome.
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Stop", exception);
            }
            
            // Thrown only after finally has run, so the exit entry is already logged when the
            // caller sees the error.
            if (exception != null) throw exception;
        }

        /// <summary>This function will be called by the job utility to fail the job.</summary>
        void Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate.Fail()
        {
            Exception exception = null;
            bool bTraceEntryExit = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IJobUpdate");

            try
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Fail");
                // Same entry, forward, log and rethrow pattern as Stop. Only the COM method and
                // the log label differ, and the label must name this member for traces to be
                // readable.
                this.IPMSJobUpdateRef.fail();
            }            
            catch (Exception e)
            {
                exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
            }
            finally
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Fail", exception);
            }
            
            if (exception != null) throw exception;
        }
       
        /// <summary>This function will be called by the job utility to complete the job.</summary>
        void Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate.Complete()
        {
            Exception exception = null;
            bool bTraceEntryExit = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IJobUpdate");

            try
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Complete");
                // Forwards to the COM complete method; any failure follows the same
                // capture-then-rethrow path as the other actions.
                this.IPMSJobUpdateRef.complete();
            }            
            catch (Exception e)
            {
                exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
            }
            finally
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Complete", exception);
            }
            
            if (exception != null) throw exception;
        }

        /// <summary>This function will be called by the job utility to retry the job.</summary>
        void Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate.Retry()
        {
            Exception exception = null;
            bool bTraceEntryExit = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IJobUpdate");

            try
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Retry");
                // Retry is only forwarded here. The retry counter is set separately through
                // RetryCount, and this call does not change it.
                this.IPMSJobUpdateRef.retry();
            }
            catch (Exception e)
            {
                exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
            }
            finally
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Retry", exception);
            }
            
            if (exception != null) throw exception;
        }

        /// <summary>This function will be called by the job utility to resume a suspended queue.</summary>
        void Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate.Resume()
        {
            Exception exception = null;
            bool bTraceEntryExit = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IJobUpdate");

            try
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Resume");
                // Resume and Suspend each forward a single call. Neither tracks whether the queue
                // is already suspended, so repeated calls all reach the COM object.
                this.IPMSJobUpdateRef.resume();
            }            
            catch (Exception e)
            {
                exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
            }
            finally
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Resume", exception);
            }
            
            if (exception != null) throw exception;
        }

        /// <summary>This function will be called by the job utility to suspend a queue.</summary>
        void Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate.Suspend()
        {
            Exception exception = null;
            bool bTraceEntryExit = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IJobUpdate");

            try
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Suspend");
                // Forwards to the COM suspend method unchanged; failures go through ParseException
                // like the other actions.
                this.IPMSJobUpdateRef.suspend();
            }            
            catch (Exception e)
            {
                exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
            }
            finally
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Suspend", exception);
            }
            
            if (exception != null) throw exception;
        }

        /// <summary>This function will be called by the job utility to Start the job.</summary>
        void Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate.Start()
        {
            Exception exception = null;
            bool bTraceEntryExit = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IJobUpdate");

            try
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Start");
                // Same pattern as the other actions; the label "IJobUpdate.Start" identifies this
                // member in the entry and exit logs.
                this.IPMSJobUpdateRef.start();
            }            
            catch (Exception e)
            {
                exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
            }
            finally
            {
                if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.Start", exception);
            }
            
            if (exception != null) throw exception;
        }

        /// <summary>This represents the Output parameters.</summary>
        /// <value>Holds the output parameters.</value>
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate.OutParameters
        {
            // The interface member has only a setter here, so out parameters can be handed to the
            // job but not read back through this wrapper.
            set
            {
                Exception exception = null;
                // Starts at IntPtr.Zero so the finally block has a defined value to pass to
                // Release even when the conversion below fails before filling it.
                IntPtr ptrOutParameters = System.IntPtr.Zero;
                bool bTraceEntryExit = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IJobUpdate");
            
                try
                {
                    if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.OutParameters");
                    // The COM method takes a raw interface pointer plus an interface id rather
                    // than a .NET object. This call asks ComUtils to produce that pointer from
                    // value for the IPMSDataObjectGuid interface and writes it into
                    // ptrOutParameters by ref.
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.returnPureAsRequestedCOMInterface(value, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectGuid, ref ptrOutParameters);                    
                    // The same GUID used for the conversion is passed along, telling the COM side
                    // which interface the pointer implements.
                    this.IPMSJobUpdateRef.setOutParameters(ref Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectGuid, ptrOutParameters);
                }
                catch (Exception e)
                {
                    exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
                }
                finally
                {
                    if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.OutParameters", exception);
                    // Called in finally after the COM call, so the pointer obtained above is
                    // handed back on both the success and the failure path. If the COM side keeps
                    // the pointer, it has to hold its own reference.
                    Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.Release(ptrOutParameters);
                }

                if (exception != null) throw exception;
            }
        }

        /// <summary>This represents if the job is hanging.</summary>
        /// <value>Holds the <b>true</b> if the job is hanging,<b>false</b> if normal condition.</value>
        bool Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate.IsHanging
        {
            set
            {
                Exception exception = null;
                int iIsHanging = 0;
                bool bTraceEntryExit = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IJobUpdate");

                try
                {
                    if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.IsHanging");
                    // The COM method takes an int flag, so true is sent as 1 and false as 0.
                    iIsHanging = value == true ? 1 : 0;
                    this.IPMSJobUpdateRef.setHanging(iIsHanging);
                }
                catch (Exception e)
                {
                    exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
                }
                finally
                {
                    if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.IsHanging", exception);
                }

                if (exception != null) throw exception;
            }
        }

        /// <summary>This represents the retry count of the job.</summary>
        /// <value>Holds the Retry count of the job.</value>
        int Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobUpdate.RetryCount
        {
            set
            {
                Exception exception = null;
                bool bTraceEntryExit = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IJobUpdate");

                try
                {
                    if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.RetryCount");
                    // Passed through unchanged with no range check, so a negative count such as -1
                    // reaches the COM object as given.
                    this.IPMSJobUpdateRef.setRetryCount(value);
                }
                catch (Exception e)
                {
                    exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(e);
                }
                finally
                {
                    if (bTraceEntryExit) Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IJobUpdate.RetryCount", exception);
                }

                if (exception != null) throw exception;
            }
        }
    }
}
