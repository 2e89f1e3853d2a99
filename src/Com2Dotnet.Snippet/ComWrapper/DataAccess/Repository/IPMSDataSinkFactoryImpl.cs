/*
 * Exposes a .NET data sink factory through the IPMSDataSinkFactory interface. On each
 * createDataSink call, the wrapper casts the untyped wrapped object to IDataSinkFactory and asks
 * it for a sink by identifier. ComUtils then hands the result back as an interface pointer of the
 * requested riid. Any exception raised along the way is converted by ComUtils.ParseException,
 * logged on exit when entry/exit logging is on for this interface, and only then thrown to the
 * caller.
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
    /// IPMSDataSinkFactory IPMSOwnedObject wrapper class
    /// 
    /// Dotnet -> COM bridge class
    /// Translates calls from COM to dotnet
    /// Also performs basic conversion of exceptions from Dotnet to COM.
    /// 
    /// </summary>
    internal class IPMSDataSinkFactoryImpl : IPMSDataSinkFactory
    {
        /// <summary>
        /// Held as a plain Object, and the typed view comes from a cast on every call. An object
        /// that lacks IDataSinkFactory is therefore detected only when a method runs.
        /// </summary>
        private Object pureInnerObject;
        public IPMSDataSinkFactoryImpl(Object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IDataSinkFactory IDataSinkFactoryRef
        {
            get { return this.pureInnerObject as IDataSinkFactory; }
        }

        #region IPMSDataSinkFactory Members
        //--IPMSDataSinkFactory----------------------------------------------------------------
        #region createDataSink method -------------------------------------------
        void IPMSDataSinkFactory.createDataSink(System.String ident,
                                            ref System.Guid riid, 
                                            out System.IntPtr ppIDataSink)
        {
            // An out parameter must be assigned on every normal return, and the assignment in
            // returnPureAsRequestedCOMInterface can be skipped. Setting it here means the caller
            // starts from a zero pointer.
            ppIDataSink = System.IntPtr.Zero;
            Exception comEx = null;
            bool EntryExitLoggingFlag = ComUtils.EntryExitLogging("IPMSDataSinkFactory");
            try
            {
                // Log
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSinkFactory.createDataSink");

                object  pDataSink = null;

                // Call the dotnet class
                if (this.IDataSinkFactoryRef != null)
                {
                    pDataSink = this.IDataSinkFactoryRef.CreateDataSink(ident);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName
                        + " does not support interfaces IDataSinkFactoryRef or IPMSDataSinkFactoryRef");
                }
                // Return the COM object
                ComUtils.returnPureAsRequestedCOMInterface(pDataSink,
                                                      riid,
                                                      ref ppIDataSink);
            }
            catch (Exception e)
            {
                // Parse it
                comEx = ComUtils.ParseException(e);
            }
            finally
            {
                // This runs after the catch, so comEx already holds the parsed exception on
                // failure and is null on success.
                if (EntryExitLoggingFlag == true)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSinkFactory.createDataSink", comEx);
            }
            // If Com exception throw it
            if (comEx != null)
            {
                // Thrown outside the try so it is not parsed a second time, and only after the
                // exit log has been written.
                throw comEx;
            }
        }
        #endregion
        #endregion
    }
}
