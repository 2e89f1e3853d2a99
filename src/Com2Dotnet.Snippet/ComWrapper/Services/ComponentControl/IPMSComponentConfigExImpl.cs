/*
 * Exposes a wrapped .NET object through the IPMSComponentConfigEx COM interface, with one call,
 * getDetails, that forwards to IComponentConfig.GetDetails. The incoming data-object pointer is
 * wrapped by PureDotnetWrapperFactory. The inner result goes back to the caller as the interface
 * named by resriid. Any failure is converted by ComUtils.ParseException, passed to LogExit when
 * tracing is on, and then rethrown.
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
    internal class IPMSComponentConfigExImpl : IPMSComponentConfigEx
    {
        private object pureInnerObject;

        public IPMSComponentConfigExImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        #region IPMSComponentConfig implementation
        /// <summary>
        /// Resolved on each access; an inner object without IComponentConfig raises FailException,
        /// which getDetails catches and reports like any other failure.
        /// </summary>
        private IComponentConfig IComponentConfigRef
        {
            get
            {
                if (!(pureInnerObject is IComponentConfig))
                {
                    throw new FailException(pureInnerObject.GetType().FullName + "does not support Interface IComponentConfig");
                }
                return pureInnerObject as IComponentConfig;
            }
        }

        public void getDetails(ref Guid riid, IntPtr details, ref Guid resriid, out IntPtr ppIResult)
        {
            // Set before the try so the out pointer is definitely assigned on the path through the
            // catch; it stays zero unless returnPureAsRequestedCOMInterface writes it.
            ppIResult = IntPtr.Zero;
            object outResult = null;
            Exception localException = null;

            bool biEntryExitTraceSetting = ComUtils.EntryExitLogging("IPMSComponentConfig");
            try
            {
                if (biEntryExitTraceSetting)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getDetails");
                }

                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object localDetails = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(details, "CPMSDataObject");
                // The as cast yields null when the wrapper is not an IDataObject, and that null is
                // what GetDetails receives.
                outResult = IComponentConfigRef.GetDetails(localDetails as IDataObject);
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
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getDetails", localException);
                }
            }

            if (localException != null)
            {
                // Rethrown after the finally block so LogExit has already seen it; the caller gets
                // the ParseException result.
                throw localException;
            }
        }
        #endregion
    }
}
