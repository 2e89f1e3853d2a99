#region IBulkDataStreamPut implementation class

using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Bulk
{
	/// <summary>
	/// Sequential writer over the COM bulk. It keeps a local total of bytes put, which AbortStream
	/// and FixStream leave unchanged.
	/// </summary>
	internal class IBulkDataStreamPutImpl : IBulkDataImpl, IBulkDataStreamPut
	{
        // Number of bytes put. The value is increased with every PutBulk call.
        // It could be that it is unnecessary to increase this value at every call of PutBulk
        // as it is possible to call nrOfBytesPut in COM, but because we're using interop here
        // it is easier to maintain this value ourselves.
        private long nrOfBytesPut = 0;

        public IBulkDataStreamPutImpl(Object passedObject)
            : base(passedObject)
        {

        }

		private Ipms.DataAccess.Bulk.IPMSBulkDataStreamPut IPMSBulkDataStreamPutRef
		{
			get
			{
				return comExternObject as Ipms.DataAccess.Bulk.IPMSBulkDataStreamPut;
			}
		}
        #region IBulkDataStreamPut Members

        /// <summary>
        /// This method aborts the putting sequence. This is useful if the client side detects an unrecoverable error from 
        /// which it doesn't seem likely that it can recover. For example, if it does not seem likely that the next portion 
        /// of the data that the client can possibly give, can be given before a given timeout, the client may decide to 
        /// abort. The server supporting the server side end point of the bulkdata transfer, should terminate any activities 
        /// needed to support streaming. First IPMS sessions should remain intact. 
        /// 
        /// In the bulk data putting sequence, as informally defined, putting one bulk unit should be done fast enough by 
        /// the client to prevent lower level timeouts. This method is especially useful and is designed for streaming use. 
        /// This method prevents commitment of the bulk frame and aborts the bulk frames that could be put, but 
        /// that are not yet committed.
        /// </summary>
        void IBulkDataStreamPut.AbortStream()
        {
            Exception exception = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataStreamPut");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamPut.AbortStream");
                }

                // The local total is not reset, so NrOfBytesPut still reports what was sent before
                // the abort.
                IPMSBulkDataStreamPutRef.abortStream();
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamPut.AbortStream", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// To commit a stream use this method. You are required to put the exact number of bytes for the frame before you 
        /// can commit the stream. The fixStream method is used as the indicator that putting the stream is finished and the 
        /// client has completed putting the entire frame. In the bulk data putting sequence (as informally defined), 
        /// putting one bulk unit should be done fast enough by the client to prevent lower level timeouts. This method is 
        /// especially useful and is designed for streaming use. 
        /// When 'fixStream' is used, the metadata problem is solved, because when the client calls it, it has already 
        /// transferred the stream using all the stream metadata that the client knows at that point.
        /// Do not confuse 'commit' with 'completed,' however. After 'fixStream' is called, the client still needs to call 
        /// complete() (in a separate method) to commit all changes to the bulk data.
        /// </summary>
        void IBulkDataStreamPut.FixStream()
        {
            Exception exception = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataStreamPut");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamPut.FixStream");
                }

                // Commits the frame only. Per the summary, complete() is still required afterwards
                // to make the changes final.
                IPMSBulkDataStreamPutRef.fixStream();
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamPut.FixStream", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// This method copies the specified number of bulk data bytes (specified by the size parameter) from the buffer that 
        /// was supplied to this method to the bulk data cluster which exists in another process. The client can forward 
        /// modified bulk data to the server by means of the putBulk method, as long as the amount of bulk data to be 
        /// transferred and the structure of the bulk data cluster is not changed. To put data, immediately after putting 
        /// some bulk data, the client must commit the bulk data using either the complete() method or the fixStream() method.
        /// To notify the server that the bulk data stream putting is complete and that the client desires to commit the bulk 
        /// data, the client side must call the complete() method. It is up to the server how long it keeps the bulk data 
        /// cluster accessible.
        /// </summary>
        /// <param name="size"> - the number of bulk data bytes to be copied to the server</param>
        /// <param name="buffer"> - this field supplies a byte array which contains the data to be copied</param>
        void IBulkDataStreamPut.PutBulk(long size, byte[] buffer)
        {
            Exception exception = null;

            bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataStreamPut");

            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamPut.PutBulk");
                }

                // size is cast to int, keeping only 32 bits, and is passed together with the whole
                // array.
                IPMSBulkDataStreamPutRef.putBulk((int)size, buffer);
                // Added only after putBulk returned without throwing. The requested size is added,
                // because the COM call reports no count.
                nrOfBytesPut = nrOfBytesPut + size;
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamPut.PutBulk", exception);
                }
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// This method returns the total number of bytes that have been put to the bulk with putBulk so far.
        /// </summary>
        long IBulkDataStreamPut.NrOfBytesPut
        {
            // Returns the local total without a COM call. The try block only guards the entry log.
            get
            {
                Exception exception = null;

                bool entryExitLogging = ComUtils.EntryExitLogging("IBulkDataStreamPut");

                try
                {
                    if (entryExitLogging)
                    {
                        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamPut.NrOfBytesPut");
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
                        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IBulkDataStreamPut.NrOfBytesPut", exception);
                    }
                }

                if (exception != null)
                {
                    throw exception;
                }

                // Sum of size over the successful PutBulk calls on this instance. For example,
                // three calls of 4096 give 12288.
                return nrOfBytesPut;
            }
        }

        #endregion
    }
}

#endregion IBulkDataStreamPut implementation class
