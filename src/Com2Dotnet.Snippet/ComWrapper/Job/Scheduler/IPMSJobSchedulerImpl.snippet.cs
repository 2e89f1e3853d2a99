/*
 * Adapts a COM-facing job scheduler interface onto a wrapped .NET object that implements
 * IJobScheduler, converting integer, boolean and interface-pointer arguments between the two
 * sides. Every method runs the same sequence: it optionally logs entry, calls the inner scheduler
 * through IJobSchedulerRef, catches any exception and passes it to ComUtils.ParseException, logs
 * exit with that result, then rethrows it. Methods that take COM interface pointers first check
 * the caller's interface GUID and wrap the pointer as a .NET object through
 * PureDotnetWrapperFactory. Returned objects go back to COM through
 * ComUtils.returnPureAsRequestedCOMInterface. The wrapped object is given once to the constructor
 * and shared by all calls.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Scheduler
{
    /// <summary>
    /// Each member is an explicit interface implementation, so COM callers reach it only through
    /// IPMSJobScheduler, and the instance holds no state besides the wrapped object.
    /// </summary>
    class IPMSJobSchedulerImpl : Ipms.Job.Scheduler.IPMSJobScheduler
    {
        /// <summary>
        /// The wrapped object is typed as object, and whether it implements IJobScheduler is found
        /// out only per call, through IJobSchedulerRef.
        /// </summary>
        private object pureInnerObject;

        /// <summary>
        /// Runs the as-cast again on each access and gives null instead of throwing when the
        /// wrapped object lacks IJobScheduler; each method turns that null into a FailException,
        /// which then goes through the same catch and exit logging.
        /// </summary>
        private IJobScheduler IJobSchedulerRef
        {
            get
            {
                return this.pureInnerObject as IJobScheduler;
            }
        }
        
        /// <summary>
        /// Forwards to EnabledMode on the inner scheduler, with no arguments and no result.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.enabledMode()
        {
            // Stays null on success; otherwise it holds the value ParseException returns, which is
            // passed to LogExit and rethrown after the finally block, so the caller gets the
            // processed exception rather than the one first caught.
            System.Exception exThrown = null;
            // Read once per call so the entry and exit log lines are either both written or both
            // skipped, even if the logging setting changes during the call.
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                // Entry is logged inside the try, so an exception from LogEntry itself is also
                // caught, processed and rethrown.
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.enabledMode"); }

                

                // A null IJobSchedulerRef skips the inner call and raises a FailException whose
                // message carries the wrapped object's runtime type name.
                if (IJobSchedulerRef != null) IJobSchedulerRef.EnabledMode();
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
            }
            catch (System.Exception ex)
            {
                // Every exception type is caught, including the FailException raised just above,
                // so all failures reach the caller in the form ParseException produces.
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                // Runs on success and failure alike; exThrown is null when the call succeeded.
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.enabledMode", exThrown); }
            }
            
            // Reached only after exit logging, so a failing call is logged once before the COM
            // caller sees the exception.
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// Same sequence as enabledMode, but forwards to DisabledMode.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.disabledMode()
        {
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.disabledMode"); }

                

                if (IJobSchedulerRef != null) IJobSchedulerRef.DisabledMode();
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.disabledMode", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// The COM side passes the mode as a plain integer, which is cast to DisablingMode before
        /// it is assigned to the inner property; getDisablingMode casts back the same way.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.setDisablingMode(Int32 mode)
        {
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.setDisablingMode"); }

                

                // An enum cast keeps the number unchanged, so for example 2 becomes DisablingMode
                // value 2 whether or not the enum declares a member for it.
                if (IJobSchedulerRef != null) IJobSchedulerRef.DisablingMode = (DisablingMode)mode;
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.setDisablingMode", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// Returns through pNrJobs the count that get_NrJobs reports for the status code, which is
        /// passed through unchanged.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.getNrJobs(Int32 status, out Int32 pNrJobs)
        {
            // An out parameter must be assigned before any normal return, so it is zeroed first;
            // it changes only if get_NrJobs returns without throwing.
            pNrJobs = 0;
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getNrJobs"); }

                

                if (IJobSchedulerRef != null) pNrJobs = IJobSchedulerRef.get_NrJobs(status);
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getNrJobs", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// Reads MaxConcurrency from the inner scheduler into pMaxConcur, which stays 0 until that
        /// read succeeds.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.getMaxConcurrency(out Int32 pMaxConcur)
        {
            pMaxConcur = 0;
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getMaxConcurrency"); }

                

                if (IJobSchedulerRef != null) pMaxConcur = IJobSchedulerRef.MaxConcurrency;
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getMaxConcurrency", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// Casts the inner DisablingMode back to Int32, mirroring the cast in setDisablingMode.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.getDisablingMode(out Int32 pMode)
        {
            pMode = 0;
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getDisablingMode"); }

                

                if (IJobSchedulerRef != null) pMode = (Int32)IJobSchedulerRef.DisablingMode;
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getDisablingMode", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// COM receives the boolean state as an integer flag through pFlag.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.isDisabled(out Int32 pFlag)
        {
            pFlag = 0;
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.isDisabled"); }

                

                // IsDisabled true gives 1 and false gives 0; no other value is produced.
                if (IJobSchedulerRef != null) pFlag = IJobSchedulerRef.IsDisabled ? 1:0;
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.isDisabled", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// Finds the job for a performer passed as a COM pointer: riid1 names the interface of that
        /// pointer, riid2 names the interface the caller wants for the returned job, and ppIJob
        /// receives the result.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.getJob(ref Guid riid1, System.IntPtr pIPerformer, ref Guid riid2, out System.IntPtr ppIJob)
        {
            // Zeroed before the try and later passed by ref, so it stays IntPtr.Zero unless
            // returnPureAsRequestedCOMInterface writes to it.
            ppIJob = System.IntPtr.Zero;
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getJob"); }

                // The incoming pointer must be declared as the performer interface; if this check
                // throws, the catch below handles it before any wrapping or scheduler call
                // happens.
                Framework.ComUtils.CheckGUIDAndThrowException(riid1, Framework.ComUtils.IPMSPerformerGuid); 

                // Wraps the raw pointer as a .NET object; this happens before IJobSchedulerRef is
                // tested, so the wrapper is created even when the inner object is not a scheduler.
                object performer = Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPerformer, "CPMSPerformer");
                object job = null;

                // When the wrapper does not implement IPerformer, the as-cast passes null to
                // GetJob instead of failing here.
                if (IJobSchedulerRef != null) job = IJobSchedulerRef.GetJob(performer as Public.Interfaces.Job.Performer.IPerformer);
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
                // Converts the .NET job into the interface named by riid2 and stores the pointer
                // in ppIJob; this line runs only when GetJob returned without throwing.
                Framework.ComUtils.returnPureAsRequestedCOMInterface(job, riid2, ref ppIJob);
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getJob", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// Mirrors getJob: a job pointer goes in and is checked against the job interface GUID, and
        /// the performer for that job comes out as the interface named by riid2.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.getPerformer(ref Guid riid1, System.IntPtr pIJob, ref Guid riid2, out System.IntPtr ppIPerformer)
        {
            ppIPerformer = System.IntPtr.Zero;
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getPerformer"); }

                Framework.ComUtils.CheckGUIDAndThrowException(riid1, Framework.ComUtils.IPMSJobGuid); 

                object job = Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJob, "CPMSJob");
                object performer = null;

                // A wrapper that lacks the public IJob interface reaches GetPerformer as null.
                if (IJobSchedulerRef != null) performer = IJobSchedulerRef.GetPerformer(job as Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJob);
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
                Framework.ComUtils.returnPureAsRequestedCOMInterface(performer, riid2, ref ppIPerformer);
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getPerformer", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// Takes no input pointer, so no GUID check runs; riid only chooses the interface for the
        /// returned Performers collection.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.getPerformers(ref Guid riid, out System.IntPtr ppIOrderedCollection)
        {
            ppIOrderedCollection = System.IntPtr.Zero;
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getPerformers"); }

                object performers = null;

                if (IJobSchedulerRef != null) performers = IJobSchedulerRef.Performers;
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
                // The collection object is handed over as it is, null included, for conversion
                // into the requested interface.
                Framework.ComUtils.returnPureAsRequestedCOMInterface(performers, riid, ref ppIOrderedCollection);
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getPerformers", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// Same as getPerformers, but returns the Queues collection.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.getQueues(ref Guid riid, out System.IntPtr ppIOrderedCollection)
        {
            ppIOrderedCollection = System.IntPtr.Zero;
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getQueues"); }

                object queues = null;

                if (IJobSchedulerRef != null) queues = IJobSchedulerRef.Queues;
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
                Framework.ComUtils.returnPureAsRequestedCOMInterface(queues, riid, ref ppIOrderedCollection);
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getQueues", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// Registers a queue given as a COM pointer with the inner scheduler and returns nothing.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.addQueue(ref Guid riid, System.IntPtr pIJobQueue)
        {
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.addQueue"); }

                // Here riid describes the incoming pointer, not a requested result, and it must
                // equal the job queue interface GUID.
                Framework.ComUtils.CheckGUIDAndThrowException(riid, Framework.ComUtils.IPMSJobQueueGuid); 

                object jobQueue = Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJobQueue, "CPMSJobQueue");

                // A wrapper without IJobQueue is passed to AddQueue as null.
                if (IJobSchedulerRef != null) IJobSchedulerRef.AddQueue(jobQueue as Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobQueue);
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.addQueue", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }
        /// <summary>
        /// Forwards maxConcurrency and maxRetryCount unchanged to Init; this layer checks neither
        /// value.
        /// </summary>
        void Ipms.Job.Scheduler.IPMSJobScheduler.init(Int32 maxConcurrency, Int32 maxRetryCount)
        {
            System.Exception exThrown = null;
            bool methodlogging = Framework.ComUtils.EntryExitLogging("IPMSJobScheduler");
            try
            {
                if (methodlogging) { Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.init"); }

                

                if (IJobSchedulerRef != null) IJobSchedulerRef.Init(maxConcurrency, maxRetryCount);
                else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobSchedulerRef ");
            }
            catch (System.Exception ex)
            {
                exThrown = Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (methodlogging) { Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.init", exThrown); }
            }
            
            if (exThrown != null) { throw exThrown; }
        }

        #region constructor
 
        /// <summary>
        /// Stores the object without checking it, so a wrong type shows up only as a FailException
        /// on the first call.
        /// </summary>
        public IPMSJobSchedulerImpl(object passedObject)
        {
            pureInnerObject = passedObject; 
        }
               
        #endregion constructor
    }
}
