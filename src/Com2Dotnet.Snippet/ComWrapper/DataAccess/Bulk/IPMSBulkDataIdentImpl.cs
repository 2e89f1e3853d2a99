using System;
using System.Security;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Bulk
{
    /// <summary>
    /// COM-Wrapper for interface <c>IBulkDataIdent</c>
    /// </summary>
    internal class IPMSBulkDataIdentImpl : IPMSBulkDataIdent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="passedObject">the .Net object that this COM-Wrapper is wrapping</param>
        public IPMSBulkDataIdentImpl(object passedObject)
        {
            // The object is stored untyped and only cast when a method runs, so an object lacking
            // IBulkDataIdent is accepted here and fails only when getIdent is called.
            pureInnerObject = passedObject;
        }

        #region private data members
        /// <summary>
        /// the .Net object that this COM-Wrapper is wrapping
        /// </summary>
        private object pureInnerObject;
        #endregion private data members

        #region private properties
        /// <summary>
        /// helper property conveniently providing a safe cast to the inner object
        /// </summary>
        private IBulkDataIdent IBulkDataIdentRef
        {
            get
            {
                // The as cast yields null instead of throwing when the object does not implement
                // IBulkDataIdent; getIdent turns that null into a FailException.
                return pureInnerObject as IBulkDataIdent;
            }
        }
        #endregion private properties
        #region explicit interface implementations (private)
        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataIdent.Ident</c> via inner interface variable <c>IBulkDataIdentRef</c>
        /// </summary>
        void IPMSBulkDataIdent.getIdent(out string ident)
        {
            // Assigned before anything can fail, so COM always receives a defined value, an empty
            // string when the call fails.
            ident = "";
            Exception exc = null;
            // Read once per call so entry and exit logging are either both written or both
            // skipped.
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataIdent");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataIdent.getIdent");
                }

                if (IBulkDataIdentRef != null)
                {
                    ident = IBulkDataIdentRef.Ident;
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataIdentRef or IPMSBulkDataIdentRef");
                }
            }
            catch (Exception ex)
            {
                // The exception is kept rather than thrown here so the finally block can pass it
                // to the exit log.
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataIdent.getIdent", exc);
                }
            }

            // Thrown only after the finally block, so the exit log records the failure before it
            // reaches the caller.
            if (exc != null)
            {
                throw exc;
            }
        }

        #endregion
    }

}
