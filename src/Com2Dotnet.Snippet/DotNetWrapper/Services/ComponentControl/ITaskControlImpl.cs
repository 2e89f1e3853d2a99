/*
 * Adapts a COM task-control object to the .NET ITaskControl interface, so callers can stop,
 * resume, suspend, execute and validate tasks and read the task state. Every member follows the
 * same sequence: read the "ITaskControl" entry/exit logging flag, log entry, turn any IDataObject
 * arguments into raw interface pointers, call the COM method, and wrap the returned pointer as a
 * "CPMSDataObject" through PureDotnetWrapperFactory. A finally block then logs exit and releases
 * every raw pointer. Exceptions are converted by ComUtils.ParseException and rethrown only after
 * that cleanup, so the caller sees the error after logging and release have happened.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Services.ComponentControl
{
    internal class ITaskControlImpl : ITaskControl
    {
        /// <summary>
        /// Holds the object passed to the constructor unchanged; it is only read through
        /// IPMSTaskControlRef.
        /// </summary>
        private object comExternObject;

        public ITaskControlImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>
        /// The as cast gives null when the stored object does not implement IPMSTaskControl; a call
        /// through null then throws inside the caller's try and reaches ComUtils.ParseException
        /// like any COM failure.
        /// </summary>
        private IPMSTaskControl IPMSTaskControlRef 
        {
            get { return comExternObject as IPMSTaskControl; }
        }

        #region ITaskControl Members

        public IDataObject StopTask()
        {
            IDataObject taskStopped = null;
            // Starts at IntPtr.Zero so the finally block has a defined value to pass to Release if
            // stopTask throws before assigning the out parameter.
            IntPtr taskStoppedTemp = IntPtr.Zero;
            Exception pureComParsedException = null;

            // The flag is read once, before the try, so the entry and exit log calls for this
            // invocation are both made or both skipped.
            bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("ITaskControl");
            try
            {
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ITaskControl.StopTask");
                }

                // The data-object GUID is passed by ref next to the out pointer, the same
                // GUID-plus-pointer pairing used for every pointer in ExecuteTask.
                IPMSTaskControlRef.stopTask(ref ComUtils.IPMSDataObjectGuid, out taskStoppedTemp);

                // The as cast yields null rather than throwing if the factory's wrapper does not
                // implement IDataObject.
                taskStopped = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(taskStoppedTemp, "CPMSDataObject") as IDataObject;
            }
            catch (Exception exception)
            {
                pureComParsedException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ITaskControl.StopTask", pureComParsedException);
                }
                // The raw pointer is released on both success and failure; what the caller
                // receives is the wrapper built from it.
                ComUtils.Release(taskStoppedTemp);
            }
            // Rethrowing here instead of inside catch lets LogExit receive the parsed exception
            // and the pointer be released first; the caller gets the parsed exception, not the
            // original one.
            if (pureComParsedException != null)
            {
                throw pureComParsedException;
            }
            return taskStopped;
        }

        /// <summary>
        /// Same sequence as StopTask, calling the COM resume method and wrapping its result.
        /// </summary>
        public IDataObject Resume()
        {
            IDataObject resumedTask = null;
            IntPtr resumedTaskTemp = IntPtr.Zero;
            Exception pureComParsedException = null;

            bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("ITaskControl");
            try
            {
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ITaskControl.Resume");
                }

                IPMSTaskControlRef.resume(ref ComUtils.IPMSDataObjectGuid, out resumedTaskTemp);

                resumedTask = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(resumedTaskTemp, "CPMSDataObject") as IDataObject;
            }
            catch (Exception exception)
            {
                pureComParsedException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ITaskControl.Resume", pureComParsedException);
                }
                ComUtils.Release(resumedTaskTemp);
            }
            if (pureComParsedException != null)
            {
                throw pureComParsedException;
            }
            return resumedTask;
        }

        /// <summary>
        /// Same sequence as StopTask, calling the COM suspend method and wrapping its result.
        /// </summary>
        public IDataObject Suspend()
        {
            IDataObject suspendedTask = null;
            IntPtr suspendedTaskTemp = IntPtr.Zero;
            Exception pureComParsedException = null;

            bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("ITaskControl");
            try
            {
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ITaskControl.Suspend");
                }

                IPMSTaskControlRef.suspend(ref ComUtils.IPMSDataObjectGuid, out suspendedTaskTemp);

                suspendedTask = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(suspendedTaskTemp, "CPMSDataObject") as IDataObject;
            }
            catch (Exception exception)
            {
                pureComParsedException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ITaskControl.Suspend", pureComParsedException);
                }
                ComUtils.Release(suspendedTaskTemp);
            }
            if (pureComParsedException != null)
            {
                throw pureComParsedException;
            }
            return suspendedTask;
        }

        /// <summary>
        /// Converts the three managed arguments to raw data-object pointers, passes them to the COM
        /// executeTask method, and wraps the returned pointer.
        /// </summary>
        public IDataObject ExecuteTask(IDataObject task, IDataObject dataset, IDataObject context)
        {
            IDataObject returnObject = null;
            IntPtr taskTemp = IntPtr.Zero;
            IntPtr datasetTemp = IntPtr.Zero;
            IntPtr contextTemp = IntPtr.Zero;
            IntPtr executedTaskTemp = IntPtr.Zero;
            Exception pureComParsedException = null;

            bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("ITaskControl");
            try
            {
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ITaskControl.ExecuteTask");
                }

                // Fills taskTemp by ref. If this conversion throws, the later pointers stay
                // IntPtr.Zero and the COM call is skipped.
                ComUtils.returnPureAsRequestedCOMInterface(task, ComUtils.IPMSDataObjectGuid, ref taskTemp);

                ComUtils.returnPureAsRequestedCOMInterface(dataset, ComUtils.IPMSDataObjectGuid, ref datasetTemp);

                ComUtils.returnPureAsRequestedCOMInterface(context, ComUtils.IPMSDataObjectGuid, ref contextTemp);

                // Each pointer argument is preceded by the data-object GUID by ref; the fourth
                // GUID goes with the out pointer for the result.
                IPMSTaskControlRef.executeTask(ref ComUtils.IPMSDataObjectGuid, taskTemp, ref ComUtils.IPMSDataObjectGuid, datasetTemp, ref ComUtils.IPMSDataObjectGuid, contextTemp, ref ComUtils.IPMSDataObjectGuid, out executedTaskTemp);

                returnObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(executedTaskTemp, "CPMSDataObject") as IDataObject;

            }
            catch (Exception exception)
            {
                pureComParsedException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ITaskControl.ExecuteTask", pureComParsedException);
                }
                // All four pointers go to Release, including any still at IntPtr.Zero because an
                // earlier step failed.
                ComUtils.Release(taskTemp);
                ComUtils.Release(contextTemp);
                ComUtils.Release(datasetTemp);
                ComUtils.Release(executedTaskTemp);
            }
            if (pureComParsedException != null)
            {
                throw pureComParsedException;
            }
            return returnObject;
        }

        /// <summary>
        /// Same shape as ExecuteTask, except it calls the COM validateTask method; its arguments
        /// and cleanup are identical.
        /// </summary>
        public IDataObject ValidateTask(IDataObject task, IDataObject dataset, IDataObject context)
        {
            IDataObject returnObject = null;
            IntPtr taskTemp = IntPtr.Zero;
            IntPtr datasetTemp = IntPtr.Zero;
            IntPtr contextTemp = IntPtr.Zero;
            IntPtr validatedTaskTemp = IntPtr.Zero;
            Exception pureComParsedException = null;

            bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("ITaskControl");
            try
            {
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ITaskControl.ValidateTask");
                }

                ComUtils.returnPureAsRequestedCOMInterface(task, ComUtils.IPMSDataObjectGuid, ref taskTemp);

                ComUtils.returnPureAsRequestedCOMInterface(dataset, ComUtils.IPMSDataObjectGuid, ref datasetTemp);

                ComUtils.returnPureAsRequestedCOMInterface(context, ComUtils.IPMSDataObjectGuid, ref contextTemp);

                IPMSTaskControlRef.validateTask(ref ComUtils.IPMSDataObjectGuid, taskTemp, ref ComUtils.IPMSDataObjectGuid, datasetTemp, ref ComUtils.IPMSDataObjectGuid, contextTemp, ref ComUtils.IPMSDataObjectGuid, out validatedTaskTemp);

                returnObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(validatedTaskTemp, "CPMSDataObject") as IDataObject;

            }
            catch (Exception exception)
            {
                pureComParsedException = ComUtils.ParseException(exception);
            }
            finally
            {
                if (entryExitLoggingEnabled)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ITaskControl.ValidateTask", pureComParsedException);
                }
                ComUtils.Release(taskTemp);
                ComUtils.Release(contextTemp);
                ComUtils.Release(datasetTemp);
                ComUtils.Release(validatedTaskTemp);
            }
            if (pureComParsedException != null)
            {
                throw pureComParsedException;
            }
            return returnObject;
        }

        public TaskState TaskState
        {
            get
            {
                Exception pureComParsedException = null;

                // Stays 0 only until the COM call succeeds; on failure the parsed exception is
                // thrown and this value is never returned.
                TaskState taskState = 0;
                int taskStateTemp = 0;
                bool entryExitLoggingEnabled = ComUtils.EntryExitLogging("ITaskControl");
                try
                {
                    if (entryExitLoggingEnabled)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "ITaskControl.TaskState");
                    }

                    IPMSTaskControlRef.getTaskState(out taskStateTemp);

                    // An int-to-enum cast does no range check. If the COM side reports 7 and
                    // TaskState has no member with that value, the property still returns
                    // (TaskState)7.
                    taskState = (TaskState)taskStateTemp;
                }
                catch (Exception exception)
                {
                    pureComParsedException = ComUtils.ParseException(exception);
                }
                finally
                {
                    if (entryExitLoggingEnabled)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "ITaskControl.TaskState", pureComParsedException);
                    }
                }
                if (pureComParsedException != null)
                {
                    throw pureComParsedException;
                }
                return taskState;
            }
        }

        #endregion
    }
}
