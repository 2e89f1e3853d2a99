/*
 * Wraps a .NET object that implements IBulkData behind the COM interface IPMSBulkData, exposing
 * its IsFixed flag and Size as int out parameters. Each getter follows the shared sequence: set a
 * default of 0, log entry if enabled, cast and read or else throw FailException, convert any
 * exception with ComUtils.ParseException, log exit in finally, then rethrow. The inner object is
 * cast again on each access and is never cached.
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
    /// COM-Wrapper for interface <c>IBulkData</c>
    /// </summary>
    internal class IPMSBulkDataImpl : IPMSBulkData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="passedObject">the .Net object that this COM-Wrapper is wrapping</param>
        public IPMSBulkDataImpl(object passedObject)
        {
            // Stored without a check; a null or non-matching object only surfaces when a getter is
            // called.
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
        private IBulkData IBulkDataRef
        {
            get
            {
                // The as-cast returns null rather than throwing when the object lacks IBulkData.
                return pureInnerObject as IBulkData;
            }
        }
        #endregion private properties
        #region explicit interface implementations (private)
        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkData.IsFixed</c> via inner interface variable <c>IBulkDataRef</c>
        /// </summary>
        void IPMSBulkData.isFixed(out int isFixed)
        {
            // 0 is what the caller receives when the cast or the property read fails.
            isFixed = 0;
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkData");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkData.isFixed");
                }

                if (IBulkDataRef != null)
                {
                    // Converts the bool property to the int form the COM signature uses: true
                    // gives 1, false gives 0.
                    isFixed = IBulkDataRef.IsFixed ? 1 : 0;
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataRef or IPMSBulkDataRef");
                }
            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkData.isFixed", exc);
                }
            }

            if (exc != null)
            {
                throw exc;
            }
        }

        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkData.Size</c> via inner interface variable <c>IBulkDataRef</c>
        /// </summary>
        void IPMSBulkData.getSize(out int size)
        {
            // As in isFixed, this default of 0 is left behind on failure.
            size = 0;
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkData");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkData.getSize");
                }

                if (IBulkDataRef != null)
                {
                    // The explicit (int) conversion fits Size into the int out parameter; no range
                    // check is made here.
                    size = (int)IBulkDataRef.Size;
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataRef or IPMSBulkDataRef");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the FailException thrown above, is replaced by the
                // converted form that is rethrown later.
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkData.getSize", exc);
                }
            }

            if (exc != null)
            {
                // The rethrow comes after finally, so the exit log records the failure before the
                // caller sees it.
                throw exc;
            }
        }

        #endregion
    }

}
