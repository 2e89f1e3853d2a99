/*
 * Exposes an ITaskControlAsync implementation through the IPMSTaskControlAsync interface,
 * translating each call: TaskState results become ints, and the task, dataset and context pointers
 * become IDataObject wrappers. Each of the six methods has the same shape: read the logging
 * switch, log entry, resolve the inner interface through ITaskControlAsyncRef, make the call,
 * convert any exception with ComUtils.ParseException and hold it, log exit with that exception,
 * then rethrow it. Because the cast happens on each call, an inner object without
 * ITaskControlAsync makes every method fail with FailException instead of failing at construction.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.ComponentControl
{
    internal class IPMSTaskControlAsyncImpl : IPMSTaskControlAsync
    {
        /// <summary>
        /// Pure COM object inner object
        /// </summary>
        private Object pureInnerObject;

        /// <summary>
        /// Construct pure COM object "CPMSTaskControlAsync" related wrapper method.
        /// </summary>
        /// <param name="passedObject">the pure COM object to be wrapped.</param>
        public IPMSTaskControlAsyncImpl(Object passedObject)
        {
            // Stored as given; support for ITaskControlAsync is checked only when a method runs.
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Re-cast on every access; the FailException for a missing interface is caught by the
        /// calling method, logged and rethrown like a failure from the inner call itself.
        /// </summary>
        private ITaskControlAsync ITaskControlAsyncRef
        {
            get
            {
                ITaskControlAsync innerObject = this.pureInnerObject as ITaskControlAsync;
                if (innerObject == null)
                {
                    throw new Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + "does not support Interface ITaskControlAsync");
                }
                return innerObject;
            }
        }

        #region Supported Methods

        void IPMSTaskControlAsync.getTaskState(out int fromState, out int taskState)
        {
            // Assigned up front because the assignments inside the try are not definite along the
            // path through the catch, which still reaches the end of the method.
            fromState = 0;
            taskState = 0;
            // Declaration of local variables
            Exception lastException = null;
            bool isLogging = ComUtils.EntryExitLogging("IPMSTaskControlAsync");
            #region [Method Body]
            try
            {
                if (isLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.getTaskState");
                }
                // call the pure .NET implementation
                TaskState local_fromState = default(TaskState);
                // GetTaskState returns the current state and reports the state it came from
                // through its out argument; both TaskState values are cast to their underlying
                // int. If the call throws, neither output is reassigned and both stay zero.
                taskState = (int)(ITaskControlAsyncRef.GetTaskState(out local_fromState));
                fromState = (int)(local_fromState);
            }
            catch (Exception exc)
            {
                // Any failure, including FailException from ITaskControlAsyncRef, is converted
                // here and held until the exit log is written.
                lastException = ComUtils.ParseException(exc);
            }
            #endregion
            finally
            {
                if (isLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.getTaskState", lastException);
                }
            }
            // The caller receives the ParseException result, not the original exception.
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Forwards to StopTask with no arguments; the only outcome reported back is an exception,
        /// if one occurs.
        /// </summary>
        void IPMSTaskControlAsync.stopTask()
        {
            // Declaration of local variables
            Exception lastException = null;
            bool isLogging = ComUtils.EntryExitLogging("IPMSTaskControlAsync");
            #region [Method Body]
            try
            {
                if (isLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.stopTask");
                }
                // call the pure .NET implementation
                ITaskControlAsyncRef.StopTask();
            }
            catch (Exception exc)
            {
                lastException = ComUtils.ParseException(exc);
            }
            #endregion
            finally
            {
                if (isLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.stopTask", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Forwards to Resume with no arguments; like stopTask, a failure comes back only as the
        /// rethrown converted exception.
        /// </summary>
        void IPMSTaskControlAsync.resume()
        {
            // Declaration of local variables
            Exception lastException = null;
            bool isLogging = ComUtils.EntryExitLogging("IPMSTaskControlAsync");
            #region [Method Body]
            try
            {
                if (isLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.resume");
                }
                // call the pure .NET implementation
                ITaskControlAsyncRef.Resume();
            }
            catch (Exception exc)
            {
                lastException = ComUtils.ParseException(exc);
            }
            #endregion
            finally
            {
                if (isLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.resume", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Forwards to Suspend with no arguments; like stopTask, a failure comes back only as the
        /// rethrown converted exception.
        /// </summary>
        void IPMSTaskControlAsync.suspend()
        {
            // Declaration of local variables
            Exception lastException = null;
            bool isLogging = ComUtils.EntryExitLogging("IPMSTaskControlAsync");
            #region [Method Body]
            try
            {
                if (isLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.suspend");
                }
                // call the pure .NET implementation
                ITaskControlAsyncRef.Suspend();
            }
            catch (Exception exc)
            {
                lastException = ComUtils.ParseException(exc);
            }
            #endregion
            finally
            {
                if (isLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.suspend", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Each pointer arrives with the interface id before it: riid1 with task, riid2 with
        /// dataset, riid3 with context. After the ids are checked, PureDotnetWrapperFactory wraps
        /// each pointer as a CPMSDataObject and the result is cast to IDataObject; a result of
        /// another type raises InvalidCastException, which the catch handles like any other
        /// failure.
        /// </summary>
        void IPMSTaskControlAsync.executeTask(ref Guid riid1, IntPtr task, ref Guid riid2, IntPtr dataset, ref Guid riid3, IntPtr context)
        {
            // Declaration of local variables
            Exception lastException = null;
            bool isLogging = ComUtils.EntryExitLogging("IPMSTaskControlAsync");
            #region [Method Body]
            try
            {
                if (isLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.executeTask");
                }
                // All three ids are checked against IPMSDataObjectGuid before any pointer is
                // wrapped, so a failing check on, say, riid2 stops the call before task is
                // converted and before ExecuteTask is reached.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                // check for illegal parameters.
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);
                // check for illegal parameters.
                ComUtils.CheckGUIDAndThrowException(riid3, ComUtils.IPMSDataObjectGuid);
                // check for illegal parameters.
                IDataObject pure_task = (IDataObject)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(task, "CPMSDataObject");
                // convert IPMSDataObject interface to pure .NET recent defintion.
                // convert IPMSDataObject interface to pure .NET recent defintion.
                IDataObject pure_dataset = (IDataObject)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataset, "CPMSDataObject");
                // convert IPMSDataObject interface to pure .NET recent defintion.
                // convert IPMSDataObject interface to pure .NET recent defintion.
                IDataObject pure_context = (IDataObject)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(context, "CPMSDataObject");
                // convert IPMSDataObject interface to pure .NET recent defintion.
                // call the pure .NET implementation
                ITaskControlAsyncRef.ExecuteTask(pure_task, pure_dataset, pure_context);
            }
            catch (Exception exc)
            {
                // As in the other methods, the converted exception is held so the exit log records
                // it before the rethrow.
                lastException = ComUtils.ParseException(exc);
            }
            #endregion
            finally
            {
                if (isLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.executeTask", lastException);
                }
            }
            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Same checks and conversions as executeTask, in the same order, but the wrapped objects
        /// are passed to ValidateTask.
        /// </summary>
        void IPMSTaskControlAsync.validateTask(ref Guid riid1, IntPtr task, ref Guid riid2, IntPtr dataset, ref Guid riid3, IntPtr context)
        {
            // Declaration of local variables
            Exception lastException = null;
            bool isLogging = ComUtils.EntryExitLogging("IPMSTaskControlAsync");
            #region [Method Body]
            try
            {
                if (isLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.validateTask");
                }
                // Order as in executeTask: id checks first, then wrapping, then resolving the
                // inner interface, so a failing id check is reported even when the inner object
                // lacks ITaskControlAsync.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
                // check for illegal parameters.
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);
                // check for illegal parameters.
                ComUtils.CheckGUIDAndThrowException(riid3, ComUtils.IPMSDataObjectGuid);
                // check for illegal parameters.
                IDataObject pure_task = (IDataObject)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(task, "CPMSDataObject");
                // convert IPMSDataObject interface to pure .NET recent defintion.
                // convert IPMSDataObject interface to pure .NET recent defintion.
                IDataObject pure_dataset = (IDataObject)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataset, "CPMSDataObject");
                // convert IPMSDataObject interface to pure .NET recent defintion.
                // convert IPMSDataObject interface to pure .NET recent defintion.
                IDataObject pure_context = (IDataObject)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(context, "CPMSDataObject");
                // convert IPMSDataObject interface to pure .NET recent defintion.
                // call the pure .NET implementation
                ITaskControlAsyncRef.ValidateTask(pure_task, pure_dataset, pure_context);
            }
            catch (Exception exc)
            {
                lastException = ComUtils.ParseException(exc);
            }
            #endregion
            finally
            {
                if (isLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskControlAsync.validateTask", lastException);
                }
            }
            // Exit logging runs before the rethrow below, whether the call succeeded or failed.
            if (lastException != null)
            {
                throw lastException;
            }
        }

        #endregion
    }
}
