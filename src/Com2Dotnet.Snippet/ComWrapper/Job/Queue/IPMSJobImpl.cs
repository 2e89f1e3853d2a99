/*
 * Adapts a managed job object to the Ipms.Job.Queue.IPMSJob interface, so callers of that
 * interface can control and inspect it. The constructor stores the object untyped. Each interface
 * method reaches it through the IJobRef property, which casts it to IJob on every access. Every
 * method runs the same sequence: read the logging switch, log entry, forward to IJob or raise
 * FailException when the cast fails, convert any caught exception with ComUtils.ParseException,
 * log exit in a finally block, then rethrow. Getters return values through out parameters, and the
 * three object-valued getters hand their results to ComUtils together with the caller's riid.
 */
#region References
using System;
using System.Collections.Generic;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;


#endregion

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Job.Queue
{
    /// <summary>
    ///   Implements Ipms.Job.Queue.IPMSJob interface
    /// </summary>
    internal class IPMSJobImpl : Ipms.Job.Queue.IPMSJob
    {
        #region Private Members

        ///<summary>Holds a reference to the wrapped pure C# object.</summary> 
        private object pureInnerObject;

        #endregion Private Members

        #region Constructor
        /// <summary>
        ///  Constructor to wrap pure C# object within a COMWrapper object.
        /// </summary>
        ///<param name="passedObject">Pure C# object.</param>
        ///<returns>nothing</returns>
        public IPMSJobImpl( Object passedObject)
        {
            // The reference is kept as plain object and is not checked here, so whether it
            // implements IJob is only found out when an interface method first reads IJobRef.
            pureInnerObject = passedObject;
        }
        #endregion Constructor

        #region Private Wrapper Properties

        /// <summary>
        /// A private property to access the pure C# object as IJob interface.
        /// 
        /// </summary> 
        private IJob IJobRef
        {
            get
            {
                // The as cast yields null instead of throwing when the object lacks IJob, which
                // lets each caller turn that case into a FailException naming the object's runtime
                // type. Because this is a getter, the cast runs again on every read, so each
                // interface method performs it twice: once in the test and once for the call.
                return this.pureInnerObject as IJob;
            }
        }
        #endregion Private Wrapper Properties

        #region IPmsJob Interface implementation

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Implementation of redo method from Public.Interfaces.Job.Queue.IJob interface
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.redo()
        {
            // Holds the converted failure, if any. It lets the finally block report the outcome to
            // LogExit and lets the method rethrow only after logging is done. It stays null when
            // the forwarded call succeeds.
            Exception exception = null;
            // The switch is read once into a local, so the entry and exit log calls always agree
            // even if the setting changes while the call runs. The key "IPMSJob" is the same in
            // every method of this class, so one setting covers the whole wrapper.
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            // The forwarding call and the FailException for a missing IJob both sit inside the
            // try, so both take the same catch, logging and rethrow path.
            try
            {
                // Entry logging names the assembly, this wrapper type and the interface method.
                // LogExit receives the same three values later, so entry and exit records can be
                // paired.
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.redo"); 

                // Redo is forwarded with no arguments and no result. When IJobRef is null, the
                // FailException message starts with the inner object's full type name; for
                // example, a wrapped System.String would give "System.String does not support
                // interfaces IJobRef ".
                if (this.IJobRef != null)
                    this.IJobRef.Redo();
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                // Every exception is caught here, including the FailException from the branch
                // above. The object returned by ComUtils.ParseException, not e itself, is what
                // gets logged and what finally reaches the caller.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                // Runs on success and on failure, so the exit record carries null when Redo
                // completed and the converted exception when it did not.
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.redo", exception); 
            }
            // Rethrowing here, outside the try, means the converted exception leaves the method
            // only after LogExit has run, and the catch block itself never throws.
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Implementation of cancel method from Public.Interfaces.Job.Queue.IJob interface
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.cancel()
        {
            // Cancel returns nothing, so the rethrown exception below is the only way a caller
            // learns that the call failed.
            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.cancel"); 

                // Cancel is forwarded unchanged, and its effect on the job is left entirely to the
                // IJob implementation. Exceptions it raises take the same catch path as the
                // missing-interface case.
                if (this.IJobRef != null)
                    this.IJobRef.Cancel();
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                // A fault thrown inside IJob.Cancel is converted here exactly like the
                // FailException from the else branch. Only the converted exception's content
                // distinguishes the two cases.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.cancel", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Implementation of enabledMode method from Public.Interfaces.Job.Queue.IJob interface
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.enabledMode()
        {
            // Same failure holder and logging sequence as in redo; only the forwarded call and the
            // logged method name differ.
            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.enabledMode"); 

                // EnabledMode takes no argument. The wrapper keeps no copy of any mode, so every
                // later query such as isDisabled goes to the wrapped job again.
                if (this.IJobRef != null)
                    this.IJobRef.EnabledMode();
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.enabledMode", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Implementation of disabledMode method from Public.Interfaces.Job.Queue.IJob interface
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.disabledMode()
        {
            // Mirrors enabledMode, with DisabledMode as the forwarded call.
            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.disabledMode"); 

                // The wrapper does not check the current mode before forwarding, so two calls in a
                // row forward twice and leave any repeated-call handling to IJob.
                if (this.IJobRef != null)
                    this.IJobRef.DisabledMode();
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.disabledMode", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property StopTime
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getStopTime(out string pDateTime)
        {
            // The out string is set to null before the try so it is definitely assigned on every
            // path the compiler can see. On failure the method throws after logging, so this null
            // is not a result the caller should rely on.
            pDateTime = null;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getStopTime"); 

                // StopTime crosses the interface as the string IJob supplies. There is no parsing
                // or formatting here, so its format is whatever the wrapped job produces.
                if (this.IJobRef != null)
                    pDateTime = this.IJobRef.StopTime;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getStopTime", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property StartTime
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getStartTime(out string pDateTime)
        {
            // Placeholder for definite assignment, as in getStopTime; a successful call overwrites
            // it.
            pDateTime = null;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getStartTime"); 

                // The start time is copied as is. A null from IJob reaches the caller as a null
                // string, not as an error.
                if (this.IJobRef != null)
                    pDateTime = this.IJobRef.StartTime;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getStartTime", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property SubmitTime
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getSubmitTime(out string pDateTime)
        {
            // Set to null first for the same definite-assignment reason as the other string
            // getters.
            pDateTime = null;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getSubmitTime"); 

                // SubmitTime is passed through unchanged, in the same string form as the start and
                // stop times.
                if (this.IJobRef != null)
                    pDateTime = this.IJobRef.SubmitTime;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getSubmitTime", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property RetainTime
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.setRetainTime(Int32 time)
        {
            // A setter with no out value; success is shown only by the method returning normally.
            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.setRetainTime"); 

                // The caller's Int32 is assigned to RetainTime without any range check here. A
                // value the IJob setter rejects surfaces as the converted exception, for example a
                // negative time if the setter refuses it.
                if (this.IJobRef != null)
                    this.IJobRef.RetainTime = time;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.setRetainTime", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property RetainTime
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getRetainTime(out Int32 pTime)
        {
            // Zero is only the placeholder needed for definite assignment. After a successful
            // call, pTime holds RetainTime, so a 0 on success means the job itself reported 0.
            pTime = 0;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getRetainTime"); 

                // Reads back the same property that setRetainTime writes. Calling
                // setRetainTime(30) and then this method returns whatever IJob keeps for that
                // property, not a copy held by the wrapper.
                if (this.IJobRef != null)
                    pTime = this.IJobRef.RetainTime;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getRetainTime", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property RetryCount
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getRetryCount(out Int32 pCount)
        {
            // Zero until the forwarded read succeeds.
            pCount = 0;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getRetryCount"); 

                // RetryCount is copied into pCount unchanged; the wrapper neither counts retries
                // nor resets the count, including when redo is forwarded.
                if (this.IJobRef != null)
                    pCount = this.IJobRef.RetryCount;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getRetryCount", exception); 
            }
            if (exception != null)
                throw exception;
            
        }


        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property Queue
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getQueue(ref Guid riid,out IntPtr  ppIJobQueue)
        {
            // new IntPtr() is a zero pointer. It stays in the out slot unless ComUtils writes the
            // requested interface into it.
            ppIJobQueue = new IntPtr() ;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getQueue"); 

                // Typed as object, so the Queue value can be handed to ComUtils without depending
                // on its static type.
                object result = null;
                
                // The missing-interface case throws before ComUtils is reached, so no pointer is
                // produced for a wrapped object that lacks IJob.
                if (this.IJobRef != null)
                    result = this.IJobRef.Queue;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
                
                // The queue is passed together with the caller's riid and the out pointer by ref,
                // so ComUtils can fill ppIJobQueue with the interface the caller asked for. This
                // call is inside the try, so a failure here is logged and rethrown like any other.
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIJobQueue);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getQueue", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property LatestStartTime
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.setLatestStartTime(String dateTime)
        {
            // Same sequence as setRetainTime, with a string value in place of an Int32.
            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.setLatestStartTime"); 

                // The date-time string is stored unchanged and not validated here. A value
                // rejected by IJob surfaces as the converted exception, and a null string is
                // passed on as null.
                if (this.IJobRef != null)
                    this.IJobRef.LatestStartTime = dateTime;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.setLatestStartTime", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property LatestStartTime
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getLatestStartTime(out String pDateTime)
        {
            // Null placeholder for definite assignment.
            pDateTime = null;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getLatestStartTime"); 

                // Returns the property that setLatestStartTime writes, read fresh from IJob on
                // each call.
                if (this.IJobRef != null)
                    pDateTime = this.IJobRef.LatestStartTime;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getLatestStartTime", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property EarliestStartTime
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.setEarliestStartTime(String dateTime)
        {
            // Counterpart to setLatestStartTime, for the earliest allowed start.
            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.setEarliestStartTime"); 

                // Assigned without comparing it to LatestStartTime. Whether an earliest time after
                // the latest one is accepted is up to the IJob setter.
                if (this.IJobRef != null)
                    this.IJobRef.EarliestStartTime = dateTime;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.setEarliestStartTime", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property EarliestStartTime
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getEarliestStartTime(out String pDateTime)
        {
            // Null placeholder for definite assignment.
            pDateTime = null;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getEarliestStartTime"); 

                // Read fresh from IJob; the wrapper caches nothing between calls.
                if (this.IJobRef != null)
                    pDateTime = this.IJobRef.EarliestStartTime;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getEarliestStartTime", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property Submitter
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getSubmitter(out String pName)
        {
            // Null placeholder for definite assignment.
            pName = null;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getSubmitter"); 

                // The submitter name is returned as the string the job holds. There is no setter
                // for it in this wrapper.
                if (this.IJobRef != null)
                    pName = this.IJobRef.Submitter;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getSubmitter", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property Priority
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.setPriority(Int32 priority)
        {
            // Same setter sequence as setRetainTime.
            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.setPriority"); 

                // The priority is forwarded unchanged. Its meaning and any limits belong to the
                // IJob setter, whose exceptions are converted below.
                if (this.IJobRef != null)
                    this.IJobRef.Priority = priority;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.setPriority", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property Priority
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getPriority(out Int32 pPriority)
        {
            // Zero placeholder; a successful read replaces it.
            pPriority = 0;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getPriority"); 

                // Returns IJob.Priority, which reflects any earlier setPriority call only as far
                // as the wrapped job keeps it.
                if (this.IJobRef != null)
                    pPriority = this.IJobRef.Priority;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getPriority", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property Completion
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getCompletion(out Int32 pCompletion)
        {
            // Zero placeholder; on success pCompletion holds the job's own value, which can itself
            // be 0.
            pCompletion = 0;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getCompletion"); 

                // Completion is copied as an Int32 without any scaling or range check by the
                // wrapper.
                if (this.IJobRef != null)
                    pCompletion = this.IJobRef.Completion;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getCompletion", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property Progress
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getProgress(out Int32 pProgress)
        {
            // Zero placeholder for definite assignment.
            pProgress = 0;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getProgress"); 

                // Progress is passed through unchanged, in the same way as Completion; the wrapper
                // does not relate the two values.
                if (this.IJobRef != null)
                    pProgress = this.IJobRef.Progress;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getProgress", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property IsHanging
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.isHanging(out Int32 pFlag)
        {
            // Zero placeholder, which also matches the false encoding used below.
            pFlag = 0;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.isHanging"); 

                // IsHanging is a bool but the interface passes an Int32. The conditional maps true
                // to 1 and false to 0, so a caller testing for nonzero or for 1 gets the same
                // answer.
                if (this.IJobRef != null)
                    pFlag = this.IJobRef.IsHanging ? 1 : 0;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.isHanging", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property IsCancelled
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.isCancelled(out Int32 pFlag)
        {
            // Zero placeholder, matching the false encoding.
            pFlag = 0;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.isCancelled"); 

                // Same bool-to-Int32 mapping: a cancelled job gives 1, any other gives 0.
                if (this.IJobRef != null)
                    pFlag = this.IJobRef.IsCancelled ? 1 : 0;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.isCancelled", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property IsDisabled
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.isDisabled(out Int32 pFlag)
        {
            // Zero placeholder, matching the false encoding.
            pFlag = 0;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.isDisabled"); 

                // A disabled job yields 1 and an enabled one yields 0. The value is read live from
                // IJob, so it reflects the latest enabledMode or disabledMode call only as far as
                // the job does.
                if (this.IJobRef != null)
                    pFlag = this.IJobRef.IsDisabled ? 1 : 0;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.isDisabled", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property Status
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getStatus(out Int32 pStatus)
        {
            // Zero placeholder; after success 0 is whatever Status value casts to zero.
            pStatus = 0;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getStatus"); 

                // The cast passes the numeric value of Status to the caller, so the caller must
                // interpret the number with the same mapping that the Status type uses.
                if (this.IJobRef != null)
                    pStatus = (Int32) this.IJobRef.Status;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getStatus", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property OutParameters
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getOutParameters(ref Guid riid,out IntPtr   ppIDataObject)
        {
            // Zero pointer until ComUtils fills it.
            ppIDataObject = new IntPtr() ;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getOutParameters"); 

                // Typed as object, as in getQueue, so any OutParameters type can be handed on.
                object result = null;
                
                if (this.IJobRef != null)
                    result = this.IJobRef.OutParameters;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
                
                // Handled exactly like getQueue, with the caller's riid choosing the interface
                // written into ppIDataObject.
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataObject);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getOutParameters", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property InParameters
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getInParameters(ref Guid riid,out IntPtr   ppIDataObject)
        {
            // Zero pointer until ComUtils fills it.
            ppIDataObject = new IntPtr() ;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getInParameters"); 

                // Holds the InParameters value before conversion.
                object result = null;
                
                if (this.IJobRef != null)
                    result = this.IJobRef.InParameters;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
                
                // Same conversion as getOutParameters. The riid is taken by ref but is only passed
                // on, never changed by this method.
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataObject);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getInParameters", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property Type
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getType(out String pType)
        {
            // Null placeholder for definite assignment.
            pType = null;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getType"); 

                // IJob.Type is a string property of the job. It is unrelated to the GetType calls
                // this method makes on the wrapper for logging.
                if (this.IJobRef != null)
                    pType = this.IJobRef.Type;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getType", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property JobName
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getJobName(out String pName)
        {
            // Null placeholder for definite assignment.
            pName = null;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getJobName"); 

                // The job name is returned unchanged; this wrapper offers no way to set it.
                if (this.IJobRef != null)
                    pName = this.IJobRef.JobName;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getJobName", exception); 
            }
            if (exception != null)
                throw exception;
            
        }

        /// <summary>
        ///   Ipms.Job.Queue.IPMSJob interface method implementation
        ///   <para/>
        ///   Wrapper for Public.Interfaces.Job.Queue.IJob interface property ID
        /// 
        /// </summary> 
        void Ipms.Job.Queue.IPMSJob.getID(out String pId)
        {
            // Null placeholder for definite assignment.
            pId = null;

            Exception exception = null;
            Boolean logging = ComUtils.EntryExitLogging("IPMSJob");

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getID"); 

                // The ID is returned as the string IJob holds, with no format applied by the
                // wrapper. Any check for uniqueness or emptiness is left to the wrapped job.
                if (this.IJobRef != null)
                    pId = this.IJobRef.ID;
                else
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IJobRef ");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJob.getID", exception); 
            }
            if (exception != null)
                throw exception;
            
        }
        #endregion

    }
}
