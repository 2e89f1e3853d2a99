/*
 * Wraps a COM bulk data cluster so .NET code can shrink it, grow it and create bulk data objects
 * from it. Each member casts the stored object to IPMSBulkDataCluster and calls the matching COM
 * method inside try. Entry and exit are logged when logging is enabled for "IBulkDataCluster". The
 * exception from ComUtils.ParseException is rethrown only after the finally block has logged and,
 * for CreateBulkData, released the returned pointer.
 */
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
    /// An object that implements the interface IBulkDataCluster owns a memory
    /// segment that is shared between different IBulkData and IBulkDataAccess
    /// objects. Under the cover it maintains object's lifecycle.
    /// Clients typically cannot create instances of this type directly.
    /// Clients can create an IBulkClusterFactory.
    /// </summary>
    /// 
    internal class IBulkDataClusterImpl : IBulkDataCluster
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
        public IBulkDataClusterImpl(object passedObject)
        {
            // The object is kept without a type check; each member reaches it through
            // IPMSBulkDataClusterRef.
            comExternObject = passedObject;
        }

        #region Private properties

        private Com.DataAccess.Bulk.IPMSBulkDataCluster IPMSBulkDataClusterRef
        {
            // A stored object that does not implement IPMSBulkDataCluster makes this return null,
            // so the following COM call throws and the failure is reported through ParseException.
            get { return comExternObject as Com.DataAccess.Bulk.IPMSBulkDataCluster; }
        }

        #endregion Private properties

        #region IBulkDataCluster Members

        /// <summary>
        /// Truncate
        /// </summary>        
        void IBulkDataCluster.Truncate()
        {
            Exception exOut = null;
            // Read once so that entry and exit logging for this call agree.
            bool entryExitLoggingParam = ComUtils.EntryExitLogging("IBulkDataCluster");

            try
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IBulkDataCluster.Truncate");
                }
                // Takes no arguments and returns nothing; any COM failure surfaces as the
                // exception rethrown after logging.
                IPMSBulkDataClusterRef.truncate();
            }
            catch (Exception ex)
            {
                exOut = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IBulkDataCluster.Truncate", exOut);
                }
            }

            if (exOut != null)
            {
                throw exOut;
            }
        }

        /// <summary>
        /// Extends bulk containing information from external source.
        /// </summary>
        /// <param name="size">long.</param>
        void IBulkDataCluster.Extend(long size)
        {
            Exception exOut = null;
            bool entryExitLoggingParam = ComUtils.EntryExitLogging("IBulkDataCluster");

            try
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IBulkDataCluster.Extend");
                }
                // The long size is cast to int because the COM method takes an int.
                IPMSBulkDataClusterRef.extend((int)size);
            }
            catch (Exception ex)
            {
                exOut = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IBulkDataCluster.Extend", exOut);
                }
            }
            if (exOut != null)
            {
                throw exOut;
            }
        }

        /// <summary>
        /// Creates the bulk data with the specified size
        /// </summary>
        /// <param name="size">long.</param>
        /// <returns>IBulkData.</returns>
        IBulkData IBulkDataCluster.CreateBulkData(long size)
        {
            // retValue starts at IntPtr.Zero, so the release in finally gets a defined value even
            // if the COM call throws first.
            IBulkData outVal = null; IntPtr retValue = IntPtr.Zero;
            Exception exOut = null;
            bool entryExitLoggingParam = ComUtils.EntryExitLogging("IBulkDataCluster");

            try
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IBulkDataCluster.CreateBulkData");
                }
                // IPMSBulkDataGuid names the interface wanted for the new bulk data, whose pointer
                // comes back in retValue.
                IPMSBulkDataClusterRef.createBulkData((int)size, ref ComUtils.IPMSBulkDataGuid, out retValue);

                // Wraps the pointer as a CPMSBulkData; if that wrapper is not an IBulkData, the as
                // cast gives null, which is returned without an error.
                outVal = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(retValue, "CPMSBulkData") as IBulkData;
            }
            catch (Exception ex)
            {
                exOut = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLoggingParam)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IBulkDataCluster.CreateBulkData", exOut);
                }
                // Runs on both paths; on success it runs after the wrapper has been made.
                ComUtils.Release(retValue);
            }
            // The parsed exception is thrown here, after finally, so logging and release are done
            // before the caller sees it.
            if (exOut != null)
            {
                throw exOut;
            }

            // Return
            return outVal;
        }

        #endregion IBulkDataCluster Members
    }
}
