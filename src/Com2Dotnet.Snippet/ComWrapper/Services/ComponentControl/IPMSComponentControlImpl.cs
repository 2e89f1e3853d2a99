/*
 * Adapts a wrapped .NET object to the IPMSComponentControl COM interface by forwarding each call
 * to IComponentControl. initialize, activate, deactivate and shutdown each pass riid and
 * ComUtils.IPMSDataObjectGuid to the GUID check and wrap the incoming pointer as a CPMSDataObject
 * through PureDotnetWrapperFactory. Each then calls the inner method with the wrapper as
 * IDataObject. The object that method returns goes back through ppIResult as the interface named
 * by resriid. getComponentState returns the current state as an integer. Tracing is switched per
 * call by ComUtils.EntryExitLogging, and exceptions are converted by ComUtils.ParseException,
 * logged on exit, then rethrown.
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
    internal class IPMSComponentControlImpl : IPMSComponentControl
    {
        private object pureInnerObject;

        public IPMSComponentControlImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        #region IPMSComponentControl implementation
        /// <summary>
        /// Checked each time it is read; when the stored object does not implement
        /// IComponentControl the FailException is raised inside the caller's try and goes through
        /// the same parse, log and rethrow path.
        /// </summary>
        private IComponentControl IComponentControlRef
        {
            get
            {
                if (!(pureInnerObject is IComponentControl))
                {
                    throw new FailException(pureInnerObject.GetType().FullName + "does not support Interface IComponentControl");
                }
                return pureInnerObject as IComponentControl;
            }
        }

        public void getComponentState(out int eCurrentState)
        {
            eCurrentState = 0;
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentControl");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControl.getComponentState");
                }

                // The state returned by the inner object is cast to its numeric value because the
                // COM signature carries an int.
                eCurrentState = (int)IComponentControlRef.GetComponentState();
            }
            catch (Exception ex)
            {
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControl.getComponentState", localException);
                }
            }

            if (localException != null)
            {
                throw localException;
            }
        }

        /// <summary>
        /// The data object arrives as the interface identified by riid and the result leaves as the
        /// interface identified by resriid; the two GUIDs are independent, and only riid goes
        /// through the GUID check here.
        /// </summary>
        public void deactivate(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult)
        {
            // Stays IntPtr.Zero unless returnPureAsRequestedCOMInterface writes it, so a failure
            // at any earlier step leaves no result pointer.
            ppIResult = IntPtr.Zero;
            object outResult = null;
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentControl");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControl.deactivate");
                }

                // When this check throws, the pointer is not wrapped and the inner Deactivate does
                // not run.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                object localPDataSet = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataSet, "CPMSDataObject");

                // The as cast means a wrapper lacking IDataObject reaches Deactivate as null; the
                // returned object is kept in outResult for conversion.
                outResult = IComponentControlRef.Deactivate(localPDataSet as IDataObject);
                // Turns the .NET result into the COM interface named by resriid and writes it
                // through ppIResult; it must follow the inner call because it consumes that call's
                // return value.
                ComUtils.returnPureAsRequestedCOMInterface(outResult, resriid, ref ppIResult);
            }
            catch (Exception ex)
            {
                // Storing the parsed exception lets the finally block pass it to LogExit, so the
                // exit record shows whether the call failed.
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControl.deactivate", localException);
                }
            }

            if (localException != null)
            {
                throw localException;
            }
        }

        /// <summary>
        /// Same steps as deactivate, forwarding to Activate and returning its result through
        /// ppIResult.
        /// </summary>
        public void activate(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            object outResult = null;
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentControl");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControl.activate");
                }

                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                object localPDataSet = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataSet, "CPMSDataObject");

                outResult = IComponentControlRef.Activate(localPDataSet as IDataObject);
                ComUtils.returnPureAsRequestedCOMInterface(outResult, resriid, ref ppIResult);
            }
            catch (Exception ex)
            {
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControl.activate", localException);
                }
            }

            if (localException != null)
            {
                throw localException;
            }
        }

        /// <summary>
        /// Same steps as deactivate, forwarding to Shutdown and returning its result through
        /// ppIResult.
        /// </summary>
        public void shutdown(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            object outResult = null;
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentControl");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControl.shutdown");
                }

                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                object localPDataSet = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataSet, "CPMSDataObject");

                outResult = IComponentControlRef.Shutdown(localPDataSet as IDataObject);
                ComUtils.returnPureAsRequestedCOMInterface(outResult, resriid, ref ppIResult);
            }
            catch (Exception ex)
            {
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControl.shutdown", localException);
                }
            }

            if (localException != null)
            {
                throw localException;
            }
        }

        /// <summary>
        /// Same steps, forwarding to Initialize; this wrapper keeps no state between calls and does
        /// not check the order of lifecycle calls.
        /// </summary>
        public void initialize(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            object outResult = null;
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentControl");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControl.initialize");
                }

                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                object localPDataSet = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataSet, "CPMSDataObject");

                outResult = IComponentControlRef.Initialize(localPDataSet as IDataObject);
                ComUtils.returnPureAsRequestedCOMInterface(outResult, resriid, ref ppIResult);
            }
            catch (Exception ex)
            {
                localException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentControl.initialize", localException);
                }
            }

            if (localException != null)
            {
                // Rethrown only after tracing has finished; the caller receives the ParseException
                // result.
                throw localException;
            }
        }
        #endregion
    }
}
