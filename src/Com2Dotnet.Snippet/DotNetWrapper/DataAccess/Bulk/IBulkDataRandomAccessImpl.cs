#region IBulkDataRandomAccess implementation class

using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using Zentevik.EvvaVex.Private.Base.Utilities.Collections;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Bulk
{
	/// <summary>
	/// Random-access reader over the COM bulk. It copies server bytes into a caller array starting
	/// at any offset in that array.
	/// </summary>
	internal class IBulkDataRandomAccessImpl : IBulkDataImpl, IBulkDataRandomAccess
	{
        public IBulkDataRandomAccessImpl(Object passedObject)
            : base(passedObject)
        {

        }

		private Ipms.DataAccess.Bulk.IPMSBulkDataRandomAccess IPMSBulkDataRandomAccessRef
		{
			get
			{
				return comExternObject as Ipms.DataAccess.Bulk.IPMSBulkDataRandomAccess;
			}
		}
        #region IBulkDataRandomAccess Members

        /// <summary>
        /// This method copies the requested number of bulk data bytes from the bulk data cluster contained in the server 
        /// to a bulk data cluster within the client process. Coping starts at the position specified by offset. The actual 
        /// number of bytes copied can be less then the requested length if the endpoint of the available data is reached. 
        /// The actual number of bytes copied is indicated by the return value. Note that data must be prepared by the 
        /// server before being made available to the client for read access. As the amount of data available may fluctuate, 
        /// it may be necessary to invoke this method several times in order to retrieve all of the data. A subsequent call 
        /// to this method might return 0 if there is currently no more data available for read access.
        /// 
        /// The parameter bulk refers to a local data buffer into which the requested bulkdata bytes will be written. The 
        /// offsetInBulk parameter specifies the start of the data buffer. 
        /// 
        /// Note The client must initially retrieve the total byte count by means of the getBulkSize() method before coping 
        /// data with this getBulkSegment() method. Getting the bulk size asks for a read-access promise. It is required in 
        /// case that the bulk data buffer has not yet been created because the server typically creates the buffer on demand 
        /// at that time. Hence the 'getBulkSize()' calls are mandatory. </summary>
        /// <param name="offset"> - is the byte offset where the copy should be started</param>
        /// <param name="length"> - is the number of bulk data bytes which shall be retrieved</param>
        /// <param name="bulk"> - is a reference to an existing byte array to hold the bulk data bytes</param>
        /// <param name="offsetInBulk"> - is the index to the first data byte in the destination array</param>
        /// <returns>the actual number of bytes which have been retrieved and which are now available in the bulk data buffer</returns>
        long IBulkDataRandomAccess.GetBulkSegment(long offset, long length, ref byte[] bulk, long offsetInBulk)
        {
            long returnValue = 0;
            int count = 0;
            Exception exception = null;
            byte[] help = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataRandomAccess");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataRandomAccess.GetBulkSegment");
                }

                // Thrown inside the try so the exit log still records it. The catch below hands it
                // to the caller unchanged.
                if ((offset < 0) || (length < 0) || (offsetInBulk < 0))
                {
                    throw new FailException("Illegal argument (negative size)");
                }

                // With a null or empty array no COM call is made and 0 is returned.
                if ((bulk != null) && (bulk.Length > 0))
                {
                    long toRead = length;

                    // Clamps the request to the room left in the array. A 100-byte array with
                    // offsetInBulk 30 and length 100 gives toRead 70.
                    if (toRead + offsetInBulk > bulk.Length)
                    {
                        toRead = bulk.Length - offsetInBulk;
                    }

                    // With offset 0 the server fills the caller's array directly. Otherwise it
                    // fills a pooled scratch array, and only the first count bytes are copied to
                    // offsetInBulk.
                    if (0 == offsetInBulk)
                    {
                        // The (int) casts keep only 32 bits, so offset and toRead must fit in an
                        // int.
                        IPMSBulkDataRandomAccessRef.getBulkSegment((int) offset, (int) toRead, bulk, out count);
                    }
                    else
                    {
                        help = ByteArrayCacheLargeEnough.Cache.Alloc((int)toRead);

                        IPMSBulkDataRandomAccessRef.getBulkSegment((int) offset, (int) toRead, help, out count);

                        Array.Copy(help, 0, bulk, offsetInBulk, count);
                    }

                    returnValue = count;
                }
            }
            catch (FailException fe)
            {
                // Own exceptions skip ParseException and keep their type and message.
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
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataRandomAccess.GetBulkSegment", exception);
                }

                if (help != null)
                {
                    // Returned to the cache on every path, including after a failed read.
                    ByteArrayCacheLargeEnough.Cache.Free(ref help);
                }
            }

            if (exception != null)
            {
                throw exception;
            }

            return returnValue;
        }

        #endregion
    }
}

#endregion IBulkDataRandomAccess implementation class
