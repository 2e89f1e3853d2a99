/*
 * Lets callers of IPMSDataSourceFactory obtain a data source by identifier from a wrapped .NET
 * IDataSourceFactory. createDataSource casts the wrapped object and calls CreateDataSource with
 * the identifier. It then hands the result to ComUtils.returnPureAsRequestedCOMInterface to fill
 * the out pointer for the requested riid. Exceptions are converted by ComUtils.ParseException,
 * logged on exit when enabled, and thrown after the finally block.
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
    /// IPMSDataSourceFactory IPMSOwnedObject wrapper class
    /// 
    /// Dotnet -> COM bridge class
    /// Translates calls from COM to dotnet
    /// Also performs basic conversion of exceptions from Dotnet to COM.
    /// 
    /// </summary>
    internal class IPMSDataSourceFactoryImpl : IPMSDataSourceFactory
    {
        /// <summary>
        /// Untyped; IDataSourceFactoryRef re-casts it on each call.
        /// </summary>
        private Object pureInnerObject;

        public IPMSDataSourceFactoryImpl(Object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IDataSourceFactory IDataSourceFactoryRef
        {
            get { return this.pureInnerObject as IDataSourceFactory; }
        }

        #region IPMSDataSourceFactory Members
        //--IPMSDataSourceFactory----------------------------------------------------------------
        #region createDataSource method -------------------------------------------
        void IPMSDataSourceFactory.createDataSource(System.String ident,
                                            ref System.Guid riid,
                                            out System.IntPtr ppIDataSource)
        {
            // Set before the try, so the out value is defined whenever the conversion call is not
            // reached.
            ppIDataSource = System.IntPtr.Zero;
            Exception comEx = null;
            // Read once per call, and the same value gates LogEntry and LogExit.
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataSourceFactory");
            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSourceFactory.createDataSource");

                object pDataSource = null;

                // Call the dotnet class
                if (this.IDataSourceFactoryRef != null)
                {
                    pDataSource = this.IDataSourceFactoryRef.CreateDataSource(ident);
                }
                // Return the COM object
                ComUtils.returnPureAsRequestedCOMInterface(pDataSource,
                                                      riid,
                                                      ref ppIDataSource);
            }
            catch (Exception e)
            {
                // Parse it
                comEx = ComUtils.ParseException(e);
            }
            finally
            {
                // By the time this runs, the catch has already stored the parsed exception, so the
                // exit log records the failure.
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSourceFactory.createDataSource", comEx);
            }
            // If Com exception throw it
            if (comEx != null)
            {
                // Rethrown outside the try/finally, so it bypasses the catch and follows the exit
                // log.
                throw comEx;
            }
        }
        #endregion
        #endregion
    }
}
