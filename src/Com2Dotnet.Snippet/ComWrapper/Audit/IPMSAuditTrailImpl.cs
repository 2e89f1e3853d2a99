/*
 * Bridges COM calls on IPMSAuditTrail to an inner .NET object's IAuditTrail, covering four
 * operations: reading whether auditing is on, auditing a data object, and getting or setting the
 * audit context data object. Every method casts the inner object with 'as' on each access and
 * throws a FailException naming its runtime type when the cast gives null, so that failure takes
 * the ordinary error path. That path converts the exception with ComUtils.ParseException, stores
 * it, logs exit with it in finally when logging is switched on, and only then rethrows. Incoming
 * data objects are unwrapped from COM pointers under the class name CPMSDataObject, and the
 * returned context is rewrapped as the interface the caller names.
 */
using System;
using Zentevik.EvvaVex.Private.Interfaces;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Audit;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;




namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.Audit
{
    /// <summary>
    /// No check of the inner object happens at construction, so an object without IAuditTrail is
    /// only reported when a method runs.
    /// </summary>
    class IPMSAuditTrailImpl : IPMSAuditTrail
    {
        private object pureInnerObject;

        public IPMSAuditTrailImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IAuditTrail IAuditTrailRef
        {
            // This is evaluated afresh on every access, so each method casts twice: once for the
            // null check and once for the call.
            get { return this.pureInnerObject as IAuditTrail; }
        }

        void IPMSAuditTrail.isAuditEnabled(out int pIsAuditEnabled)
        {
            // Zero is set before anything can throw, so the out value always has a value.
            pIsAuditEnabled = 0;
            Exception exceptionToThrow = null;
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSAuditTrail");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAuditTrail.isAuditEnabled");
                }
                if (null != IAuditTrailRef)
                {
                    // COM receives an int, not a bool: true becomes 1 and false becomes 0.
                    pIsAuditEnabled = (IAuditTrailRef.IsAuditEnabled == true) ? 1 : 0;
                }
                else
                {
                    // The exception is thrown inside try on purpose, so it is converted, logged
                    // and rethrown like errors from the inner object.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IAuditTrailRef ");
                }
            }
            catch (Exception e)
            {
                exceptionToThrow = ComUtils.ParseException(e);
            }
            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAuditTrail.isAuditEnabled", exceptionToThrow);
                }
            }
            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }

        void IPMSAuditTrail.audit(ref System.Guid iid, IntPtr dataObjectReadAccess)
        {
            Exception exceptionToThrow = null;
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSAuditTrail");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAuditTrail.audit");
                }

                //  GUID of input ( IPMSDataObjectReadAccess vs. IPMSDataObject ) doesn't matter as we unwrap to generic object anyway, and
                //  both headerless dataobject readaccess and readandwrite and header readonly and readandwrite implement the same underlying class
                //  thus both of the guid binaries can be passed and should result in success
                ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSDataObjectReadAccessGuid);
                // The pointer is unwrapped before the inner object's interface is checked.
                object pureDataObjectReadAccess = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataObjectReadAccess, "CPMSDataObject");
                if (null != IAuditTrailRef)
                {
                    // If the wrapper does not implement IDataObjectReadAccess, the 'as' cast hands
                    // null to Audit.
                    IAuditTrailRef.Audit(pureDataObjectReadAccess as IDataObjectReadAccess);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IAuditTrailRef ");
                }
            }
            catch (Exception e)
            {
                exceptionToThrow = ComUtils.ParseException(e);
            }
            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAuditTrail.audit", exceptionToThrow);
                }
            }
            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }

        void IPMSAuditTrail.getContext(ref System.Guid iid, out IntPtr ppDataObjectContext)
        {
            ppDataObjectContext = IntPtr.Zero;
            Exception exceptionToThrow = null;
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSAuditTrail");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAuditTrail.getContext");
                }

                // The same iid is both checked against the read-access id and later used to choose
                // the interface returned, so the caller gets the context back through the
                // interface it asked for.
                ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSDataObjectReadAccessGuid);
                object returnValue = null;
                if (null != IAuditTrailRef)
                {
                    // The context is read from the inner object, and if it is null, that null is
                    // what returnPureAsRequestedCOMInterface receives.
                    returnValue = IAuditTrailRef.Context;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IAuditTrailRef ");
                }
                // This is only reached once the context has been read, because the else branch
                // always throws.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, iid, ref ppDataObjectContext);
            }
            catch (Exception e)
            {
                exceptionToThrow = ComUtils.ParseException(e);
            }
            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAuditTrail.getContext", exceptionToThrow);
                }
            }
            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }

        void IPMSAuditTrail.setContext(ref System.Guid iid, IntPtr dataObjectReadAccess)
        {
            Exception exceptionToThrow = null;
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSAuditTrail");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAuditTrail.setContext");
                }

                //  GUID of input ( IPMSDataObjectReadAccess vs. IPMSDataObject ) doesn't matter as we unwrap to generic object anyway, and
                //  both headerless dataobject readaccess and readandwrite and header readonly and readandwrite implement the same underlying class
                //  thus both of the guid binaries can be passed and should result in success
                ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSDataObjectReadAccessGuid);
                object pureDataObjectReadAccess = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataObjectReadAccess, "CPMSDataObject");
                if (null != IAuditTrailRef)
                {
                    // Assigns the context property that getContext reads; a wrapper that is not an
                    // IDataObjectReadAccess is assigned as null.
                    IAuditTrailRef.Context = pureDataObjectReadAccess as IDataObjectReadAccess;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IAuditTrailRef ");
                }
            }
            catch (Exception e)
            {
                exceptionToThrow = ComUtils.ParseException(e);
            }
            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSAuditTrail.setContext", exceptionToThrow);
                }
            }
            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }
    }
}
