/*
 * Wraps an object implementing IContextualBulkClusterFactory so COM callers can allocate a
 * contextual bulk cluster and receive it as a raw pointer for the interface id they request. The
 * .NET factory result is handed to ComUtils.returnPureAsRequestedCOMInterface together with that
 * id and the output pointer. Failures follow the same parse, log-exit, then rethrow sequence as
 * the other wrappers.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Bulk
{
    /// <summary>
    /// Summary description for IPMSContextualBulkClusterFactoryImpl.
    /// </summary>
	internal class IPMSContextualBulkClusterFactoryImpl: Ipms.DataAccess.Bulk.IPMSContextualBulkClusterFactory
    {
        private object pureInnerObject;

        public IPMSContextualBulkClusterFactoryImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Null when the wrapped object lacks IContextualBulkClusterFactory, which the allocating
        /// member turns into a FailException.
        /// </summary>
        private Public.Interfaces.DataAccess.Bulk.IContextualBulkClusterFactory IContextualBulkClusterFactoryRef
        {
            get { return pureInnerObject as Public.Interfaces.DataAccess.Bulk.IContextualBulkClusterFactory; }
        }
       

        #region IPMSContextualBulkClusterFactory Members

        void Ipms.DataAccess.Bulk.IPMSContextualBulkClusterFactory.allocContextualBulkCluster(int size, string commonObjectROID, int attributeTag, ref Guid riid, out IntPtr ppIBulkDataCluster)
        {
            // The pointer is zeroed first, so it holds no stale value on any path that fails
            // before the helper call.
            ppIBulkDataCluster = IntPtr.Zero;
            
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSContextualBulkClusterFactory");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSContextualBulkClusterFactory.allocContextualBulkCluster");

                Object bulkClusterRef = null;
                if (IContextualBulkClusterFactoryRef != null)
                {
                    // attributeTag is cast from int to uint; in an unchecked context a negative
                    // tag such as -1 becomes 4294967295 rather than failing.
                    bulkClusterRef = IContextualBulkClusterFactoryRef.AllocContextualBulkCluster(size, commonObjectROID, (uint)(attributeTag) );
               }
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IContextualBulkClusterFactoryRef or IPMSContextualBulkClusterFactoryRef");


                // Reached only after a successful allocation. The helper receives the requested
                // riid and can write the resulting pointer through ppIBulkDataCluster, which is
                // passed by ref.
                ComUtils.returnPureAsRequestedCOMInterface(bulkClusterRef, riid, ref ppIBulkDataCluster);
            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSContextualBulkClusterFactory.allocContextualBulkCluster", caughtException );
            }
            if (caughtException != null)
                throw caughtException;  
        }
            #endregion

    }

}
