#region Using namespaces ...

using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Com = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;

#endregion Using namespaces ...

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Bulk;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Bulk
{
    /// <summary>
    /// Dot Net wrapper design for Image Manager
    /// An object that implements the interface IBulkDataAccess represents a 
    /// specific memory segment that holds bulk data and provides access to 
    /// this bulk data.
    /// </summary>
    /// 
    internal class IBulkDataAccessImpl : IBulkDataImpl, IBulkDataAccess
    {
        /// <summary>
        /// Initialize the COM Object.
        /// </summary>
        /// <param name="passedObject">COM Object.</param>        
        public IBulkDataAccessImpl(object passedObject)
            : base(passedObject)
        {
        }

        #region Private properties

        /// <summary>
        /// The as cast yields null when the COM object lacks IPMSBulkDataAccess; the getBulk call
        /// then throws inside the try and is reported like any other COM failure.
        /// </summary>
        private Com.DataAccess.Bulk.IPMSBulkDataAccess IPMSBulkDataAccessRef
        {
            get { return comExternObject as Com.DataAccess.Bulk.IPMSBulkDataAccess; }
        }

        #endregion Private properties

        #region IBulkDataAccess Members

        /// <summary>
        /// Gets an array of bytes representing a part of bulk.
        /// </summary>
        /// <param name="max">long.</param>
        /// <param name="bulk">byte[].</param>
        /// <returns>long</returns>
        long IBulkDataAccess.GetBulk(long max, ref Byte[] bulk)
        {
            Exception exOut = null; int outVal = 0;
            // The flag is read once, so entry and exit logging stay paired for this call.
            bool entryExitLoggingParam = ComUtils.EntryExitLogging("IBulkDataAccess");

            try
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IBulkDataAccess.GetBulk");
                }
                // Outside a checked context, a max beyond Int32 range is truncated; for example,
                // 4294967296 becomes 0. The bulk reference itself is never reassigned here.
                IPMSBulkDataAccessRef.getBulk((int)max, bulk, out outVal);
            }
            catch (Exception ex)
            {
                exOut = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IBulkDataAccess.GetBulk", exOut);
                }
            }

            // The exception is thrown only after finally, so the exit log records it first.
            // Callers get the exception built by ParseException, not the original one.
            if (exOut != null)
            {
                throw exOut;
            }

            // Return
            return outVal;
        }

        #endregion IBulkDataAccess Members
    }
}
