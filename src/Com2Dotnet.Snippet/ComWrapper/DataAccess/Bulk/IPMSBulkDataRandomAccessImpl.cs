/*
 * Wraps a .NET object that implements IBulkDataRandomAccess behind the COM interface
 * IPMSBulkDataRandomAccess, forwarding segment reads to GetBulkSegment. The single method follows
 * the shared sequence. It sets the out count to 0 and logs entry if enabled, then casts and
 * forwards or throws FailException. Any exception is converted by ComUtils.ParseException, the
 * exit is logged in finally, and the exception is rethrown afterwards.
 */
using System;
using System.Security;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Bulk
{
    /// <summary>
    /// COM-Wrapper for interface <c>IBulkDataRandomAccess</c>
    /// </summary>
    internal class IPMSBulkDataRandomAccessImpl : IPMSBulkDataRandomAccess
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="passedObject">the .Net object that this COM-Wrapper is wrapping</param>
        public IPMSBulkDataRandomAccessImpl(object passedObject)
        {
            // Stored unchecked; support for the interface is tested only when getBulkSegment runs.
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
        private IBulkDataRandomAccess IBulkDataRandomAccessRef
        {
            get
            {
                // Returns null instead of throwing when the object lacks IBulkDataRandomAccess,
                // which selects the FailException branch below.
                return pureInnerObject as IBulkDataRandomAccess;
            }
        }
        #endregion private properties
        #region explicit interface implementations (private)
        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataRandomAccess.GetBulkSegment</c> via inner interface variable <c>IBulkDataRandomAccessRef</c>
        /// </summary>
        void IPMSBulkDataRandomAccess.getBulkSegment(Int32 offset,
                                  Int32 lMax,
                                  Byte[] b,
                                  out Int32 lAct)
        {
            // lAct reports 0 whenever the cast fails or the inner call throws.
            lAct = 0;
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataRandomAccess");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataRandomAccess.getBulkSegment");
                }

                if (IBulkDataRandomAccessRef != null)
                {
                    // offset and lMax are forwarded as given, b is passed by ref, and the last
                    // argument is fixed at 0L. The returned value is converted to int and becomes
                    // lAct.
                    lAct = (int)IBulkDataRandomAccessRef.GetBulkSegment(offset, lMax, ref b, 0L);
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataRandomAccessRef or IPMSBulkDataRandomAccessRef");
                }
            }
            catch (Exception ex)
            {
                // The converted exception is kept so finally can log it before it is rethrown.
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataRandomAccess.getBulkSegment", exc);
                }
            }

            if (exc != null)
            {
                // The exception thrown here is the one ParseException returned, raised only after
                // the exit log is written.
                throw exc;
            }
        }
        #endregion
    }

}
