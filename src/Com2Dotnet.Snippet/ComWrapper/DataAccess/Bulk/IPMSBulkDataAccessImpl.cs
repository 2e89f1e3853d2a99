/*
 * Lets COM callers read bulk data from an inner IBulkDataAccess. getBulk passes the maximum count
 * and the caller's byte array to GetBulk and reports the returned count back through lAct. Errors
 * are converted with ComUtils.ParseException, logged on exit when logging is on, and rethrown
 * after the finally block.
 */
using System;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Bulk
{
    class IPMSBulkDataAccessImpl : IPMSBulkDataAccess
    {
        private object pureInnerObject;

        public IPMSBulkDataAccessImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        private IBulkDataAccess IBulkDataAccessRef
        {
            get { return this.pureInnerObject as IBulkDataAccess; }
        }

        void IPMSBulkDataAccess.getBulk(int lMax, byte[] b, out int lAct)
        {
            // Set first so lAct has a value on every path; it stays zero if GetBulk throws.
            lAct = 0;
            Exception exceptionToThrow = null;
            bool loggingFlag = ComUtils.EntryExitLogging("IPMSBulkDataAccess");
            try
            {
                if (loggingFlag)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataAccess.getBulk");
                }

                if (null != IBulkDataAccessRef)
                {
                    // The count from GetBulk is converted to int with an explicit cast to fit the
                    // out parameter.
                    lAct = (int) IBulkDataAccessRef.GetBulk(lMax, ref b);
                }
                else
                {
                    // The exception is thrown inside try so a missing interface is logged and
                    // rethrown like other errors.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataAccessRef or IPMSBulkDataAccessRef");
                }
            }
            catch (Exception e)
            {
                exceptionToThrow = ComUtils.ParseException(e);
            }
            finally
            {
                if (loggingFlag)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataAccess.getBulk", exceptionToThrow);
                }
            }

            if (null != exceptionToThrow)
            {
                throw exceptionToThrow;
            }
        }
    }
}
