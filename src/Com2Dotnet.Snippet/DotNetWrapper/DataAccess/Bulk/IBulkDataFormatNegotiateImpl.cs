#region IBulkDataFormatNegotiate implementation class

using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Interfaces;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Bulk
{
	/// <summary>
	/// Wraps a COM object that is expected to implement IPMSBulkDataFormatNegotiate. Every member
	/// has the same shape: an optional entry log, one COM call, exception translation through
	/// ComUtils.ParseException, an exit log carrying the exception if there is one, and only then
	/// the rethrow.
	/// </summary>
	internal class IBulkDataFormatNegotiateImpl : IBulkDataFormatNegotiate
	{
		/// <summary>
		/// Held untyped. The constructor does no type check, so a wrong object only shows up when a
		/// member makes its first COM call.
		/// </summary>
		private object comExternObject;

        public IBulkDataFormatNegotiateImpl(Object passedObject)
        {
            comExternObject = passedObject;
        }

		/// <summary>
		/// The as cast yields null when the object lacks this interface. The following call then
		/// throws NullReferenceException inside the try, and that goes through ParseException like
		/// any COM failure.
		/// </summary>
		private Ipms.DataAccess.Bulk.IPMSBulkDataFormatNegotiate IPMSBulkDataFormatNegotiateRef
		{
			get
			{
				return comExternObject as Ipms.DataAccess.Bulk.IPMSBulkDataFormatNegotiate;
			}
		}

        /// <summary>
        /// Before setting and retrieving bulk data to and from the server, it's necessary to determine in advance 
        /// which bulk format to use. This is so because they many different possible formats to use: raw, image, waveform, 
        /// and so forth. This method determines the format to use for reading bulk data from the server.
        /// </summary>
        /// <param name="formatString">The format of the bulk data that you want to retrieve from the server </param>
        /// <returns>
        /// -1 if the specified format is not available or not supported. Otherwise the submitted formatString is returned. 
        /// Note that from Interface 9.1, regardless of the formats supported, the return value can differ from the 
        /// equivalent specified BulkDataFormatDefinition.
        /// </returns>
        public int IsBulkDataFormatSupportedForRead(string formatString)
        {
            // The failure is kept in a local rather than thrown from the catch, so LogExit in the
            // finally can record it. It is thrown after logging.
            Exception exception = null;
            int returnValue = 0;

            // Read once per call so that entry and exit are both logged or both skipped, even if
            // the setting changes during the call.
            bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataFormatNegotiate");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataFormatNegotiate.IsBulkDataFormatSupportedForRead");
                }

                // The result comes back through the out parameter. Per the summary, -1 means the
                // format is not supported for reading.
                IPMSBulkDataFormatNegotiateRef.isBulkDataFormatSupportedForRead(formatString, out returnValue);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataFormatNegotiate.isBulkDataFormatSupportedForRead", exception);
                }
            }

            // Reached only after the finally block has run, so the exit log is written before the
            // caller sees the exception.
            if (exception != null)
            {
                throw exception;
            }

            return returnValue;
        }

        /// <summary>
        /// Before setting and retrieving bulk data to and from the server, it's necessary to determine in advance 
        /// which bulk format to use. This is so because they many different possible formats to use: raw, image, waveform, 
        /// and so forth. This method determines the format to use for writing bulk data to the server.
        /// </summary>
        /// <param name="formatString">The format of the bulk data that you want to write to the server </param>
        /// <returns>
        /// -1 if the specified format is not available or not supported. Otherwise the submitted formatString is returned. 
        /// Note that from Interface 9.1, regardless of the formats supported, the return value can differ from the 
        /// equivalent specified BulkDataFormatDefinition.
        /// </returns>
        public int IsBulkDataFormatSupportedForWrite(string formatString)
        {
            Exception exception = null;
            int returnValue = 0;

            bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataFormatNegotiate");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataFormatNegotiate.IsBulkDataFormatSupportedForWrite");
                }

                // Same contract as the read check, but for writing. -1 means not supported.
                IPMSBulkDataFormatNegotiateRef.isBulkDataFormatSupportedForWrite(formatString, out returnValue);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataFormatNegotiate.IsBulkDataFormatSupportedForWrite", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }

            return returnValue;
        }

        /// <summary>
        /// This method is used to create bulk data interfaces for reading from the server. You submit the format in 
        /// which you want the bulk data using a BulkDataFormatDefinition. Then the server chooses the format that suits 
        /// best and provides you an IBulkData instance.
        /// </summary>
        /// <param name="formatString">The format of the bulk data that you want to retrieve from the server </param>
        /// <returns>An IBulkData interface that can be used to read data from the server</returns>
        public IBulkData GiveBulkInFormat(string formatString)
        {
            IBulkData returnValue = null;

            IntPtr ipmsBulkDataInterface = IntPtr.Zero;
            Exception exception = null;

            // These two factory methods are logged under the key "IPMSBulkDataFormatNegotiate",
            // not "IBulkDataFormatNegotiate" as the other members are. Enabling tracing for one
            // key does not trace the other.
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSBulkDataFormatNegotiate");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.GiveBulkInFormat");
                }

                // The interface id is passed by ref as the COM signature requires. The server
                // returns a raw interface pointer for that id, which is wrapped on the next line.
                IPMSBulkDataFormatNegotiateRef.giveBulkInFormat(formatString, ref ComUtils.IPMSBulkDataGuid, out ipmsBulkDataInterface);
                // The as cast gives null if the factory returns an object that is not an
                // IBulkData. That null is returned to the caller without an exception.
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(ipmsBulkDataInterface, Consts.CPMSBulkData) as IBulkData;
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.CreateBulkData", exception);
                }

                // Runs on every path, so the pointer from giveBulkInFormat is released both after
                // wrapping and after a failure. If the call failed before assigning it,
                // IntPtr.Zero is passed.
                ComUtils.Release(ipmsBulkDataInterface);
            }

            if (exception != null)
            {
                throw exception;
            }

            return returnValue;
        }

        /// <summary>
        /// This method is used to create bulk data interfaces for writing to the server. You submit the format in 
        /// which you want to write the bulk data using a BulkDataFormatDefinition. Then the server chooses the format that 
        /// suits best and provides you an IBulkData instance.
        /// </summary>
        /// <param name="formatString">The format of the bulk data that you want to write to the server </param>
        /// <returns>An IBulkData interface that can be used to write data to the server</returns>
        public IBulkData WriteBulkInFormat(string formatString)
        {
            IBulkData returnValue = null;

            IntPtr ipmsBulkDataInterface = IntPtr.Zero;
            Exception exception = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSBulkDataFormatNegotiate");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.WriteBulkInFormat");
                }

                // Same sequence as GiveBulkInFormat, but the server prepares the bulk for writing.
                IPMSBulkDataFormatNegotiateRef.writeBulkInFormat(formatString, ref ComUtils.IPMSBulkDataGuid, out ipmsBulkDataInterface);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(ipmsBulkDataInterface, Consts.CPMSBulkData) as IBulkData;
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSBulkDataFormatNegotiate.CreateBulkData", exception);
                }

                // Released on every path, as in GiveBulkInFormat.
                ComUtils.Release(ipmsBulkDataInterface);
            }

            if (exception != null)
            {
                throw exception;
            }

            return returnValue;
        }

        /// <summary>
        /// This gives the current preferred data format. The value is the default format, or the format that you already 
        /// negotiated before. The format negotiation can happen during the negotiation of the interface capabilities and 
        /// the 'isBulkDataFormatSupportedForRead', 'isBulkDataFormatSupportedForWrite', 'giveBulkInFormat' and 
        /// 'writeBulkInFormat' methods. This method can be used to determine the preferred format 
        /// in advance.
        /// </summary>
        public string CurrentBulkFormat
        {
            get
            {
                Exception exception = null;
                string result = "";

                bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataFormatNegotiate");

                try
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataFormatNegotiate.getCurrentBulkFormat");
                    }

                    // The out value replaces the initial result. If this call fails the getter
                    // throws, so the initial value is never returned.
                    IPMSBulkDataFormatNegotiateRef.getCurrentBulkFormat(out result);
                }
                catch (Exception e)
                {
                    exception = ComUtils.ParseException(e);
                }
                finally
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataFormatNegotiate.getCurrentBulkFormat", exception);
                    }
                }

                if (exception != null)
                {
                    throw exception;
                }

                return result;
            }
        }

        /// <summary>
        /// The server can choose to allocate a slightly larger data buffer so as to meet its internal alignment 
        /// requirements. Thus a request for 4002 bytes of bulk data may yield a buffer of 4010 bytes. This byte 
        /// is stuffed in the area delta - 4002, where 4002 is the requested data size and delta (that is, 4010 
        /// in this example) is the buffer size. This allows you more flexible use the allocated bulk data buffer. 
        /// See also the section that explains "Direct Bulk data Usage on the Client Side."
        /// </summary>
        public byte ByteFiller
        {
            get
            {
                Exception exception = null;
                byte result = 0;

                bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataFormatNegotiate");

                try
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataFormatNegotiate.ByteFiller");
                    }

                    // The filler is the byte the server writes into the padding between the
                    // requested size and the allocated size. For example, a 4010-byte buffer
                    // allocated for 4002 requested bytes has padding at indices 4002 to 4009.
                    IPMSBulkDataFormatNegotiateRef.getByteFiller(out result);
                }
                catch (Exception e)
                {
                    exception = ComUtils.ParseException(e);
                }
                finally
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataFormatNegotiate.ByteFiller", exception);
                    }
                }

                if (exception != null)
                {
                    throw exception;
                }

                return result;
            }
        }
	}
}

#endregion IBulkDataFormatNegotiate implementation class
