/*
 * Adapts a wrapped object to the COM-facing IPMSBulkDataSharedPut interface by forwarding abort,
 * fix and actual-size calls to its IBulkDataSystemSharedPutUnsafe implementation. Each member
 * follows one pattern. It reads the entry/exit logging flag once, logs entry and does its work. It
 * catches any exception and passes it through ComUtils.ParseException, logs exit with that
 * exception, and only then rethrows it. When the wrapped object does not implement the target
 * interface, the three forwarding members return without doing anything instead of failing.
 */
using System;
using System.Reflection;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Log;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Bulk
{
    /// <summary>
    /// Summary description for IPMSBulkDataSharedPutImpl.
    /// </summary>
	internal class IPMSBulkDataSharedPutImpl: Ipms.DataAccess.Bulk.IPMSBulkDataSharedPut
    {
        /// <summary>
        /// The wrapped object, held as a plain object; every member reaches it through
        /// IBulkDataSharedPutRef rather than through a typed field.
        /// </summary>
        private object pureInnerObject;

        /// <summary>
        /// Stores the passed object as given; whether it implements the target interface is checked
        /// on each call, not here.
        /// </summary>
        public IPMSBulkDataSharedPutImpl(object passedObject)
        {
            this.pureInnerObject = passedObject;
        }

        /// <summary>
        /// Re-casts the wrapped object with 'as' on every read, so it yields null rather than
        /// throwing when the object lacks IBulkDataSystemSharedPutUnsafe; callers test for null
        /// before using it.
        /// </summary>
        private Public.Interfaces.DataAccess.Bulk.IBulkDataSystemSharedPutUnsafe IBulkDataSharedPutRef
        {
            get { return pureInnerObject as Public.Interfaces.DataAccess.Bulk.IBulkDataSystemSharedPutUnsafe; }
        }
      

        #region IPMSBulkDataSharedPut Members

        /// <summary>
        /// Asks the wrapped object to abort its shared put; a wrapped object without the interface
        /// makes this a no-op that still writes the entry and exit log records.
        /// </summary>
        void Ipms.DataAccess.Bulk.IPMSBulkDataSharedPut.abortShared()
        {
            Exception caughtException = null;
            // Captured once into a local so the entry and exit logging decisions agree for the
            // whole call.
            bool logging = ComUtils.EntryExitLogging("IPMSBulkDataSharedPut");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataSharedPut.abortShared");

                if (IBulkDataSharedPutRef != null)
                    IBulkDataSharedPutRef.AbortSystemSharedUnsafe();

            }
            catch (Exception exc)
            {
                // The exception is stored rather than rethrown here so the finally block can
                // record it in the exit log first.
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataSharedPut.abortShared", caughtException);
            }
            // Rethrown only after the exit log has been written; what is thrown is the value
            // ParseException returned, which need not be the original exception object.
            if (caughtException != null)
                throw caughtException;
        }

        /// <summary>
        /// Same flow as abortShared but forwards to FixSystemSharedUnsafe; a missing interface is
        /// again ignored without error.
        /// </summary>
        void Ipms.DataAccess.Bulk.IPMSBulkDataSharedPut.fixShared()
        {
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSBulkDataSharedPut");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataSharedPut.fixShared");

                if (IBulkDataSharedPutRef != null)
                    IBulkDataSharedPutRef.FixSystemSharedUnsafe();

            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataSharedPut.fixShared", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        /// <summary>
        /// Writes lAct straight into ActualSizeSystemSharedUnsafe with no range check in this
        /// method; a value such as 0 or -1 is passed on unchanged, and any rejection comes back
        /// from the wrapped object as an exception.
        /// </summary>
        void Ipms.DataAccess.Bulk.IPMSBulkDataSharedPut.setActualSize(int lAct)
        {
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSBulkDataSharedPut");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataSharedPut.setActualSize");

                if (IBulkDataSharedPutRef != null)
                    IBulkDataSharedPutRef.ActualSizeSystemSharedUnsafe = lAct;

            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataSharedPut.setActualSize", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        void Ipms.DataAccess.Bulk.IPMSBulkDataSharedPut.getBulkPutRef(byte[] b, out int lAct)
        {
            // An out parameter must be assigned before the method can leave by any path, including
            // the exception path, so it starts at 0.
            lAct = 0;
            Exception caughtException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSBulkDataSharedPut");
            try
            {
                if (logging)
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataSharedPut.getBulkPutRef");

                throw new MissingMethodException();

            }
            catch (Exception exc)
            {
                caughtException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSBulkDataSharedPut.getBulkPutRef", caughtException);
            }
            if (caughtException != null)
                throw caughtException;
        }

        #endregion

    }
}
