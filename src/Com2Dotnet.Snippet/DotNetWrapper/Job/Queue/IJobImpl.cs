/*
 * Adapts a job object reached through an interop interface to the managed IJob interface by
 * forwarding each member to the matching call on the wrapped object, viewed as IPMSJob. Every
 * member runs the same sequence: read the entry/exit logging switch for "IJob", log entry if it is
 * on, make the forwarded call, convert any thrown exception with ComUtils.ParseException, log exit
 * with that converted exception in finally, and then either throw it or return the result. Integer
 * flags become bools by comparing with zero, the status integer is cast to JobStatus, and members
 * that yield objects receive a raw pointer, wrap it through PureDotnetWrapperFactory and then pass
 * the pointer to ComUtils.Release. The only state is the wrapped object stored at construction,
 * and no result is cached between calls.
 */
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Job.Queue
{
    using System;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
    using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Exceptions;

    /// <summary>
    /// Every member is an explicit interface implementation, so it can be reached only through an
    /// IJob reference, not through a variable typed as IJobImpl.
    /// </summary>
    internal class IJobImpl : IJob
    {
        /// <summary>
        /// Set once by the constructor and never reassigned; members never use it directly and
        /// reach it only through IPMSJobRef.
        /// </summary>
        private object comExternObject;
        /// <summary>
        /// Casts with as on every access, so a null field or an object that does not implement
        /// IPMSJob yields null; the method called on that null then throws NullReferenceException
        /// inside the member's try block, where it is converted and logged like any other failure.
        /// </summary>
        private IPMSJob IPMSJobRef
        {
            get
            {
                return comExternObject as IPMSJob;
            }

        }

        /// <summary>
        /// Takes any object without a type or null check, so a wrong argument goes unnoticed here
        /// and first surfaces as an exception from whichever member is called first.
        /// </summary>
        public IJobImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        void IJob.Redo()
        {
            // Holds the converted exception rather than throwing from the catch, so the finally
            // block can log it first and it is thrown only once logging is done.
            Exception Ex = null;

            // The switch is read once per call, so within one call the entry log and the exit log
            // are either both written or both skipped, even if the setting changes while the call
            // is running.
            bool doLogging = ComUtils.EntryExitLogging("IJob");
            try
            {
                // Entry logging sits inside the try, so an exception raised while logging entry is
                // converted and reported through the exit log exactly like a failure of the
                // forwarded call, and the forwarded call is then skipped.
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.Redo");
                }
                IPMSJobRef.redo();
            }
            catch (Exception e)
            {
                // The caller receives whatever ParseException returns, not e itself, so code that
                // catches failures from this wrapper must expect the converted exception type.
                Ex = ComUtils.ParseException(e);
            }
            finally
            {
                // Runs on both success and failure; on success Ex is still null, so the exit log
                // records a clean return.
                if (doLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.Redo", Ex);
                }
            }
            if (Ex != null)
            {
                // Throwing here, after the try/catch/finally, keeps the converted exception from
                // being caught by the catch above and converted a second time.
                throw Ex;
            }
        }

        /// <summary>
        /// Uses the same sequence as Redo; only the log label and the forwarded cancel call differ.
        /// </summary>
        void IJob.Cancel()
        {
            Exception Ex = null;

            bool doLogging = ComUtils.EntryExitLogging("IJob");
            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.Cancel");
                }
                // Returns as soon as the call is made; whether cancellation has taken effect can
                // only be observed later through IsCancelled or Status.
                IPMSJobRef.cancel();
            }
            catch (Exception e)
            {
                Ex = ComUtils.ParseException(e);
            }
            finally
            {
                if (doLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.Cancel", Ex);
                }
            }
            if (Ex != null)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Forwards to enabledMode with no argument; this class keeps no enabled/disabled state of
        /// its own, so IsDisabled always asks the wrapped object again.
        /// </summary>
        void IJob.EnabledMode()
        {
            Exception Ex = null;

            bool doLogging = ComUtils.EntryExitLogging("IJob");
            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.EnabledMode");
                }
                IPMSJobRef.enabledMode();
            }
            catch (Exception e)
            {
                Ex = ComUtils.ParseException(e);
            }
            finally
            {
                if (doLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.EnabledMode", Ex);
                }
            }
            if (Ex != null)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Counterpart of EnabledMode with the same error and logging handling; calling it twice
        /// simply forwards twice, and any rejection comes back as the converted exception.
        /// </summary>
        void IJob.DisabledMode()
        {
            Exception Ex = null;

            bool doLogging = ComUtils.EntryExitLogging("IJob");
            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.DisabledMode");
                }
                IPMSJobRef.disabledMode();
            }
            catch (Exception e)
            {
                Ex = ComUtils.ParseException(e);
            }
            finally
            {
                if (doLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.DisabledMode", Ex);
                }
            }
            if (Ex != null)
            {
                throw Ex;
            }
        }

        string IJob.ID
        {
            get
            {
                Exception Ex = null;
                // The empty initial value is never seen by callers: the out call must assign
                // retVal before returning, and if it throws, the converted exception is thrown
                // before the return is reached.
                string retVal = "";

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.ID");
                    }
                    // A successful call returns whatever getID wrote into retVal, passed on
                    // unchanged, so a null written there would be returned as null.
                    IPMSJobRef.getID(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.ID", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                // Only reached when Ex is null, so the returned value always comes from a
                // completed getID call.
                return retVal;
            }

        }

        string IJob.JobName
        {
            get
            {
                Exception Ex = null;
                string retVal = "";

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.JobName");
                    }
                    // Same out-parameter pattern as ID; the name is handed back as written, with
                    // no trimming or null substitution.
                    IPMSJobRef.getJobName(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.JobName", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

        }

        string IJob.Type
        {
            get
            {
                Exception Ex = null;
                string retVal = "";

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.Type");
                    }
                    // Forwards to getType on the wrapped object, whose string result is returned
                    // unchanged; this member shares only its name with GetType(), which the
                    // logging calls use to read this class's own name and assembly.
                    IPMSJobRef.getType(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.Type", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

        }

        IDataObject IJob.InParameters
        {
            get
            {
                Exception Ex = null;
                // Stays null unless both the pointer call and the wrapping succeed, so a failure
                // leaves nothing half-built to return.
                IDataObject retVal = null;
                // Starts as IntPtr.Zero so the Release call in finally always has a defined value,
                // even when getInParameters throws before writing to it.
                IntPtr tmpRetVal = IntPtr.Zero;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.InParameters");
                    }
                    // Passes the shared ComUtils.IPMSDataObjectGuid field by reference together
                    // with an out pointer; the resulting raw pointer is what the wrapper factory
                    // consumes next.
                    IPMSJobRef.getInParameters(ref ComUtils.IPMSDataObjectGuid, out tmpRetVal);

                    // The string names the kind of wrapper the factory should build for the
                    // pointer; the as cast yields null instead of throwing if the returned wrapper
                    // does not implement IDataObject.
                    retVal = (PureDotnetWrapperFactory.GetPureDotnetWrapperFor(tmpRetVal, "CPMSDataObject") as IDataObject);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.InParameters", Ex);
                    }
                    // Runs after the wrapper has been built from tmpRetVal; moving it ahead of the
                    // factory call would hand the factory a pointer this method had already passed
                    // to Release.
                    ComUtils.Release(tmpRetVal);
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

        }

        /// <summary>
        /// Mirrors InParameters line for line, differing only in calling getOutParameters and in
        /// the log label, so a change to one should usually be made to both.
        /// </summary>
        IDataObject IJob.OutParameters
        {
            get
            {
                Exception Ex = null;
                IDataObject retVal = null;
                IntPtr tmpRetVal = IntPtr.Zero;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.OutParameters");
                    }
                    // Requests the result with the same ComUtils.IPMSDataObjectGuid as
                    // InParameters, so both members produce the same wrapper kind.
                    IPMSJobRef.getOutParameters(ref ComUtils.IPMSDataObjectGuid, out tmpRetVal);

                    retVal = (PureDotnetWrapperFactory.GetPureDotnetWrapperFor(tmpRetVal, "CPMSDataObject") as IDataObject);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.OutParameters", Ex);
                    }
                    ComUtils.Release(tmpRetVal);
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

        }

        JobStatus IJob.Status
        {
            get
            {
                Exception Ex = null;
                // The raw status arrives as an int and is converted only after the call has
                // succeeded and Ex has been checked.
                int retVal = 0;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.Status");
                    }
                    IPMSJobRef.getStatus(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.Status", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                // The cast accepts any integer, including values that match no named JobStatus
                // member; for example, if getStatus writes 7, the caller receives (JobStatus)7 and
                // no exception is raised.
                return (JobStatus)retVal;
            }

        }

        bool IJob.IsDisabled
        {
            get
            {
                Exception Ex = null;
                int retVal = 0;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.IsDisabled");
                    }
                    IPMSJobRef.isDisabled(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.IsDisabled", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                // Any nonzero value counts as true, so 1, -1 and 255 all give true, and only 0
                // gives false.
                return (retVal != 0);
            }

        }

        bool IJob.IsCancelled
        {
            get
            {
                Exception Ex = null;
                int retVal = 0;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.IsCancelled");
                    }
                    IPMSJobRef.isCancelled(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.IsCancelled", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                // Converted with the same nonzero rule as IsDisabled; the flag is read fresh from
                // the wrapped object on every access.
                return (retVal != 0);
            }

        }

        bool IJob.IsHanging
        {
            get
            {
                Exception Ex = null;
                int retVal = 0;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.IsHanging");
                    }
                    IPMSJobRef.isHanging(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.IsHanging", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                // Same zero/nonzero conversion; this class does not interpret the value further or
                // combine it with Status.
                return (retVal != 0);
            }

        }

        int IJob.Progress
        {
            get
            {
                Exception Ex = null;
                int retVal = 0;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.Progress");
                    }
                    IPMSJobRef.getProgress(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.Progress", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                // Returned exactly as getProgress wrote it, with no clamping or range check, so a
                // negative value or one above 100 passes straight through.
                return retVal;
            }

        }

        int IJob.Completion
        {
            get
            {
                Exception Ex = null;
                int retVal = 0;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.Completion");
                    }
                    IPMSJobRef.getCompletion(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.Completion", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                // Like Progress, the integer is passed through untouched; the two are independent
                // calls and are never compared or combined here.
                return retVal;
            }

        }

        int IJob.Priority
        {
            get
            {
                Exception Ex = null;
                int retVal = 0;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.Priority");
                    }
                    IPMSJobRef.getPriority(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.Priority", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

            // The setter does not read the current priority first; value goes straight to
            // setPriority, and any range rule is left to the wrapped object, whose rejection
            // surfaces as the converted exception.
            set
            {
                Exception Ex = null;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        // The getter and the setter log under the same label, "IJob.Priority", so
                        // entry and exit logs cannot tell a read from a write.
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.Priority");
                    }
                    IPMSJobRef.setPriority(value);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.Priority", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
            }


        }

        string IJob.Submitter
        {
            get
            {
                Exception Ex = null;
                string retVal = "";

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.Submitter");
                    }
                    // Read-only here: IJob exposes no setter for the submitter, and the string is
                    // returned as getSubmitter wrote it.
                    IPMSJobRef.getSubmitter(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.Submitter", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

        }

        string IJob.EarliestStartTime
        {
            get
            {
                Exception Ex = null;
                string retVal = "";

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.EarliestStartTime");
                    }
                    // Times are handled as plain strings in both directions; this class neither
                    // parses nor formats them, so their format is whatever the wrapped object
                    // uses.
                    IPMSJobRef.getEarliestStartTime(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.EarliestStartTime", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

            set
            {
                Exception Ex = null;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.EarliestStartTime");
                    }
                    // Forwards the string unchanged, so an empty string or a badly formed time
                    // reaches setEarliestStartTime as is, and any rejection comes back as the
                    // converted exception.
                    IPMSJobRef.setEarliestStartTime(value);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.EarliestStartTime", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
            }


        }

        string IJob.LatestStartTime
        {
            get
            {
                Exception Ex = null;
                string retVal = "";

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.LatestStartTime");
                    }
                    IPMSJobRef.getLatestStartTime(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.LatestStartTime", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

            set
            {
                Exception Ex = null;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.LatestStartTime");
                    }
                    // No check is made here that the latest start time is not before the earliest
                    // one; the two setters are independent forwards.
                    IPMSJobRef.setLatestStartTime(value);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.LatestStartTime", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
            }


        }

        IJobQueue IJob.Queue
        {
            get
            {
                Exception Ex = null;
                IJobQueue retVal = null;
                // Same pointer lifecycle as InParameters: starts at IntPtr.Zero, is written by the
                // out call, wrapped, and then passed to ComUtils.Release in finally.
                IntPtr tmpRetVal = IntPtr.Zero;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.Queue");
                    }
                    // Uses ComUtils.IPMSJobQueueGuid rather than the data object one, matching the
                    // "CPMSJobQueue" wrapper requested on the next step.
                    IPMSJobRef.getQueue(ref ComUtils.IPMSJobQueueGuid, out tmpRetVal);

                    // A new wrapper is requested from the factory on every access, because this
                    // class keeps no reference to an earlier result.
                    retVal = (PureDotnetWrapperFactory.GetPureDotnetWrapperFor(tmpRetVal, "CPMSJobQueue") as IJobQueue);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.Queue", Ex);
                    }
                    // Called on both success and failure, so the pointer is handed to Release even
                    // when the factory or the cast fails.
                    ComUtils.Release(tmpRetVal);
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

        }

        int IJob.RetryCount
        {
            get
            {
                Exception Ex = null;
                int retVal = 0;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.RetryCount");
                    }
                    IPMSJobRef.getRetryCount(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.RetryCount", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                // Passed through unchanged; there is no setter, so the retry count can only be
                // read through this wrapper.
                return retVal;
            }

        }

        int IJob.RetainTime
        {
            get
            {
                Exception Ex = null;
                int retVal = 0;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.RetainTime");
                    }
                    IPMSJobRef.getRetainTime(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.RetainTime", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

            set
            {
                Exception Ex = null;

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.RetainTime");
                    }
                    // Unlike RetryCount, RetainTime is writable; value is forwarded as is, with no
                    // check for zero or negative numbers.
                    IPMSJobRef.setRetainTime(value);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.RetainTime", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
            }


        }

        string IJob.SubmitTime
        {
            get
            {
                Exception Ex = null;
                string retVal = "";

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.SubmitTime");
                    }
                    // Read-only string passed through untouched, like the other time members.
                    IPMSJobRef.getSubmitTime(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.SubmitTime", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

        }

        string IJob.StartTime
        {
            get
            {
                Exception Ex = null;
                string retVal = "";

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.StartTime");
                    }
                    // Returned as getStartTime wrote it; this class adds no placeholder for a job
                    // that has not started yet.
                    IPMSJobRef.getStartTime(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.StartTime", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

        }

        string IJob.StopTime
        {
            get
            {
                Exception Ex = null;
                string retVal = "";

                bool doLogging = ComUtils.EntryExitLogging("IJob");
                try
                {
                    if (doLogging)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IJob.StopTime");
                    }
                    // Last of the read-only time strings, using the same sequence and, like
                    // StartTime, returning the value exactly as getStopTime wrote it.
                    IPMSJobRef.getStopTime(out retVal);
                }
                catch (Exception e)
                {
                    Ex = ComUtils.ParseException(e);
                }
                finally
                {
                    if (doLogging)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IJob.StopTime", Ex);
                    }
                }
                if (Ex != null)
                {
                    throw Ex;
                }
                return retVal;
            }

        }


    }
}
