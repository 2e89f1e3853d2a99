/*
 * Allocates bulk data clusters for COM callers by forwarding allocBulkCluster to the inner
 * object's IBulkClusterFactory and returning the new cluster as the COM interface the caller names
 * in riid. No interface id is checked and size is passed through unchanged, so any limits on it
 * rest with the factory. Errors are converted with ComUtils.ParseException, logged on exit and
 * rethrown once the finally block has run.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Interfaces;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Bulk
{
    class IPMSBulkClusterFactoryImpl : IPMSBulkClusterFactory
    {
        private object pureInnerObject;

        public IPMSBulkClusterFactoryImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IBulkClusterFactory IBulkClusterFactoryRef
        {
            get { return this.pureInnerObject as IBulkClusterFactory; }
        }

        void IPMSBulkClusterFactory.allocBulkCluster(Int32 size, ref  Guid riid, out IntPtr ppIBulkDataCluster)
        {
            // Gives the out pointer a value before anything can throw.
            ppIBulkDataCluster = IntPtr.Zero;
            Exception exceptionToThrow = null;
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSBulkClusterFactory");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkClusterFactory.allocBulkCluster");
                }


                // This starts as null and is only assigned by the factory call, since the else
                // branch throws.
                object returnValue = null;
                if (null != IBulkClusterFactoryRef)
                {
                    returnValue = IBulkClusterFactoryRef.AllocBulkCluster(size);
                }
                else
                {
                    // The exception is thrown inside try so it is converted, logged and rethrown
                    // like any factory error.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkClusterFactoryRef or IPMSBulkClusterFactoryRef");
                }
                // riid alone decides which interface of the cluster is written to
                // ppIBulkDataCluster.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIBulkDataCluster);
            }
            catch (Exception e)
            {
                exceptionToThrow = ComUtils.ParseException(e);
            }
            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkClusterFactory.allocBulkCluster", exceptionToThrow);
                }
            }

            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }
    }
}
