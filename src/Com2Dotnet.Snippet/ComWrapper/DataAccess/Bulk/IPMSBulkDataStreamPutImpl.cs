/*
 * Exposes a wrapped object through the COM-facing IPMSBulkDataStreamPut interface, forwarding
 * abort, fix and bulk-put calls to its IBulkDataStreamPut implementation. Each member checks for
 * that interface on every call and throws a FailException naming the wrapped type when it is
 * missing. Failures are caught and passed through ComUtils.ParseException. They are logged on exit
 * when entry/exit logging is on and rethrown after the finally block, so the exit record is
 * written before the exception reaches the COM caller.
 */
using System;
using System.Reflection;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Bulk
{
    /// <summary>
    /// Summary description for IPMSBulkDataStreamPutImpl.
    /// </summary>
	internal class IPMSBulkDataStreamPutImpl: Ipms.DataAccess.Bulk.IPMSBulkDataStreamPut
    {
        /// <summary>
        /// The wrapped object as received; typed access goes through IBulkDataStreamPutRef.
        /// </summary>
        private object pureInnerObject;

        public IPMSBulkDataStreamPutImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Uses 'as', so a wrapped object without IBulkDataStreamPut yields null and each member
        /// takes its FailException branch.
        /// </summary>
        private Public.Interfaces.DataAccess.Bulk.IBulkDataStreamPut IBulkDataStreamPutRef
        {
            get { return pureInnerObject as Public.Interfaces.DataAccess.Bulk.IBulkDataStreamPut; }
        }


        #region IPMSBulkDataStreamPut Members

        /// <summary>
        /// Forwards an abort of the stream to the wrapped object.
        /// </summary>
        void Ipms.DataAccess.Bulk.IPMSBulkDataStreamPut.abortStream()
        {
            
            Exception caughtException = null;
            // Every member of this class passes the same interface name here, so their logging is
            // switched by the same call.
            bool logging = ComUtils.EntryExitLogging("IPMSBulkDataStreamPut");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataStreamPut.abortStream");

                if (IBulkDataStreamPutRef != null)
                {
                    IBulkDataStreamPutRef.AbortStream();
                }
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataStreamPutRef or IPMSBulkDataStreamPutRef");
            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataStreamPut.abortStream", caughtException);
            }
            if (caughtException != null)
                throw caughtException;    
        }

        /// <summary>
        /// Forwards fixStream; unlike the shared-put wrapper, a missing interface here is an error
        /// rather than a no-op.
        /// </summary>
        void Ipms.DataAccess.Bulk.IPMSBulkDataStreamPut.fixStream()
        {
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSBulkDataStreamPut");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataStreamPut.fixStream");

                if (IBulkDataStreamPutRef != null)
                {
                    IBulkDataStreamPutRef.FixStream();
                }
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataStreamPutRef or IPMSBulkDataStreamPutRef");

            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataStreamPut.fixStream", caughtException);
            }
            if (caughtException != null)
                throw caughtException;   
        }

        /// <summary>
        /// lSize and b are passed through unchanged. Whether lSize agrees with b.Length, for
        /// example 100 against a 64-byte array, is for the wrapped object to enforce, and its
        /// exception comes back through the catch below.
        /// </summary>
        void Ipms.DataAccess.Bulk.IPMSBulkDataStreamPut.putBulk(int lSize, byte[] b)
        {
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSBulkDataStreamPut");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataStreamPut.putBulk");

                if (IBulkDataStreamPutRef != null)
                {
                    IBulkDataStreamPutRef.PutBulk(lSize, b);
                }
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataStreamPutRef or IPMSBulkDataStreamPutRef");

               
            }
            catch (Exception exc)
            {
                // The parsed exception is both what the exit log records and what the final throw
                // sends to the COM caller.
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataStreamPut.putBulk", caughtException );
            }
            // Thrown outside the try/finally so the exit log, which needs the parsed exception, is
            // complete first.
            if (caughtException != null)
                throw caughtException;  
        }

        #endregion

    }
}
