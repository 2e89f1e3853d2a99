#region IContextualBulkClusterFactory implementation class

using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Interfaces;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Bulk
{
	/// <summary>
	/// Wraps a COM IPMSContextualBulkClusterFactory. It turns the interface pointer the factory
	/// returns into a .NET IBulkDataCluster wrapper.
	/// </summary>
	internal class IContextualBulkClusterFactoryImpl : IContextualBulkClusterFactory
	{
		private object comExternObject;
		
		public IContextualBulkClusterFactoryImpl(object passedObject)
		{
			comExternObject = passedObject;
		}

        private Ipms.DataAccess.Bulk.IPMSContextualBulkClusterFactory IPMSContextualBulkClusterFactoryRef
		{
			get
			{
				return comExternObject as Ipms.DataAccess.Bulk.IPMSContextualBulkClusterFactory;
			}
		}
        #region IContextualBulkClusterFactory Members

        /// <summary>
        /// Before the server allocates a bulk data cluster, you can negotiate special client data requirements.
        /// To do this, you call this 'allocContextualBulkCluster' method with various requirements. This 
        /// method is one way of specifying that the bulk is to know about the common object to which it is 
        /// attached. 
        /// </summary>
        /// <param name="size"> - is the number of data bytes to reserve in the bulk data buffer</param>
        /// <param name="commonObjectROID"> - is the ROID of the attached common data object, or is null</param>
        /// <param name="attributeTag"> - is the identifier such that the server is informed what the client semantically is interested in</param>
        /// <returns> an IBulkDataCluster which can be used by the client to get and set bulkdata.  The exact IBulkDataCluster derived 
        ///	interface returned depends the kind of bulkdata the client is interested in.</returns>
        IBulkDataCluster IContextualBulkClusterFactory.AllocContextualBulkCluster(long size, string commonObjectROID, uint attributeTag)
        {
            IBulkDataCluster returnValue = null;
            Exception exception = null;

            IntPtr ipmsBulkDataClusterInterface = IntPtr.Zero;

            bool entryExitLogging = ComUtils.EntryExitLogging("IContextualBulkClusterFactory");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IContextualBulkClusterFactory.AllocContextualBulkCluster");
                }

                // size is cast to int, keeping only 32 bits. attributeTag is cast from uint, which
                // in the default unchecked context keeps the bit pattern, so tags of 0x80000000
                // and above reach COM as negative ints. Per the summary, commonObjectROID may be
                // null.
                IPMSContextualBulkClusterFactoryRef.allocContextualBulkCluster((int)size, commonObjectROID, (int)attributeTag, ref ComUtils.IPMSBulkDataClusterGuid, out ipmsBulkDataClusterInterface);
                // Null is returned without an exception if the factory result is not an
                // IBulkDataCluster.
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(ipmsBulkDataClusterInterface, Consts.CPMSBulkDataCluster) as IBulkDataCluster;
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                // The Release below runs on every path. If the call failed before the pointer was
                // set, IntPtr.Zero is passed.
                if (entryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IContextualBulkClusterFactory.AllocContextualBulkCluster", exception);
                }

                // At all times the memory should be released as APP!
                ComUtils.Release(ipmsBulkDataClusterInterface);
            }

            if (exception != null)
            {
                throw exception;
            }

            return returnValue;
        }

        #endregion
    }
}

#endregion IContextualBulkClusterFactory implementation class
