/*
 * Adapts a wrapped .NET object to the IPMSComponentControlAsync COM interface by forwarding each
 * call to IComponentControlAsync. The four lifecycle calls, initialize, activate, deactivate and
 * shutdown, all have the same shape. Each passes riid and ComUtils.IPMSDataObjectGuid to the GUID
 * check and wraps the raw pointer as a CPMSDataObject through PureDotnetWrapperFactory. It then
 * casts the wrapper to IDataObject and calls the matching inner method, returning nothing to the
 * COM caller. getComponentState reports a from-state and a to-state as plain integers. Each method
 * logs entry and exit only when ComUtils.EntryExitLogging enables tracing for
 * IPMSComponentControlAsync, and converts failures with ComUtils.ParseException before rethrowing
 * them.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.ComponentControl
{
    internal class IPMSComponentControlAsyncImpl : IPMSComponentControlAsync
    {
        private object pureInnerObject;

        public IPMSComponentControlAsyncImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        #region IPMSComponentControlAsync implementation
        /// <summary>
        /// Resolved on every call; an inner object without IComponentControlAsync raises
        /// FailException inside the caller's try, so it is parsed, logged and rethrown like any
        /// other failure.
        /// </summary>
        private IComponentControlAsync IComponentControlAsyncRef
        {
            get
            {
                if (!(pureInnerObject is IComponentControlAsync))
                {
                    throw new FailException(pureInnerObject.GetType().FullName + "does not support Interface IComponentControlAsync");
                }
                return pureInnerObject as IComponentControlAsync;
            }
        }

        public void getComponentState(out int eFromState, out int eToState)
        {
            // Both out values start at 0 because the compiler requires them to be definitely
            // assigned on the path that passes through the catch.
            eFromState = 0;
            eToState = 0;
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentControlAsync");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControlAsync.getComponentState");
                }

                Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl.ComponentState fromState;
                // The inner call returns the target state and supplies the source state through
                // its out parameter; both are cast to their numeric values, so a state member
                // whose value is 3 reaches the COM caller as 3.
                eToState = (int)IComponentControlAsyncRef.GetComponentState(out fromState);
                eFromState = (int)fromState;

            }
            catch (Exception ex)
            {
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControlAsync.getComponentState", localException);
                }
            }

            if (localException != null)
            {
                throw localException;
            }
        }

        /// <summary>
        /// This variant takes no resriid or result pointer, so the caller learns only whether the
        /// call succeeded or threw.
        /// </summary>
        public void deactivate(ref Guid riid, IntPtr pIDataObject)
        {
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentControlAsync");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControlAsync.deactivate");
                }

                // When this check throws, the pointer is never wrapped and the inner Deactivate is
                // not called.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                object localPDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                // A wrapper that is not an IDataObject becomes null through the as cast and is
                // passed on as null rather than rejected here.
                IComponentControlAsyncRef.Deactivate(localPDataObject as IDataObject);
            }
            catch (Exception ex)
            {
                // Kept rather than rethrown at once so the finally block can hand the parsed
                // exception to LogExit.
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControlAsync.deactivate", localException);
                }
            }

            if (localException != null)
            {
                throw localException;
            }
        }

        /// <summary>
        /// Same frame as deactivate, forwarding the wrapped data object to Activate.
        /// </summary>
        public void activate(ref Guid riid, IntPtr pIDataObject)
        {
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentControlAsync");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControlAsync.activate");
                }

                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                object localPDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                IComponentControlAsyncRef.Activate(localPDataObject as IDataObject);
            }
            catch (Exception ex)
            {
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControlAsync.activate", localException);
                }
            }

            if (localException != null)
            {
                throw localException;
            }
        }

        /// <summary>
        /// Same frame as deactivate, forwarding the wrapped data object to Shutdown.
        /// </summary>
        public void shutdown(ref Guid riid, IntPtr pIDataObject)
        {
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentControlAsync");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControlAsync.shutdown");
                }

                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                object localPDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                IComponentControlAsyncRef.Shutdown(localPDataObject as IDataObject);
            }
            catch (Exception ex)
            {
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControlAsync.shutdown", localException);
                }
            }

            if (localException != null)
            {
                throw localException;
            }
        }

        /// <summary>
        /// Same frame, forwarding to Initialize; this class keeps no state between calls and does
        /// not check the order of the four lifecycle calls.
        /// </summary>
        public void initialize(ref Guid riid, IntPtr pIDataObject)
        {
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentControlAsync");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControlAsync.initialize");
                }

                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                object localPDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                IComponentControlAsyncRef.Initialize(localPDataObject as IDataObject);
            }
            catch (Exception ex)
            {
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControlAsync.initialize", localException);
                }
            }

            if (localException != null)
            {
                // The exception rethrown is the one returned by ParseException, which may not be
                // the same object the inner call raised.
                throw localException;
            }
        }
        #endregion
    }
}
