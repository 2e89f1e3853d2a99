#region Using namespaces ...

using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Com = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;

#endregion Using namespaces ...

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Bulk
{
    /// <summary>
    /// Dot Net wrapper design for Image Manager
    /// This object interface is used to create bulk data 
    /// as a new or reused memory segment. 
    /// </summary>
    /// 
    internal class IBulkClusterFactoryImpl : IBulkClusterFactory
    {
        #region Data members

        /// <summary>
        /// COM object field.
        /// </summary>
        private object comExternObject;

        #endregion Data members

        /// <summary>
        /// Initialize the COM Object.
        /// </summary>
        /// <param name="passedObject">COM Object.</param>        
        public IBulkClusterFactoryImpl(object passedObject)
        {
            // Wraps a COM object expected to implement IPMSBulkClusterFactory and returns clusters
            // as .NET IBulkDataCluster wrappers.
            comExternObject = passedObject;
        }

        #region Private properties

        /// <summary>
        /// Returns null if the COM object lacks the interface. The call in AllocBulkCluster then
        /// throws, and the exception is converted like any other error.
        /// </summary>
        private Com.DataAccess.Bulk.IPMSBulkClusterFactory IPMSBulkClusterFactoryRef
        {
            // cast object as IPMS Object
            get { return comExternObject as Com.DataAccess.Bulk.IPMSBulkClusterFactory; }
        }

        #endregion Private properties

        #region IBulkClusterFactory Members

        /// <summary>
        /// Allocates a new bulk data cluster
        /// </summary>        
        /// <param name="size">long value.</param>
        /// <returns>IBulkDataCluster</returns>
        IBulkDataCluster IBulkClusterFactory.AllocBulkCluster(long size)
        {
            IBulkDataCluster outVal = null; IntPtr retValue = IntPtr.Zero;
            Exception exOut = null;
            bool entryExitLoggingParam = ComUtils.EntryExitLogging("IBulkClusterFactory");

            try
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IBulkClusterFactory.AllocBulkCluster");
                }
                // The COM method takes a 32-bit size, so the long argument is narrowed with an
                // explicit cast.
                IPMSBulkClusterFactoryRef.allocBulkCluster((int)size, ref ComUtils.IPMSBulkDataClusterGuid, out retValue);

                // The wrapper is obtained before the finally block releases the raw pointer. If
                // the wrapped object is not an IBulkDataCluster, `as` yields null and null is
                // returned.
                outVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retValue, "CPMSBulkDataCluster") as IBulkDataCluster;
            }
            catch (Exception ex)
            {
                exOut = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IBulkClusterFactory.AllocBulkCluster", exOut);
                }
                // Runs even if allocation failed, with retValue still IntPtr.Zero.
                ComUtils.Release(retValue);
            }
            if (exOut != null)
            {
                throw exOut;
            }

            // Return
            return outVal;
        }

        #endregion IBulkClusterFactory Members
    }
}
