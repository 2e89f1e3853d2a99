/*
 * Exposes the inner object's ITaskConfig.TaskTypes through the IPMSTaskConfig interface, handing
 * it back as whichever interface the caller requests by id. Its single method runs optional entry
 * logging, the call through ITaskConfigRef, conversion of the result, capture of any exception,
 * exit logging, and a rethrow once logging is done.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.ComponentControl
{
    internal class IPMSTaskConfigImpl : IPMSTaskConfig
    {
        /// <summary>
        /// Pure COM object inner object
        /// </summary>
        private Object pureInnerObject;

        /// <summary>
        /// Construct pure COM object "CPMSTaskConfig" related wrapper method.
        /// </summary>
        /// <param name="passedObject">the pure COM object to be wrapped.</param>
        public IPMSTaskConfigImpl(Object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Casts the inner object on every access and throws FailException naming the object's type
        /// when it lacks ITaskConfig; the calling method catches, logs and rethrows that exception
        /// like any other failure.
        /// </summary>
        private ITaskConfig ITaskConfigRef
        {
            get
            {
                ITaskConfig innerObject = this.pureInnerObject as ITaskConfig;
                if (innerObject == null)
                {
                    throw new Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + "does not support Interface ITaskConfig");
                }
                return innerObject;
            }
        }

        #region Supported Methods

        void IPMSTaskConfig.getTaskTypes(ref Guid resriid, out IntPtr ppIResult)
        {
            // initialize the out parameters.
            ppIResult = IntPtr.Zero;
            // Declaration of local variables
            object pureResult = null;
            Exception lastException = null;
            // Read once per call, so a call that logs its entry also logs its exit.
            bool isLogging = ComUtils.EntryExitLogging("IPMSTaskConfig");
            #region [Method Body]
            try
            {
                if (isLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskConfig.getTaskTypes");
                }
                // call the pure .NET implementation
                pureResult = ITaskConfigRef.TaskTypes;
                // The requested interface id and the result go to
                // ComUtils.returnPureAsRequestedCOMInterface, which fills ppIResult; if anything
                // before or inside it throws, ppIResult keeps the IntPtr.Zero it was given at the
                // start.
                ComUtils.returnPureAsRequestedCOMInterface(pureResult, resriid, ref ppIResult);
            }
            catch (Exception exc)
            {
                // The converted exception is held rather than thrown, so the finally block can
                // pass it to the exit log first.
                lastException = ComUtils.ParseException(exc);
            }
            #endregion
            finally
            {
                if (isLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSTaskConfig.getTaskTypes", lastException);
                }
            }
            // Rethrown only after the exit log, so the caller still sees the failure.
            if (lastException != null)
            {
                throw lastException;
            }
        }
        #endregion
    }
}
