/*
 * Exposes a COM session manager object to .NET callers as an IPatientSessionManager by forwarding
 * calls through a typed cast of the stored object. StartWorklist and StartPatientSession follow
 * the same pattern. They log entry when logging is enabled, convert each IDataObject argument to a
 * raw COM interface pointer, make the COM call and wrap the returned pointer back into an
 * IDataObject. Exit logging and the release of every pointer happen in a finally block. Any
 * failure is turned by ComUtils.ParseException into the exception that is rethrown, and only after
 * logging and cleanup have run.
 */
#region Using namespaces ...

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using System;
using System.Collections.Generic;
using Com = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Zentevik.EvvaVex.Public.Interfaces.Applications.WorkflowManager;

#endregion Using namespaces ...

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Applications.WorkflowManager
{
    /// <summary>
    /// Image Manager
    /// Workflow Performer Extention
    /// </summary>
    /// 
    public class IPatientSessionManagerImpl : IPatientSessionManager
    {
        #region Private data members

        /// <summary>
        /// Used for storing the reference of the COM Object.
        /// </summary>            
        private object comExternObject;

        #endregion Private data members

        /// <summary>
        /// Constructor of IPatientSessionManagerImpl
        /// </summary>
        /// <param name="passedObject">COM Object.</param>        
        public IPatientSessionManagerImpl(object passedObject)
        {
            // The object is stored as given, with no type check, so a mismatch only shows up when
            // a member casts it through IPMSSessionManagerRef.
            comExternObject = passedObject;
        }

        #region Private properties

        private Com.Applications.WorkflowManager.IPMSSessionManager IPMSSessionManagerRef
        {
            // The as cast gives null when the stored object does not implement IPMSSessionManager,
            // so a call through this property then throws a NullReferenceException, which callers
            // catch and pass through ParseException like any other failure.
            get { return comExternObject as Com.Applications.WorkflowManager.IPMSSessionManager; }
        }

        #endregion Private properties

        /// <summary>
        ///  Start a new worklist in the patient session manager 
        /// </summary>
        /// <param name="startWorklist">DatObject with task in constructor and other parameters</param> 
        /// <returns>DataObject</returns>        
        public IDataObject StartWorklist(IDataObject startWorklist)
        {
            // The pointers start at IntPtr.Zero, so the releases in finally see a defined value
            // even when the try block fails before filling them.
            IDataObject outVal = null; IntPtr passedInterface3 = IntPtr.Zero;
            IntPtr retValue = IntPtr.Zero; Exception exOut = null;
            // The logging switch is read once per call, so the entry and exit log lines for this
            // call are either both written or both skipped.
            bool entryExitLoggingParam = ComUtils.EntryExitLogging("IPatientSessionManager");

            try
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPatientSessionManager.StartWorklist");
                }
                // Converts the .NET data object into a raw pointer for the interface named by
                // IPMSDataObjectGuid; the finally block releases this pointer.
                ComUtils.returnPureAsRequestedCOMInterface(startWorklist, ComUtils.IPMSDataObjectGuid, ref passedInterface3);
                // Arguments follow a GUID-then-pointer layout, and the final GUID names the
                // interface wanted for the returned object, which arrives in retValue.
                IPMSSessionManagerRef.startWorklist(ref ComUtils.IPMSDataObjectGuid, passedInterface3, ref ComUtils.IPMSDataObjectGuid, out retValue);

                // The raw pointer is wrapped as a CPMSDataObject; if the wrapper is not an
                // IDataObject, the as cast leaves outVal null and null is returned without an
                // error.
                outVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retValue, "CPMSDataObject") as IDataObject;
            }
            catch (Exception ex)
            {
                // The exception is kept rather than thrown here, so exit logging and pointer
                // release in finally run first; exOut is also handed to LogExit so the log records
                // the failure.
                exOut = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPatientSessionManager.StartWorklist", exOut);
                }
                // Runs on success and failure alike; a pointer whose step never ran is still
                // IntPtr.Zero when it is passed here.
                ComUtils.Release(passedInterface3);
                ComUtils.Release(retValue);
            }

            // The exception is rethrown only after finally, so a caller sees the parsed exception
            // and never a partly built result.
            if (exOut != null)
            {
                throw exOut;
            }

            // Return
            return outVal;
        }

        /// <summary>
        /// Start a new patient session to perform a task
        /// </summary>        
        /// <param name="clinicalContext">DataObject.</param>
        /// <param name="selectionConstraint">DataObject.</param>
        /// <param name="taskToStart">DataObject.</param>
        /// <returns>DataObject</returns>
        public IDataObject StartPatientSession(IDataObject clinicalContext, IDataObject selectionConstraint, IDataObject taskToStart)
        {
            // Three input pointers and one result pointer all start at IntPtr.Zero, for the same
            // cleanup reason as in StartWorklist.
            IntPtr passedInterface1 = IntPtr.Zero; IntPtr passedInterface2 = IntPtr.Zero;
            IntPtr passedInterface3 = IntPtr.Zero; IDataObject outVal = null;
            IntPtr retValue = IntPtr.Zero; Exception exOut = null;
            bool entryExitLoggingParam = ComUtils.EntryExitLogging("IPatientSessionManager");

            try
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPatientSessionManager.StartPatientSession");
                }
                // The three data objects are converted in order; if the second conversion fails,
                // the first pointer is already set and the third stays at IntPtr.Zero, and finally
                // releases all of them as they stand.
                ComUtils.returnPureAsRequestedCOMInterface(clinicalContext, ComUtils.IPMSDataObjectGuid, ref passedInterface1);
                ComUtils.returnPureAsRequestedCOMInterface(selectionConstraint, ComUtils.IPMSDataObjectGuid, ref passedInterface2);
                ComUtils.returnPureAsRequestedCOMInterface(taskToStart, ComUtils.IPMSDataObjectGuid, ref passedInterface3);

                // Each input pointer is preceded by its interface GUID, in the order clinical
                // context, selection constraint, task; the trailing GUID asks for the result
                // interface written to retValue.
                IPMSSessionManagerRef.startPatientSession(ref ComUtils.IPMSDataObjectGuid, passedInterface1, ref ComUtils.IPMSDataObjectGuid,
                    passedInterface2, ref ComUtils.IPMSDataObjectGuid, passedInterface3, ref ComUtils.IPMSDataObjectGuid, out retValue);

                // Uses the same wrapping as StartWorklist, so a wrapper that is not an IDataObject
                // yields a null result.
                outVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retValue, "CPMSDataObject") as IDataObject;
            }
            catch (Exception ex)
            {
                exOut = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPatientSessionManager.StartPatientSession", exOut);
                }
                // All four pointers are released, the inputs first and the result last, whether or
                // not the COM call succeeded.
                ComUtils.Release(passedInterface1);
                ComUtils.Release(passedInterface2);
                ComUtils.Release(passedInterface3);
                ComUtils.Release(retValue);
            }

            if (exOut != null)
            {
                throw exOut;
            }

            // Return
            return outVal;
        }

        /// <summary>
        /// GetPatientSessions
        /// </summary>
        /// <value>Array list of IPatientSession.</value>
        public IList<IPatientSession> PatientSessions
        {
            get
            {
                Exception exOut = null; IList<IPatientSession> outVal = null;
                bool entryExitLoggingParam = ComUtils.EntryExitLogging("IPatientSessionManager");

                try
                {
                    if (entryExitLoggingParam)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPatientSessionManager.PatientSessions");
                    }
                    throw new NotImplementedException("The method or operation is not implemented.");
                }
                catch (Exception ex)
                {
                    exOut = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (entryExitLoggingParam)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPatientSessionManager.PatientSessions", exOut);
                    }
                }
                if (exOut != null)
                {
                    throw exOut;
                }

                // Return
                return outVal;
            }
        }

        /// <summary>
        /// Get a specific session
        /// </summary>        
        /// <param name="sessionID">VB.string</param>
        /// <returns>IPatientSession</returns>
        public IPatientSession GetPatientSession(string sessionID)
        {
            Exception exOut = null; IPatientSession outVal = null;
            bool entryExitLoggingParam = ComUtils.EntryExitLogging("IPatientSessionManager");

            try
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPatientSessionManager.GetPatientSession");
                }
                throw new NotImplementedException("The method or operation is not implemented.");
            }
            catch (Exception ex)
            {
                exOut = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPatientSessionManager.GetPatientSession", exOut);
                }
            }
            if (exOut != null)
            {
                throw exOut;
            }

            // Return
            return outVal;
        }
    }
}
