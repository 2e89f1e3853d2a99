/*
 * Presents a COM bulk data object to .NET as an IBulkData, adding its size and fixed flag to the
 * attribute value members it inherits from IDataAttributeValueImpl. IBulkDataAccessImpl in turn
 * derives from this class. Both properties read an int from the COM object inside the usual logged
 * try/catch/finally and rethrow the parsed exception after logging.
 */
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
    /// An object that implements the interface IBulkData represents a 
    /// specific memory segment that holds bulk data.
    /// </summary>
    /// 
    internal class IBulkDataImpl : IDataAttributeValueImpl, IBulkData
    {
        /// <summary>
        /// Initialize COM Object.
        /// </summary>
        /// <param name="passedObject">COM Object.</param>        
        public IBulkDataImpl(object passedObject)
            : base(passedObject)
        {
        }

        #region Private properties

        /// <summary>
        /// Casts the same protected field the base class uses, so one COM object serves both the
        /// attribute value and bulk data interfaces; the result is null if the object lacks
        /// IPMSBulkData.
        /// </summary>
        private Com.DataAccess.Bulk.IPMSBulkData IPMSBulkDataRef
        {
            get { return comExternObject as Com.DataAccess.Bulk.IPMSBulkData; }
        }

        #endregion Private properties

        #region IBulkData Members

        /// <summary>
        /// Size
        /// </summary>
        /// <value>Int64</value>
        long IBulkData.Size
        {
            get
            {
                // The COM size comes back as an int and is widened to long on return, so, for
                // example, 4096 is returned as 4096L.
                Exception exOut = null; int outVal = default(int);
                bool entryExitLoggingParam = ComUtils.EntryExitLogging("IBulkData");

                try
                {
                    if (entryExitLoggingParam)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IBulkData.Size");
                    }
                    // On failure outVal keeps 0, but that value is never returned because the
                    // parsed exception is thrown first.
                    IPMSBulkDataRef.getSize(out outVal);
                }
                catch (Exception ex)
                {
                    exOut = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (entryExitLoggingParam)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IBulkData.Size", exOut);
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
        /// IsFixed
        /// </summary>
        /// <value>bool</value>
        bool IBulkData.IsFixed
        {
            get
            {
                // The flag arrives as an int, not a bool, and is converted at the return.
                Exception exOut = null; int outVal = default(int);
                bool entryExitLoggingParam = ComUtils.EntryExitLogging("IBulkData");

                try
                {
                    if (entryExitLoggingParam)
                    {
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IBulkData.IsFixed");
                    }
                    IPMSBulkDataRef.isFixed(out outVal);
                }
                catch (Exception ex)
                {
                    exOut = ComUtils.ParseException(ex);
                }
                finally
                {
                    if (entryExitLoggingParam)
                    {
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IBulkData.IsFixed", exOut);
                    }
                }

                // After this check the int is mapped to bool: 0 gives false, and any other value,
                // such as 1 or -1, gives true.
                if (exOut != null)
                {
                    throw exOut;
                }

                // Return
                return !(outVal == 0);
            }
        }

        #endregion IBulkData Members
    }
}
