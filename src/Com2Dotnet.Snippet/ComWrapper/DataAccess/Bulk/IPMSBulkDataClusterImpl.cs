/*
 * Exposes a .NET object that implements IBulkDataCluster through the COM interface
 * IPMSBulkDataCluster, forwarding truncate, extend and createBulkData to it. Every method follows
 * the same sequence. It reads the logging switch and logs entry. It then casts the inner object
 * and calls it, or throws FailException if the cast fails. Any exception is converted by
 * ComUtils.ParseException, the exit is logged with that exception in finally, and only then is it
 * rethrown. The wrapper keeps no state besides the wrapped object, and casts that object again on
 * every access rather than caching the interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Bulk
{
    /// <summary>
    /// COM-Wrapper for interface <c>IBulkDataCluster</c>
    /// </summary>
    internal class IPMSBulkDataClusterImpl : IPMSBulkDataCluster
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="passedObject">the .Net object that this COM-Wrapper is wrapping</param>
        public IPMSBulkDataClusterImpl(object passedObject)
        {
            // The object is stored without a check. A non-matching object only shows up when a
            // method runs, through the FailException branch. A null object makes GetType throw
            // NullReferenceException while the message is built, and the same catch handles that.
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
        private IBulkDataCluster IBulkDataClusterRef
        {
            get
            {
                // The as-cast returns null instead of throwing when the object lacks
                // IBulkDataCluster, and each method tests that null to choose between forwarding
                // the call and throwing FailException.
                return pureInnerObject as IBulkDataCluster;
            }
        }
        #endregion private properties
        #region explicit interface implementations (private)
        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataCluster.Truncate</c> via inner interface variable <c>IBulkDataClusterRef</c>
        /// </summary>
        void IPMSBulkDataCluster.truncate()
        {
            Exception exc = null;
            // The switch is read once per call, so the entry log and the exit log of one call
            // always agree on whether logging happens.
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataCluster");
            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataCluster.truncate");
                }

                // Each access to the property repeats the cast, here once for the test and once
                // for the call.
                if (IBulkDataClusterRef != null)
                {
                    IBulkDataClusterRef.Truncate();
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataClusterRef or IPMSBulkDataClusterRef");
                }
            }
            catch (Exception ex)
            {
                // Any exception is captured in its converted form instead of leaving at once,
                // including the FailException thrown just above.
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLogging)
                {
                    // exc is null on success, so the exit record tells a successful call from a
                    // failed one.
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataCluster.truncate", exc);
                }
            }

            if (exc != null)
            {
                // The rethrow comes after finally, so the exit log is always written first. The
                // caller receives the exception returned by ParseException, not necessarily the
                // one that was caught.
                throw exc;
            }
        }

        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataCluster.Extend</c> via inner interface variable <c>IBulkDataClusterRef</c>
        /// </summary>
        void IPMSBulkDataCluster.extend(int lSize)
        {
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataCluster");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataCluster.extend");
                }

                if (IBulkDataClusterRef != null)
                {
                    // lSize goes to Extend unchanged; this wrapper does no range checking of its
                    // own.
                    IBulkDataClusterRef.Extend(lSize);
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataClusterRef or IPMSBulkDataClusterRef");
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
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataCluster.extend", exc);
                }
            }

            if (exc != null)
            {
                throw exc;
            }
        }

        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataCluster.CreateBulkData</c> via inner interface variable <c>IBulkDataClusterRef</c>
        /// </summary>
        void IPMSBulkDataCluster.createBulkData(int size,
                            ref Guid riid,
                            out IntPtr ppIBulkData)
        {
            // The out pointer must be definitely assigned before it can be passed by ref to
            // returnPureAsRequestedCOMInterface. It stays IntPtr.Zero if anything fails before
            // that call.
            ppIBulkData = IntPtr.Zero;
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataCluster");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataCluster.createBulkData");
                }

                // Because this is declared dynamic, the call to returnPureAsRequestedCOMInterface
                // below is bound at run time using the actual type of the object that
                // CreateBulkData returns.
                dynamic resultObj = null;

                if (IBulkDataClusterRef != null)
                {
                    resultObj = IBulkDataClusterRef.CreateBulkData(size);
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataClusterRef or IPMSBulkDataClusterRef");
                }

                // This runs only after CreateBulkData succeeds. It gets the caller's interface id
                // and may write the resulting pointer into ppIBulkData, and any exception it
                // raises is handled the same way as one from the inner call.
                ComUtils.returnPureAsRequestedCOMInterface(resultObj, riid, ref ppIBulkData);
            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataCluster.createBulkData", exc);
                }
            }

            if (exc != null)
            {
                throw exc;
            }
        }

        #endregion
    }

}
