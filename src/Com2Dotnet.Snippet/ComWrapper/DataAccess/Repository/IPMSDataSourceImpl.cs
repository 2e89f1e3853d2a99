/*
 * Presents a .NET IDataSource to callers of IPMSDataSource. connectToSource asks the source for a
 * connection and converts it into a pointer of the requested interface. init verifies riid against
 * ComUtils.IPMSDataObjectGuid, builds a .NET wrapper around the raw data object pointer with the
 * class name CPMSDataObject, and passes it to Init. In each method the failure path is the same:
 * ComUtils.ParseException converts the exception inside the catch, the finally block logs exit
 * with it when logging is on, and the converted exception is thrown last.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    /// <summary>
    /// 
    /// IPMSDataSource IPMSOwnedObject wrapper class
    /// 
    /// Dotnet -> COM bridge class
    /// Translates calls from COM to dotnet
    /// Also performs basic conversion of exceptions from Dotnet to COM.
    /// 
    /// </summary>
    internal class IPMSDataSourceImpl : IPMSDataSource
    {
        /// <summary>
        /// The object being bridged; its IDataSource view comes from the cast in IDataSourceRef on
        /// every call.
        /// </summary>
        private Object pureInnerObject;
        public IPMSDataSourceImpl(Object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IDataSource IDataSourceRef
        {
            get { return this.pureInnerObject as IDataSource; }
        }

        #region IPMSDataSource Members
        //-- IPMSDataSource ------------------------------------------------------------------

        #region connectToSource method ------------------------------------------------------
        void IPMSDataSource.connectToSource(ref System.Guid riid, 
                                    out System.IntPtr ppIDataSourceConnection)
        {
            // Pre-set because the conversion below may never run, and C# also requires the out
            // value on each normal return.
            ppIDataSourceConnection = System.IntPtr.Zero;
            Exception comEx = null;
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataSource");

            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.connectToSource");

                object pDataSourceConnection = null;

                // Call the dotnet class
                if (this.IDataSourceRef != null)
                {
                    // Stored as object, and the requested interface is applied only by
                    // returnPureAsRequestedCOMInterface below. This method does not check riid the
                    // way init checks its own.
                    pDataSourceConnection = this.IDataSourceRef.ConnectToSource();
                }
                else
                {
                    // The message names the runtime type so the failing object can be identified
                    // in the parsed exception.
                    throw new FailException(this.pureInnerObject.GetType().FullName
                        + " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
                }
               
                
               // Return the COM object
                ComUtils.returnPureAsRequestedCOMInterface(pDataSourceConnection,
                                                      riid,
                                                      ref ppIDataSourceConnection);
            }
            catch (Exception e)
            {
                // Parse it
                comEx = ComUtils.ParseException(e);
            }
            finally
            {
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.connectToSource", comEx);
            }
            // If DotNet exception throw it
            if (comEx != null)
            {
                throw comEx;
            }
        }
        #endregion

        #region init method ---------------------------------------------------------------
        /// <summary>
        /// Receives the data object as an riid plus a raw pointer. Nothing is returned, so a
        /// failure shows only as the thrown exception.
        /// </summary>
        void IPMSDataSource.init(ref System.Guid riid,
                           System.IntPtr pIDataObject)
        {
            Exception comEx = null;
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataSource");

            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.init");

                // If this throws, no wrapper is built and Init is not called.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                // Conversion (if it doesn't conform IPMSDataObject here result is null)
                object pDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                // Call the dotnet class
                if (this.IDataSourceRef != null)
                {
                    // When the wrapper is not an IDataObject, the as cast passes null to Init
                    // rather than failing here.
                    this.IDataSourceRef.Init(pDataObject as IDataObject);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName
                        + " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
                }
            }
            catch (Exception e)
            {
                // Parse it
                comEx = ComUtils.ParseException(e);
            }
            finally
            {
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.init", comEx);
            }
            // If DotNet exception throw it
            if (comEx != null)
            {
                // Exit has already been logged with this same exception before it leaves the
                // method.
                throw comEx;
            }
        }
        #endregion

        #endregion
    }
}
