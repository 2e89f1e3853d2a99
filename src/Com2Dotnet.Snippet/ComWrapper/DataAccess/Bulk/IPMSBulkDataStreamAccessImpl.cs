/*
 * Adapts a wrapped object to the COM-facing IPMSBulkDataStreamAccess interface, forwarding skip
 * and read requests to its IBulkDataStreamAccess implementation. It translates the results into
 * COM-style integer out parameters, turning the boolean end flag into 1 or 0. Every failure is
 * passed through ComUtils.ParseException and rethrown after the exit log, including a wrapped
 * object that lacks the interface, which raises a FailException naming its type.
 */
using System;
using System.Reflection;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Bulk
{
    /// <summary>
    /// Summary description for IPMSBulkDataStreamAccessImpl.
    /// </summary>
	internal class IPMSBulkDataStreamAccessImpl: Ipms.DataAccess.Bulk.IPMSBulkDataStreamAccess
    {
        /// <summary>
        /// The wrapped object as received; typed access goes only through IBulkDataStreamAccessRef.
        /// </summary>
        private object pureInnerObject;

        public IPMSBulkDataStreamAccessImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Recomputed with 'as' on each access, so it is null whenever the wrapped object does not
        /// implement IBulkDataStreamAccess.
        /// </summary>
        private Public.Interfaces.DataAccess.Bulk.IBulkDataStreamAccess IBulkDataStreamAccessRef
        {
            get { return pureInnerObject as Public.Interfaces.DataAccess.Bulk.IBulkDataStreamAccess; }
        }
      

        #region IPMSBulkDataStreamAccess Members

        /// <summary>
        /// Skips up to lMax units of the stream. lAct receives the count the wrapped object reports
        /// as skipped, and atEnd is 1 when it reports that the end was reached.
        /// </summary>
        void Ipms.DataAccess.Bulk.IPMSBulkDataStreamAccess.skipNext(int lMax, out int lAct, out int atEnd)
        {
            // Both outputs start at 0, so a failed call reports nothing skipped and not at end.
            lAct = 0;
            atEnd = 0;
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSBulkDataStreamAccess");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataStreamAccess.skipNext");

                Boolean iAtEnd = false;

                if (IBulkDataStreamAccessRef != null)
                {
                   // The returned count is cast to int and the flag mapped to 1 or 0; for example,
                   // a reported count of 300 with the end flag true gives lAct 300 and atEnd 1.
                   lAct = (int)IBulkDataStreamAccessRef.SkipNext(lMax, out iAtEnd);
                   atEnd = (iAtEnd)?1:0;
                }

                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataStreamAccessRef or IPMSBulkDataStreamAccessRef");

            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataStreamAccess.skipNext", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        /// <summary>
        /// Reads from the stream into the caller's array b, reporting the count read in lAct and
        /// end-of-stream in atEnd with the same 1/0 mapping as skipNext.
        /// </summary>
        void Ipms.DataAccess.Bulk.IPMSBulkDataStreamAccess.readNext(int lMax, byte[] b, out int lAct, out int atEnd)
        {
            lAct = 0;
            atEnd = 0;
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSBulkDataStreamAccess");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataStreamAccess.readNext");


                Boolean iAtEnd = false;

                if (IBulkDataStreamAccessRef != null)
                {
                   // Passes lMax as both of the first two arguments and 0 as the fourth. b goes by
                   // ref, but it is a by-value parameter of this method, so an array the wrapped
                   // object assigns in its place would not reach this method's caller; only writes
                   // into the passed array are seen.
                   lAct = (int)IBulkDataStreamAccessRef.ReadNext(lMax, lMax, ref b, 0, out iAtEnd); 
                    atEnd = (iAtEnd)?1:0;
                }
                else
                    throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataStreamAccessRef or IPMSBulkDataStreamAccessRef");


            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataStreamAccess.readNext", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        #endregion



    }
}
