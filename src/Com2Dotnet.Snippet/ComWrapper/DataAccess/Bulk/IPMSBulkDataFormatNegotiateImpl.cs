/*
 * Adapts a .NET object that implements IBulkDataFormatNegotiate to the COM interface
 * IPMSBulkDataFormatNegotiate. It covers read and write format queries, getting bulk data in a
 * format or for writing in one, and reading the current format and the filler byte. Each method
 * first sets its out parameter to a default, so a failed call leaves 0, null or IntPtr.Zero
 * behind. The inner object is cast on every use, and if it lacks the interface a FailException
 * naming its type is raised. Every exception is converted by ComUtils.ParseException, recorded by
 * the exit log in finally, and rethrown only after that.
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
    /// COM-Wrapper for interface <c>IBulkDataFormatNegotiate</c>
    /// </summary>
    internal class IPMSBulkDataFormatNegotiateImpl : IPMSBulkDataFormatNegotiate
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="passedObject">the .Net object that this COM-Wrapper is wrapping</param>
        public IPMSBulkDataFormatNegotiateImpl(object passedObject)
        {
            // The object is stored unchecked; whether it supports the interface is decided
            // separately in each call.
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
        private IBulkDataFormatNegotiate IBulkDataFormatNegotiateRef
        {
            get
            {
                // Returns null instead of throwing when the object does not implement
                // IBulkDataFormatNegotiate; every method tests for that null before forwarding.
                return pureInnerObject as IBulkDataFormatNegotiate;
            }
        }
        #endregion private properties
        #region explicit interface implementations (private)
        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataFormatNegotiate.IsBulkDataFormatSupportedForRead</c> via inner interface variable <c>IBulkDataFormatNegotiateRef</c>
        /// </summary>
        void IPMSBulkDataFormatNegotiate.isBulkDataFormatSupportedForRead(string formatString,
                                      out int bFormatSupportedForRead)
        {
            // C# requires an out parameter to be assigned before a normal return, and this default
            // of 0 is what the caller gets if the cast or the inner call fails.
            bFormatSupportedForRead = 0;
            Exception exc = null;
            // Read once and reused for both the entry and the exit log, so the two logs of one
            // call stay paired.
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataFormatNegotiate");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.isBulkDataFormatSupportedForRead");
                }

                if (IBulkDataFormatNegotiateRef != null)
                {
                    // formatString is passed on unchanged, null included. The inner result is
                    // assigned directly to the int out parameter.
                    bFormatSupportedForRead = IBulkDataFormatNegotiateRef.IsBulkDataFormatSupportedForRead(formatString);
                }
                else
                {
                    // The message embeds the inner object's full type name, so the converted
                    // exception identifies which object was wrapped.
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataFormatNegotiateRef or IPMSBulkDataFormatNegotiateRef");
                }
            }
            catch (Exception ex)
            {
                // Capturing the exception here instead of letting it propagate lets finally record
                // the failure in the exit log before it leaves the method.
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                if (doLogging)
                {
                    // exc is still null after a successful call, so the exit record tells success
                    // from failure.
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.isBulkDataFormatSupportedForRead", exc);
                }
            }

            if (exc != null)
            {
                // What is rethrown is the exception returned by ParseException, not necessarily
                // the one the catch received.
                throw exc;
            }
        }

        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataFormatNegotiate.IsBulkDataFormatSupportedForWrite</c> via inner interface variable <c>IBulkDataFormatNegotiateRef</c>
        /// </summary>
        void IPMSBulkDataFormatNegotiate.isBulkDataFormatSupportedForWrite(string formatString,
                                      out int bFormatSupportedForWrite)
        {
            // Same default rule as the read query: 0 remains if the cast or the inner call fails.
            bFormatSupportedForWrite = 0;
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataFormatNegotiate");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.isBulkDataFormatSupportedForWrite");
                }

                if (IBulkDataFormatNegotiateRef != null)
                {
                    // Mirrors the read query, but asks the inner object about writing in
                    // formatString.
                    bFormatSupportedForWrite = IBulkDataFormatNegotiateRef.IsBulkDataFormatSupportedForWrite(formatString);
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataFormatNegotiateRef or IPMSBulkDataFormatNegotiateRef");
                }
            }
            catch (Exception ex)
            {
                exc = ComUtils.ParseException(ex);
            }
            finally
            {
                // The exit log runs on every path, whether the call succeeded, failed the cast, or
                // threw inside the inner call.
                if (doLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.isBulkDataFormatSupportedForWrite", exc);
                }
            }

            if (exc != null)
            {
                throw exc;
            }
        }

        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataFormatNegotiate.GiveBulkInFormat</c> via inner interface variable <c>IBulkDataFormatNegotiateRef</c>
        /// </summary>
        void IPMSBulkDataFormatNegotiate.giveBulkInFormat(string formatString,
                                  ref Guid riid,
                                  out IntPtr ppIBulkData)
        {
            // Zeroed first because it is passed by ref below, which needs definite assignment. It
            // remains IntPtr.Zero if any step fails before the pointer is produced.
            ppIBulkData = IntPtr.Zero;
            Exception exc = null;
            // Declared as IBulkData, so the returnPureAsRequestedCOMInterface call is bound at
            // compile time, unlike the dynamic result used in the cluster wrapper's
            // createBulkData.
            IBulkData resultObj = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataFormatNegotiate");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.giveBulkInFormat");
                }

                if (IBulkDataFormatNegotiateRef != null)
                {
                    resultObj = IBulkDataFormatNegotiateRef.GiveBulkInFormat(formatString);
                    // Turns the returned IBulkData into a pointer for the interface the caller
                    // asked for through riid. It sits inside the try, so its failures are logged
                    // and rethrown just like those of the inner call.
                    ComUtils.returnPureAsRequestedCOMInterface(resultObj, riid, ref ppIBulkData);
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataFormatNegotiateRef or IPMSBulkDataFormatNegotiateRef");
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
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.giveBulkInFormat", exc);
                }
            }

            if (exc != null)
            {
                throw exc;
            }
        }

        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataFormatNegotiate.WriteBulkInFormat</c> via inner interface variable <c>IBulkDataFormatNegotiateRef</c>
        /// </summary>
        void IPMSBulkDataFormatNegotiate.writeBulkInFormat(string formatString,
                                   ref Guid riid,
                                   out IntPtr ppIBulkData)
        {
            ppIBulkData = IntPtr.Zero;
            // Declared as IBulkData, so the conversion call below is bound at compile time.
            IBulkData resultObj = null;
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataFormatNegotiate");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.writeBulkInFormat");
                }

                if (IBulkDataFormatNegotiateRef != null)
                {
                    // Same flow as giveBulkInFormat, except the object comes from
                    // WriteBulkInFormat; riid again selects the interface of the returned pointer.
                    resultObj = IBulkDataFormatNegotiateRef.WriteBulkInFormat(formatString);
                    ComUtils.returnPureAsRequestedCOMInterface(resultObj, riid, ref ppIBulkData);
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataFormatNegotiateRef or IPMSBulkDataFormatNegotiateRef");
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
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.writeBulkInFormat", exc);
                }
            }

            if (exc != null)
            {
                throw exc;
            }
        }


        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataFormatNegotiate.CurrentBulkFormat</c> via inner interface variable <c>IBulkDataFormatNegotiateRef</c>
        /// </summary>
        void IPMSBulkDataFormatNegotiate.getCurrentBulkFormat(out string formatString)
        {
            // null is the value the caller sees when the cast or the property read fails.
            formatString = null;
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataFormatNegotiate");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.getCurrentBulkFormat");
                }

                if (IBulkDataFormatNegotiateRef != null)
                {
                    // CurrentBulkFormat is a property, so this getter-style COM method reads it
                    // instead of calling a method; the value is passed through without change.
                    formatString = IBulkDataFormatNegotiateRef.CurrentBulkFormat;
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataFormatNegotiateRef or IPMSBulkDataFormatNegotiateRef");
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
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.getCurrentBulkFormat", exc);
                }
            }

            if (exc != null)
            {
                throw exc;
            }
        }

        /// <summary>
        /// COM-Wrapper for wrapped inner interface method <c>IBulkDataFormatNegotiate.ByteFiller</c> via inner interface variable <c>IBulkDataFormatNegotiateRef</c>
        /// </summary>
        void IPMSBulkDataFormatNegotiate.getByteFiller(out byte fillerByte)
        {
            // Zero remains as the out value if the cast or the property read fails.
            fillerByte = 0;
            Exception exc = null;
            Boolean doLogging = ComUtils.EntryExitLogging("IPMSBulkDataFormatNegotiate");

            try
            {
                if (doLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.getByteFiller");
                }

                if (IBulkDataFormatNegotiateRef != null)
                {
                    // ByteFiller is read again on every call; the wrapper caches nothing.
                    fillerByte = IBulkDataFormatNegotiateRef.ByteFiller;
                }
                else
                {
                    throw new EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IBulkDataFormatNegotiateRef or IPMSBulkDataFormatNegotiateRef");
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
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.getByteFiller", exc);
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
