/*
 * Forwards addBulkRef and releaseBulkRef from the COM interface IPMSBulkDataSharedAccess to
 * AddSystemSharedUnsafeBulkRef and ReleaseSystemSharedUnsafeBulkRef on a .NET object that
 * implements IBulkDataSystemSharedAccessUnsafe. Unlike the other wrappers, these two methods raise
 * no FailException when the inner object lacks that interface. The cast yields null and the call
 * returns without doing anything. Exceptions follow the shared pattern: they are converted by
 * ComUtils.ParseException, recorded by the exit log in finally, and rethrown afterwards.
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
    /// COM-Wrapper for interface <c>IBulkDataSharedAccess</c>
    /// </summary>
    internal class IPMSBulkDataSharedAccessImpl : IPMSBulkDataSharedAccess
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="passedObject">the .Net object that this COM-Wrapper is wrapping</param>
        public IPMSBulkDataSharedAccessImpl(object passedObject)
        {
            // Stored without a check; when the object lacks the interface, add and release simply
            // do nothing.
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
        private IBulkDataSystemSharedAccessUnsafe IBulkDataSharedAccessRef
        {
            get
            {
                // Although the property is named after IBulkDataSharedAccess, it casts to
                // IBulkDataSystemSharedAccessUnsafe, so only objects implementing that interface
                // receive the calls.
                return pureInnerObject as IBulkDataSystemSharedAccessUnsafe;
            }
        }
        #endregion private properties
        #region explicit interface implementations (private)
        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataSharedAccess.ReleaseBulkRef</c> via inner interface variable <c>IBulkDataSharedAccessRef</c>
        /// </summary>
        void IPMSBulkDataSharedAccess.releaseBulkRef()
        {
            Exception exc = null;
            // Read once so that this call's entry and exit logs stay paired.
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataSharedAccess");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataSharedAccess.releaseBulkRef");
                }

                // There is no else branch, so an object without the interface makes this call a
                // no-op that still logs entry and exit with a null exception.
                if (IBulkDataSharedAccessRef != null)
                {
                    // The wrapper keeps no count of its own; each release goes straight to the
                    // inner object.
                    IBulkDataSharedAccessRef.ReleaseSystemSharedUnsafeBulkRef();
                }

            }
            catch (Exception ex)
            {
                // Only exceptions raised by the inner call can arrive here, because a failed cast
                // throws nothing.
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataSharedAccess.releaseBulkRef", exc);
                }
            }

            if (exc != null)
            {
                // The converted exception is rethrown after the exit log has recorded it.
                throw exc;
            }
        }

        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataSharedAccess.AddBulkRef</c> via inner interface variable <c>IBulkDataSharedAccessRef</c>
        /// </summary>
        void IPMSBulkDataSharedAccess.addBulkRef()
        {
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataSharedAccess");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataSharedAccess.addBulkRef");
                }

                // As in releaseBulkRef, a failed cast skips the call silently instead of raising
                // FailException.
                if (IBulkDataSharedAccessRef != null)
                {
                    // Each add goes straight to the inner object, with nothing counted or cached
                    // in the wrapper.
                    IBulkDataSharedAccessRef.AddSystemSharedUnsafeBulkRef();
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
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataSharedAccess.addBulkRef", exc);
                }
            }

            if (exc != null)
            {
                // The rethrow follows finally, so the failure is always logged before the caller
                // sees it.
                throw exc;
            }
        }

        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataSharedAccess.GetBulkRef</c> via inner interface variable <c>IBulkDataSharedAccessRef</c>
        /// </summary>
        void IPMSBulkDataSharedAccess.getBulkRef(Byte[] b,
                                  out Int32 lSize)
        {
            // lSize is given 0 first, so it has a defined value even though the method leaves
            // through the exception path.
            lSize = 0;
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataSharedAccess");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataSharedAccess.getBulkRef");
                }

                throw new MissingMethodException();

            }
            catch (Exception ex)
            {
                // The thrown exception passes through ParseException like any other before the
                // exit log records it.
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataSharedAccess.getBulkRef", exc);
                }
            }

            if (exc != null)
            {
                // The caller receives the converted exception after the exit log is written.
                throw exc;
            }
        }
        #endregion
    }

}
