/*
 * Adapts COM calls on IPMSDataDICOMUIDToROID to a .NET object that implements IDataDICOMUIDToROID,
 * which maps a pair of DICOM UIDs to an ROID string within a restricted domain. Both methods run
 * the same sequence. They check the interface GUID, wrap the raw hierarchical-object pointer as a
 * .NET object and call the inner object. Any failure is thrown as the exception from
 * ComUtils.ParseException, only after the exit log is written. The only state is the object given
 * to the constructor, and every call re-checks through a cast whether it supports the needed
 * interface.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    internal class IPMSDataDICOMUIDToROIDImpl : IPMSDataDICOMUIDToROID
    {
        private object pureInnerObject;

        public IPMSDataDICOMUIDToROIDImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        /// <summary>
        /// Evaluated with as on each access, so a wrapped object without the interface yields null
        /// rather than an InvalidCastException; the methods turn that null into a FailException.
        /// </summary>
        private IDataDICOMUIDToROID IDataDICOMUIDToROIDRef => pureInnerObject as IDataDICOMUIDToROID;

        void IPMSDataDICOMUIDToROID.dicomObjectTypeUidToROIDRestrictedDomain(string objectType, string instanceUid, ref Guid riid, IntPtr pIHierarchicalDataObject, out string roid)
        {
            // roid is cleared first so the out parameter is assigned on every path, including
            // those that end by throwing.
            roid = null;
            Exception lastException = null;
            // The flag is read once per call, so LogEntry and LogExit below are either both made
            // or both skipped.
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDICOMUIDToROID");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDICOMUIDToROID.dicomObjectTypeUidToROIDRestrictedDomain");
                }
                // The riid check comes before the pointer is wrapped, so pIHierarchicalDataObject
                // is only treated as a hierarchical data object after its interface id has been
                // checked.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSHierarchicalDataObjectGuid);
                object pstIHierarchicalDataObject = null;
                pstIHierarchicalDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIHierarchicalDataObject, "CPMSHierarchicalDataObject");
                if (this.IDataDICOMUIDToROIDRef != null)
                {
                    // If the wrapper does not implement IHierarchicalDataObject, the as cast
                    // passes null to the inner call.
                    roid = this.IDataDICOMUIDToROIDRef.DicomObjectTypeUidToROIDRestrictedDomain(objectType, instanceUid, pstIHierarchicalDataObject as IHierarchicalDataObject);
                    // A null ROID from the inner object becomes NotPresentException, so the COM
                    // caller sees an error instead of a null string.
                    if (roid == null)
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataDICOMUIDToROIDRef or IPMSDataDICOMUIDToROIDRef");
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the NotPresentException and FailException thrown
                // above, is converted here and held until the exit log has been written.
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDICOMUIDToROID.dicomObjectTypeUidToROIDRestrictedDomain", lastException);
                }
            }

            if (lastException != null)
            {
                // Thrown after the finally block so the exit log records the failure first; the
                // object thrown is the converted one, not the exception originally caught.
                throw lastException;
            }
        }

        /// <summary>
        /// Same flow as dicomObjectTypeUidToROIDRestrictedDomain, but it takes a class UID instead
        /// of an object type and calls DicomUidToROIDRestrictedDomain.
        /// </summary>
        void IPMSDataDICOMUIDToROID.dicomUidToROIDRestrictedDomain(string classUid, string instanceUid, ref Guid riid, IntPtr pIHierarchicalDataObject, out string roid)
        {
            roid = null;
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataDICOMUIDToROID");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDICOMUIDToROID.dicomUidToROIDRestrictedDomain");
                }
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSHierarchicalDataObjectGuid);
                object pstIHierarchicalDataObject = null;
                pstIHierarchicalDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIHierarchicalDataObject, "CPMSHierarchicalDataObject");
                if (this.IDataDICOMUIDToROIDRef != null)
                {
                    roid = this.IDataDICOMUIDToROIDRef.DicomUidToROIDRestrictedDomain(classUid, instanceUid, pstIHierarchicalDataObject as IHierarchicalDataObject);
                    if (roid == null)
                    {
                        throw new NotPresentException();
                    }
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataDICOMUIDToROIDRef or IPMSDataDICOMUIDToROIDRef");
                }
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDICOMUIDToROID.dicomUidToROIDRestrictedDomain", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }
    }
}
