/*
 * Bridges IPMSDataSink calls to a .NET IDataSink held as an untyped object. connectToSink asks the
 * sink for a connection and returns it as a pointer of the caller's requested interface. init
 * checks the passed riid against ComUtils.IPMSDataObjectGuid, wraps the raw data object pointer
 * through PureDotnetWrapperFactory and passes the wrapper on. Both methods follow the same steps:
 * optional entry log, the cast and call, conversion of any exception by ComUtils.ParseException,
 * an exit log with that outcome, then a throw after the finally block.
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
    /// IPMSDataSink IPMSOwnedObject wrapper class
    /// 
    /// Dotnet -> COM bridge class
    /// Translates calls from COM to dotnet
    /// Also performs basic conversion of exceptions from Dotnet to COM.
    /// 
    /// </summary>
    internal class IPMSDataSinkImpl : IPMSDataSink
    {
        /// <summary>
        /// IDataSinkRef checks this object against IDataSink afresh on every call. A mismatch
        /// surfaces as a FailException naming its runtime type.
        /// </summary>
        private Object pureInnerObject;
        public IPMSDataSinkImpl(Object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IDataSink IDataSinkRef
        {
            get { return this.pureInnerObject as IDataSink; }
        }

        #region IPMSDataSink Members
        //-- IPMSDataSink ------------------------------------------------------------------

        #region connectToSink method ------------------------------------------------------
        void IPMSDataSink.connectToSink(ref System.Guid riid, 
                                    out System.IntPtr ppIDataSinkConnection)
        {
            // C# requires the out value to be set on every normal return. If anything fails before
            // returnPureAsRequestedCOMInterface, the pointer stays zero.
            ppIDataSinkConnection = System.IntPtr.Zero;
            Exception comEx = null;
            // Read once, so the same flag decides both LogEntry and LogExit for this call.
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataSink");

            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSink.connectToSink");

                object  pDataSinkConnection = null;

                // Call the dotnet class
                if (this.IDataSinkRef != null)
                {
                    pDataSinkConnection = this.IDataSinkRef.ConnectToSink();
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName
                        + " does not support interfaces IDataSinkRef or IPMSDataSinkRef");
                }
               
                
               // Return the COM object
               ComUtils.returnPureAsRequestedCOMInterface( pDataSinkConnection,
                                                          riid,
                                                          ref ppIDataSinkConnection);
            }
            catch (Exception e)
            {
                // Parse it
                comEx = ComUtils.ParseException(e);
            }
            finally
            {
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSink.connectToSink", comEx);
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
        /// The data object arrives as a raw pointer plus its interface id rather than a .NET
        /// reference. The id is checked and the pointer wrapped before the sink sees it.
        /// </summary>
        void IPMSDataSink.init(ref System.Guid riid,
                           System.IntPtr pIDataObject)
        {
            Exception comEx = null;
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataSink");

            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSink.init");

                // Runs before the wrapper is built, and anything it throws goes through the same
                // catch as a failing Init.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                // Conversion (if it doesn't conform IPMSDataObject here result is null)
                object pDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                // Call the dotnet class
                if (this.IDataSinkRef != null)
                {
                    // The as cast yields null when the wrapper is not an IDataObject, so Init can
                    // receive null and must cope with it.
                    this.IDataSinkRef.Init(pDataObject as IDataObject);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName
                        + " does not support interfaces IDataSinkRef or IPMSDataSinkRef");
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
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSink.init", comEx);
            }
            // If DotNet exception throw it
            if (comEx != null)
            {
                // Thrown only after LogExit, so the exit record always comes before the failure
                // reaches the caller.
                throw comEx;
            }
        }
        #endregion
       
        #endregion
    }
}
