/*
 * Lets COM callers drive a field-service state machine held as a .NET object. Each call re-tests
 * the wrapped object for IFSSystemStateMachine, wraps the incoming command pointer as a
 * CPMSDataObject wrapper and calls the matching method. For IsCommandAllowed, the result is
 * converted to the COM interface named by resriid. Errors are replaced by
 * ComUtils.ParseException's result, logged on exit when tracing is on, and rethrown after that
 * trace.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF;
using Guid = System.Guid;
using IntPtr = System.IntPtr;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.Services.FSF;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Services.FSF
{

    /// <summary>
    /// Pure Dotnet Component for Interface IPMSFSSystemStateMachine.
    /// </summary>
    internal class IPMSFSSystemStateMachineImpl : IPMSFSSystemStateMachine
    {
        #region private-members

        /// <summary>
        /// Wrapped object, re-tested for IFSSystemStateMachine on every access rather than cast
        /// once.
        /// </summary>
        private Object pureInnerObject = null;

        #endregion private-members

        #region internal-properties

        /// <summary>
        /// A failed cast throws FailException inside the calling method's try block, so it is
        /// traced and rethrown like any other failure.
        /// </summary>
        private IFSSystemStateMachine IFSSystemStateMachineRef
        {
            get
            {
                if (!(this.pureInnerObject is IFSSystemStateMachine))
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + "does not support Interface IFSSystemStateMachine");
                }
                return this.pureInnerObject as IFSSystemStateMachine;
            }
        }

        #endregion internal-properties

        #region Constructors

        public IPMSFSSystemStateMachineImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        #endregion Constructors

        #region IPMSFSSystemStateMachine Members

        /// <summary>
        /// Hands a command to the state machine and returns nothing. riid is not read here, and the
        /// tracing switch is looked up under the IFSSystemStateMachine key.
        /// </summary>
        void IPMSFSSystemStateMachine.ManageFieldServiceCommand(ref Guid riid, System.IntPtr pIFSCommand)
        {
            Exception exception = null;
            // check if entry/exit logging is enabled.
            bool isEntryExitLoggingEnabled = ComUtils.EntryExitLogging("IFSSystemStateMachine");

            try
            {
                // Entry traces.
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFSSystemStateMachine.ManageFieldServiceCommand");

                // incomingParameter evaluation
                Object pIFSCommand1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIFSCommand, "CPMSDataObject");

                // The 'as' cast yields null when the wrapper is not an IDataObject, so the state
                // machine may receive a null command.
                this.IFSSystemStateMachineRef.ManageFieldServiceCommand(pIFSCommand1 as IDataObject);

            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                //  Exit traces
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFSSystemStateMachine.ManageFieldServiceCommand", exception);
            }
            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// riid is passed to CheckGUIDAndThrowException with IPMSDataObjectGuid before the command
        /// is wrapped, while resriid only picks the interface of the returned object.
        /// </summary>
        void IPMSFSSystemStateMachine.IsCommandAllowed(ref Guid riid, System.IntPtr pIFSCommand, ref Guid resriid, out System.IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            Object returnvalue = null;
            Exception exception = null;
            // check if entry/exit logging is enabled.
            bool isEntryExitLoggingEnabled = ComUtils.EntryExitLogging("IPMSFSSystemStateMachine");

            try
            {
                // Entry traces.
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFSSystemStateMachine.IsCommandAllowed");

                // incomingParameter evaluation
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Runs only after the GUID check, so a check that throws means no wrapper is
                // built.
                Object pIFSCommand1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIFSCommand, "CPMSDataObject");

                returnvalue = this.IFSSystemStateMachineRef.IsCommandAllowed(pIFSCommand1 as IDataObject);
                // Writes the converted result through ppIResult; it stays zero if the check, the
                // call or this conversion throws.
                ComUtils.returnPureAsRequestedCOMInterface(returnvalue, resriid, ref ppIResult);

            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                //  Exit traces
                if (isEntryExitLoggingEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFSSystemStateMachine.IsCommandAllowed", exception);
            }
            if (exception != null)
            {
                throw exception;
            }
        }
        #endregion IPMSFSSystemStateMachine Members
    }

}
