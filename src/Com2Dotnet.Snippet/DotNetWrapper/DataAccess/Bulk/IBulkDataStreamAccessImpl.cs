#region IBulkDataStreamAccess implementation class

using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using Zentevik.EvvaVex.Private.Base.Utilities.Collections;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Bulk
{
	/// <summary>
	/// Sequential reader over the COM bulk. It keeps its own running total of bytes delivered by
	/// ReadNext. Bytes dropped by SkipNext are not counted.
	/// </summary>
	internal class IBulkDataStreamAccessImpl : IBulkDataImpl, IBulkDataStreamAccess
	{
        // Number of bytes read from the server. The value is increased with every ReadNext call.
        // It could be that it is unnecessary to increase this value at every call of ReadNext
        // as it is possible to call nrOfBytesRead in COM, but because we're using interop here
        // it is easier to maintain this value ourselves.
        private long nrOfBytesRead = 0;

        public IBulkDataStreamAccessImpl(Object passedObject)
            : base(passedObject)
        {

        }

		private Ipms.DataAccess.Bulk.IPMSBulkDataStreamAccess IPMSBulkDataStreamAccessRef
		{
			get
			{
				return comExternObject as Ipms.DataAccess.Bulk.IPMSBulkDataStreamAccess;
			}
		}
        #region IBulkDataStreamAccess Members

        /// <summary>
        /// This skips data from the interface. The skipped data will no longer be available. Note that this method is 
        /// especially interesting for image and waveform transfer when progressive mode bulkdata is involved.
        /// 
        /// Bulkdata is never guaranteed to be available. Partial data (Prepare Unit) may become available of at each 
        /// moment in time. This skipNext() is defined in such a way that it allows for optimization (multithreading) 
        /// while making maximum progress.
        /// 
        /// Note that the following conventions apply:
        ///  * will not block to wait for bulk data. It is said that the server does not block.
        ///  * If the end of the bulk data is reached, it may not result in an exception. If the bulk data transfer 
        ///    is ongoing, no exception will be indicated. The "atEnd" argument should be used instead in such a case
        ///  * will not skip data beyond "numBytes"
        ///  * may result in fewer skipped data than "numBytes". The method must be called again to skip the next portion of data.
        ///  * If no data is available at time of invocation, no exception is thrown, but rather atEnd will be false, 
        ///    SkipsInFuture will be true (it assumes that the data will become available), and NrOfBytesSkipParam will be zero.
        ///  * If SkipsInFuture is true, the method should be called again in order to skip the rest of the data.
        ///  * If the number of bytes available is unknown (e.g. in the case of ultrasound raw data or waveforms) SkipsInFuture 
        ///    is true until the data is retrieved (because data will become available, and the method must be called again).
        /// 
        /// When it is implemented in COM then this method may have a variety of implementations; such an implementation is 
        /// not necessarily to be intimately related to streaming in any way (the server may still be a frame grabber or a 
        /// database with waveforms). Therefore, this method is best not used with it. A client does not have to known when 
        /// the bulk data becomes available, it can call skipNext repeatedly. The client is directed to continue requesting 
        /// the bulk with a further call to this skipNext method until the skip continuation value returns 'false.' 
        /// If you use 0 as the number of bytes to skip, then it is the same as making a call to 'isDataFormatSupportedForRead.' 
        /// You must have retrieved the number of bytes as a result of a the iPMSBulkDataStreamAccess interface being returned 
        /// to you from the server -- i.e. a call to a form of the iPMSBulkDataFormatNegotiate interface 'giveBulkInFormat' or 
        /// 'writeBulkInFormat' methods. You can base the number of bytes to skip for the streaming frame on the frame size 
        /// that you retrieved in the negotiation results.
        /// </summary>
        /// <param name="numToSkip"> - is input as the number of bytes to skip.</param>
        /// <param name="atEnd">Atend is returned as true if you have reached the end of the data</param>
        /// <returns>A count of the bytes that were skipped</returns>
        long IBulkDataStreamAccess.SkipNext(long numToSkip, out bool atEnd)
        {
            long bytesSkipped = 0;
            int count = 0;
            int endOfStream = 0;
            // An out parameter must be assigned before a normal return. It stays false unless the
            // server reports end of stream.
            atEnd = false;

            Exception exception = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataStreamAccess");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamAccess.SkipNext");
                }

                // numToSkip is passed on without range checks, and the (int) cast keeps only 32
                // bits. The number skipped can be lower than requested, including 0 when nothing
                // is available yet.
                IPMSBulkDataStreamAccessRef.skipNext((int)numToSkip, out count, out endOfStream);

                bytesSkipped = count;

                // Any nonzero endOfStream value is treated as end of data.
                if (0 != endOfStream)
                {
                    atEnd = true;
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamAccess.SkipNext", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }

            return bytesSkipped;
        }

        /// <summary>
        /// This reads a part of the data from the interface. The read data will no longer be available. Note that this method 
        /// is especially interesting for image and waveform transfer when progressive mode bulkdata is involved.
        /// 
        /// Bulkdata is never guaranteed to be available. Partial data (Prepare Unit) may become available of at each 
        /// moment in time. This readNext() is defined in such a way that it allows for optimization (multithreading) 
        /// while making maximum progress.
        /// 
        /// Note that the following conventions apply: 
        ///  * will not block to wait for bulk data. It is said that the server does not block.
        ///  * If the end of the bulk data is reached, it may not result in an exception. If the bulk data transfer 
        ///    is ongoing, no exception will be indicated. The "atEnd" argument should be used instead in such a case
        ///  * will read no more data than "numBytes"
        ///  * if no data is available atEnd will be false, readsInFuture will be true (it assumes that the data will 
        ///    become available) and NrOfBytesRead will be zero.
        ///  * The buffer owned by the caller is filled up completely only if the number of bytes requested are available. 
        ///    Let there be numBytes delivered. Then buffer[bufferOffset..bufferOffset+numBytes] are filled; the rest of the 
        ///    buffer remains untouched. 
        ///  * If the number of bytes available is unknown (e.g. in the case of ultrasound raw data or waveforms) readsInFuture 
        ///    is true until the data is retrieved (because data will become available, and the method must be called again).
        /// 
        /// When it is implemented in COM then this method may have a variety of implementations; such an implementation is 
        /// not necessarily to be intimately related to streaming in any way (the server may still be a frame grabber or a 
        /// database with waveforms). Therefore, this method is best not used with it. In this case a client does not have 
        /// to know when the bulk data becomes available, it can call readNext repeatedly. The client is directed to continue 
        /// requesting the bulk with a further call of this readNext method until the read continuation value returns 'false.' 
        /// You can base the number of bytes to skip for the streaming frame on the frame size that you retrieved in the 
        /// negotiation results. You must have retrieved the number of bytes as a result of a the iPMSBulkDataStreamAccess 
        /// interface being returned to you from the server -- i.e. a call to a form of the iPMSBulkDataFormatNegotiate 
        /// interface 'giveBulkInFormat' or 'writeBulkInFormat' methods.  </summary>
        /// <param name="numToReadMinimum"> - is the minimum number of bytes to copy into buffer from the next record to be returned</param>
        /// <param name="numToReadMaximum"> - is the maximum number of bytes to copy into buffer from the next record to be returned</param>
        /// <param name="buffer">a reference to an existing array of bytes of at least size numRead</param>
        /// <param name="offsetInBuffer">the index into the buffer from which to start copying the bytes into the buffer</param>
        /// <param name="atEnd"> is set true if the data being returned is the last data to be returned from the streaming interface</param>
        /// <returns> a value indicating the actual count of the bytes returned in buffer</returns>
        long IBulkDataStreamAccess.ReadNext(long numToReadMinimum, long numToReadMaximum, ref byte[] buffer, long offsetInBuffer, out bool atEnd)
        {
            long bytesRead = 0;
            int count = 0;
            int endOfStream = 0;
            atEnd = false;

            Exception exception = null;
            byte[] help = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataStreamAccess");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamAccess.ReadNext");
                }

                // Rejected inside the try so the exit log records the FailException before it is
                // rethrown.
                if ((numToReadMinimum < 0) || (numToReadMaximum < 0) || (offsetInBuffer < 0))
                {
                    throw new FailException("Illegal argument (negative size)");
                }

                // Only the order of the two bounds is checked. The read size is taken from
                // numToReadMaximum alone.
                if (numToReadMaximum < numToReadMinimum)
                {
                    throw new FailException("Invalid argument (min requested is more than max requested");
                }


                // A null or empty buffer makes the call a no-op. It returns 0, atEnd stays false
                // and the running total is unchanged, even if the stream is at its end.
                if ((buffer != null) && (buffer.Length > 0))
                {
                    long toRead = numToReadMaximum;

                    // Clamps to the room after offsetInBuffer. A 4096-byte buffer with
                    // offsetInBuffer 1000 and a maximum of 8192 reads at most 3096 bytes.
                    if (toRead + offsetInBuffer > buffer.Length)
                    {
                        toRead = buffer.Length - offsetInBuffer;
                    }

                    // Offset 0 lets the server write straight into the caller's buffer. Any other
                    // offset goes through a pooled scratch array, from which only the count bytes
                    // delivered are copied.
                    if (0 == offsetInBuffer)
                    {
                        IPMSBulkDataStreamAccessRef.readNext((int)toRead, buffer, out count, out endOfStream);
                    }
                    else
                    {
                        help = ByteArrayCacheLargeEnough.Cache.Alloc((int)toRead);

                        IPMSBulkDataStreamAccessRef.readNext((int)toRead, help, out count, out endOfStream);

                        Array.Copy(help, 0, buffer, offsetInBuffer, count);
                    }

                    bytesRead = count;
                    // Incremented only when readNext returned without throwing. It grows by the
                    // count the server reported, not by the size requested.
                    nrOfBytesRead = nrOfBytesRead + count;
                   
                    if (0 != endOfStream)
                    {
                        atEnd = true;
                    }
                }

            }
            catch (FailException fe)
            {
                // FailException from the checks above is passed on as is. Everything else is
                // translated.
                exception = fe;
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamAccess.ReadNext", exception);
                }

                if (help != null)
                {
                    // The scratch array goes back to the cache on every path.
                    ByteArrayCacheLargeEnough.Cache.Free(ref help);
                }
            }

            if (exception != null)
            {
                throw exception;
            }

            return bytesRead;
        }

        /// <summary>
        /// This method returns the total number of bytes read from the bulk.
        /// </summary>
        long IBulkDataStreamAccess.NrOfBytesRead
        {
            // Answers from the local total and makes no COM call, so the try block only guards the
            // entry log.
            get
            {
                Exception exception = null;

                bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataStreamAccess");

                try
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamAccess.NrOfBytesRead");
                    }
                }
                catch (Exception e)
                {
                    exception = ComUtils.ParseException(e);
                }
                finally
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamAccess.NrOfBytesRead", exception);
                    }
                }

                if (exception != null)
                {
                    throw exception;
                }

                // Counts reads through this wrapper instance only. Another wrapper on the same COM
                // object keeps a separate total.
                return nrOfBytesRead;
            }
        }

        #endregion
    }
}

#endregion IBulkDataStreamAccess implementation class
