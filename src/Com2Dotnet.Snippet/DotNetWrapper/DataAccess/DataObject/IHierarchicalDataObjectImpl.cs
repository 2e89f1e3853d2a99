/*
 * Exposes a COM hierarchical data object as the .NET IHierarchicalDataObject, forwarding child
 * counts, child lists and the parent to the IPMSHierarchicalDataObject cast from comExternObject.
 * Members that return objects follow a fixed sequence. They ask COM for a raw interface pointer
 * for a given interface GUID, hand it to PureDotnetWrapperFactory to build a .NET wrapper, and
 * release the pointer in finally on every path. Every member logs entry and exit under
 * "IHierarchicalDataObject" when ComUtils enables it, converts failures with
 * ComUtils.ParseException and rethrows after the exit log.
 */
using System.Collections;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject
{
    #region IHierarchicalDataObject Impl

    /// <summary>
    /// Builds on IDataObjectImpl, whose comExternObject field holds the COM object passed to the
    /// constructor.
    /// </summary>
    internal class IHierarchicalDataObjectImpl : IDataObjectImpl, IHierarchicalDataObject
    {
        public IHierarchicalDataObjectImpl(object passedObject)
            : base(passedObject)
        {
        }

        #region IHierarchicalDataObject Member
        /// <summary>
        /// The as-cast gives null when the held object is not an IPMSHierarchicalDataObject. Member
        /// calls then fail with NullReferenceException inside their try blocks and are converted by
        /// ParseException.
        /// </summary>
        private IPMSHierarchicalDataObject IPMSHierarchicalDataObjectRef
        {
            get
            {
                return (comExternObject as IPMSHierarchicalDataObject);
            }
        }

        IList IHierarchicalDataObject.GetChildrenOfType(string dataObjectType)
        {
            IList retValue = null;
            // Starts as IntPtr.Zero, so the Release in finally has a defined value even when
            // getChildrenOfType throws before setting it.
            System.IntPtr comPtrValue = System.IntPtr.Zero;

            System.Exception displayException = null;

            bool IsComLogEnabled = ComUtils.EntryExitLogging("IHierarchicalDataObject");
            try
            {
                if (IsComLogEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IHierarchicalDataObject.GetChildrenOfType");
                // ComUtils.IPMSOrderedCollectionGuid is passed by ref and names the interface
                // requested for the returned collection pointer.
                IPMSHierarchicalDataObjectRef.getChildrenOfType(dataObjectType, ref ComUtils.IPMSOrderedCollectionGuid, out comPtrValue);
                // The factory is told the object is a "CPMSOrderedCollection". The as-cast makes
                // the result null, without an exception, when the wrapper built is not an IList.
                retValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(comPtrValue, "CPMSOrderedCollection") as IList;
            }
            catch (System.Exception ex)
            {
                displayException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (IsComLogEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IHierarchicalDataObject.GetChildrenOfType", displayException);
                // Runs on success and failure alike, releasing the pointer returned by the COM
                // call after the wrapper has been built from it.
                ComUtils.Release(comPtrValue);
            }

            if (displayException != null)
                throw displayException;
            return retValue;
        }
        int IHierarchicalDataObject.GetNumberOfChildrenOfType(string dataObjectType)
        {
            int numChildren = 0;

            System.Exception displayException = null;

            bool IsComLogEnabled = ComUtils.EntryExitLogging("IHierarchicalDataObject");
            try
            {
                if (IsComLogEnabled)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IHierarchicalDataObject.GetNumberOfChildrenOfType");
                // Only a count comes back here, so unlike the list-returning members no pointer
                // needs releasing.
                IPMSHierarchicalDataObjectRef.getNumberOfChildrenOfType(dataObjectType, out numChildren);
            }
            catch (System.Exception ex)
            {
                displayException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (IsComLogEnabled)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IHierarchicalDataObject.GetNumberOfChildrenOfType", displayException);
            }

            if (displayException != null)
                throw displayException;
            return numChildren;
        }
        IHierarchicalDataObject IHierarchicalDataObject.Parent
        {
            get
            {
                System.Exception displayException = null;
                IHierarchicalDataObject parent = null;
                System.IntPtr comPtrValue = System.IntPtr.Zero;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IHierarchicalDataObject");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IHierarchicalDataObject.Parent");
                    // The parent is requested through ComUtils.IPMSHierarchicalDataObjectGuid, the
                    // same interface this class wraps.
                    IPMSHierarchicalDataObjectRef.getParent(ref ComUtils.IPMSHierarchicalDataObjectGuid, out comPtrValue);
                    // The type name given to the factory here is "unknown", unlike the
                    // "CPMSOrderedCollection" used for child lists. The as-cast returns null
                    // rather than throwing when the wrapper is not an IHierarchicalDataObject.
                    parent = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(comPtrValue, "unknown") as IHierarchicalDataObject;
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IHierarchicalDataObject.Parent", displayException);
                    // Released on every path, as in GetChildrenOfType.
                    ComUtils.Release(comPtrValue);
                }

                if (displayException != null)
                    throw displayException;
                return parent;
            }
        }
        int IHierarchicalDataObject.NumberOfChildren
        {
            get
            {
                System.Exception displayException = null;
                int numChildren = 0;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IHierarchicalDataObject");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IHierarchicalDataObject.NumberOfChildren");
                    IPMSHierarchicalDataObjectRef.getNumberOfChildren(out numChildren);
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IHierarchicalDataObject.NumberOfChildren", displayException);
                }

                if (displayException != null)
                    throw displayException;
                return numChildren;
            }
        }
        IList IHierarchicalDataObject.Children
        {
            get
            {
                System.Exception displayException = null;
                IList children = null;
                System.IntPtr comPtrValue = System.IntPtr.Zero;

                bool IsComLogEnabled = ComUtils.EntryExitLogging("IHierarchicalDataObject");
                try
                {
                    if (IsComLogEnabled)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IHierarchicalDataObject.Children");
                    // Follows the same request, wrap and release sequence as GetChildrenOfType,
                    // but for all children with no type filter.
                    IPMSHierarchicalDataObjectRef.getChildren(ref ComUtils.IPMSOrderedCollectionGuid, out comPtrValue);
                    children = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(comPtrValue, "CPMSOrderedCollection") as IList;
                }
                catch (System.Exception ex)
                {
                    displayException = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (IsComLogEnabled)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IHierarchicalDataObject.Children", displayException);
                    ComUtils.Release(comPtrValue);
                }

                // Thrown only after the finally block has logged the exit and released the
                // pointer.
                if (displayException != null)
                    throw displayException;
                return children;
            }
        }
        #endregion
    }

    #endregion
}
