/*
 * Exposes a .NET patient session manager to COM callers through IPMSSessionManager. It unwraps
 * incoming COM data objects, forwards them to the inner object's IPatientSessionManager methods,
 * and hands the result back as whichever COM interface the caller asked for. Both methods run the
 * same sequence: read the logging switch, log entry, check each interface id, unwrap, call,
 * convert the result, then log exit and rethrow. Any exception is first passed through
 * ComUtils.ParseException and held until the finally block has logged it, so the exit log records
 * the failure before it leaves the method.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Interfaces;
using Zentevik.EvvaVex.Public.Interfaces.Applications.WorkflowManager;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Applications.WorkflowManager;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Applications.WorkflowManager
{
    /// <summary>
    /// Holds one inner object given at construction and checks its interface on every call rather
    /// than in the constructor.
    /// </summary>
    class IPMSSessionManagerImpl : IPMSSessionManager
    {
        private Object pureInnerObject;
        public IPMSSessionManagerImpl(Object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IPatientSessionManager IPatientSessionManagerRef
        {
            get
            {
                // The FailException is thrown inside the calling method's try block, so it takes
                // the same ParseException, exit-log and rethrow path as any other error.
                if (!(this.pureInnerObject is IPatientSessionManager))
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + "does not support Interface IPatientSessionManager");
                }
                return this.pureInnerObject as IPatientSessionManager;
            }
        }

        public void startWorklist(ref System.Guid startWorklistRiid, IntPtr startWorklist, ref System.Guid sessionControlResultRiid, out IntPtr sessionControlResult)
        {
            // Gives the out pointer a definite value on every path, including the one that ends in
            // the rethrow at the bottom.
            sessionControlResult = IntPtr.Zero;
            Exception exceptionToThrow = null;
            // The switch is read once per call and reused in finally, so entry and exit logging
            // stay paired for the call.
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSSessionManager");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSSessionManager.startWorklist");
                }

                ComUtils.CheckGUIDAndThrowException(startWorklistRiid, ComUtils.IPMSDataObjectGuid);
                // The raw COM pointer becomes its .NET wrapper under the class name
                // CPMSDataObject, and the 'as IDataObject' cast on the next line passes null on if
                // that wrapper does not implement IDataObject.
                object startWorklistObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(startWorklist, "CPMSDataObject");
                object IPMSSessionControlResultResult = IPatientSessionManagerRef.StartWorklist(startWorklistObject as IDataObject);

                // sessionControlResultRiid is not checked against a fixed id here; it only tells
                // ComUtils which interface to hand back in sessionControlResult.
                ComUtils.returnPureAsRequestedCOMInterface(IPMSSessionControlResultResult, sessionControlResultRiid, ref sessionControlResult);
            }
            catch (Exception e)
            {
                // Storing the exception instead of throwing it lets finally log the converted
                // exception before it propagates.
                exceptionToThrow = ComUtils.ParseException(e);
            }

            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSSessionManager.startWorklist", exceptionToThrow);
                }
            }

            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }

        public void startPatientSession(ref System.Guid clinicalContextRiid, IntPtr clinicalContext, ref System.Guid selectionConstraintRiid, IntPtr selectionConstraint, ref System.Guid taskToStartRiid, IntPtr taskToStart, ref System.Guid sessionControlResultRiid, out IntPtr sessionControlResult)
        {
            sessionControlResult = IntPtr.Zero;
            Exception exceptionToThrow = null;
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSSessionManager");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSSessionManager.startPatientSession");
                }
                // The three inputs are each checked and unwrapped in turn, and StartPatientSession
                // runs only after all of them are done.
                ComUtils.CheckGUIDAndThrowException(clinicalContextRiid, ComUtils.IPMSDataObjectGuid);
                object pureclinicalContext = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(clinicalContext, "CPMSDataObject");

                ComUtils.CheckGUIDAndThrowException(selectionConstraintRiid, ComUtils.IPMSDataObjectGuid);
                object pureselectionConstraint = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(selectionConstraint, "CPMSDataObject");

                ComUtils.CheckGUIDAndThrowException(taskToStartRiid, ComUtils.IPMSDataObjectGuid);
                object puretaskToStart = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(taskToStart, "CPMSDataObject");

                // Each wrapper reaches StartPatientSession through an 'as IDataObject' cast, so
                // one that is not an IDataObject arrives as null.
                Object pureSessionControlResult = IPatientSessionManagerRef.StartPatientSession(pureclinicalContext as IDataObject, pureselectionConstraint as IDataObject, puretaskToStart as IDataObject);

                ComUtils.returnPureAsRequestedCOMInterface(pureSessionControlResult, sessionControlResultRiid, ref sessionControlResult);
            }
            catch (Exception e)
            {
                exceptionToThrow = ComUtils.ParseException(e);
            }
            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSSessionManager.startPatientSession", exceptionToThrow);
                }
            }

            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }
    }
}
