/*
 * Adapts a COM sequential stream object to the .NET IByteOutputStream interface, forwarding every
 * write to the stream's write method. Each member follows one pattern: optional entry logging, the
 * call, conversion of any exception through ComUtils.ParseException, exit logging in finally, then
 * rethrow. The two "final" methods add no behaviour of their own and route through WriteBytes and
 * WriteByte, so both layers log. Arrays handed to the COM write are borrowed from shared
 * byte-array caches and returned in finally blocks.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Utilities.IO
{
    internal class IByteOutputStreamImpl : Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream
    {
        /// <summary>
        /// The wrapped COM object as given to the constructor; it is cast to the stream interface
        /// again on every access.
        /// </summary>
        private Object comExternObject;

        public IByteOutputStreamImpl(Object passedObject)
        {
            comExternObject = passedObject;
        }

        private Ipms.Utilities.IPMSSequentialStream IPMSSequentialStreamRef { 
            // The as cast yields null when the object lacks the stream interface, so the following
            // write call throws NullReferenceException inside the caller's try block and is
            // rethrown after ParseException.
            get { return this.comExternObject as Ipms.Utilities.IPMSSequentialStream; }
        }

        /// <summary>
        /// Writes final byte. see Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream
        /// </summary>
        void Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream.WriteFinalBytes(int count, int offset, byte[] buffer)
        {
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IByteOutputStream");
            try
            {
                // After entry logging the call goes through a cast to the interface, because the
                // explicit WriteBytes implementation can only be reached that way; WriteBytes logs
                // its own entry and exit and rethrows an already converted exception, which
                // ParseException here receives again.
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IByteOutputStream.writeFinalBytes");

                ((Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream)this).WriteBytes(count, offset, buffer);
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IByteOutputStream.writeFinalBytes", exceptionEncountered);
            }
            // Throwing only after the finally block means the exit log records the exception
            // before it leaves the method.
            if (exceptionEncountered != null) throw exceptionEncountered;
        }

        /// <summary>
        /// Writes an array of bytes. see Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream
        /// </summary>
        void Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream.WriteBytes(int count, int offset, byte[] buffer)
        {
            // Stays null unless an offset copy is made, and is still passed to Free in finally on
            // every path.
            byte[] tempStorageArray = null;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IByteOutputStream");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IByteOutputStream.writeBytes");

                // Keeps zero when buffer is null, so a null buffer writes nothing and, for a
                // nonzero count, only produces the mismatch log entry below.
                Int32 writeCount = 0;
                if (null != buffer)
                {
                    // The COM write takes no offset, so a positive offset is handled by copying
                    // count bytes starting at buffer[offset] into a cached array at index zero;
                    // for example offset 4 and count 10 copies buffer[4..13] into temp[0..9]. An
                    // offset of zero or less passes the caller's buffer down unchanged.
                    if (0 < offset)
                    {
                        // Create temporary buffer with correct offset.
                        tempStorageArray = Zentevik.EvvaVex.Private.Base.Utilities.Collections.ByteArrayCacheLargeEnough.Cache.Alloc(count);
                        System.Array.Copy(buffer, offset, tempStorageArray, 0, count);
                        // count is passed explicitly, so only the first count bytes of the cached
                        // array are written, whatever the array's length.
                        IPMSSequentialStreamRef.write(count, tempStorageArray, out writeCount);
                    }
                    else
                    { // no need to allocate special array, just pass it down
                        IPMSSequentialStreamRef.write(count, buffer, out writeCount);
                    }
                }

                // A short write reported by the COM stream is only logged, and only while logging
                // is on; the caller receives no signal.
                if (writeCount != count)
                {
                    // log this, but don't throw an exception, because we can't know if the caller wants this treated as an error
                    if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "nrBytesWritten " + writeCount + "!= count " + count);
                }
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IByteOutputStream.writeBytes", exceptionEncountered);

                // Runs after exit logging on success and failure alike, returning the borrowed
                // array to its cache.
                Zentevik.EvvaVex.Private.Base.Utilities.Collections.ByteArrayCacheLargeEnough.Cache.Free(ref tempStorageArray);
            }
            if (exceptionEncountered != null) throw exceptionEncountered;
        }

        /// <summary>
        /// Writes the final byte to the Output Stream. see Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream
        /// </summary>
        void Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream.WriteFinalByte(byte b)
        {
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IByteOutputStream");
            try
            {
                // Forwards to WriteByte through the interface cast, the same way WriteFinalBytes
                // forwards to WriteBytes.
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IByteOutputStream.writeFinalByte");
                ((Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream)this).WriteByte(b);
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IByteOutputStream.writeFinalByte", exceptionEncountered);
            }
            if (exceptionEncountered != null) throw exceptionEncountered;
        }

        /// <summary>
        /// Writes the byte to the Output Stream. see Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream
        /// </summary>
        void Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream.WriteByte(byte b)
        {
            byte[] tempStorageArray = null;
            Int32 writeCount = 0;
            Exception exceptionEncountered = null;
            bool logging = ComUtils.EntryExitLogging("IByteOutputStream");
            try
            {
                if (logging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IByteOutputStream.writeByte");

                // A single-element array from a dedicated cache carries the byte, because the COM
                // write takes a count and an array rather than a single byte.
                tempStorageArray = Zentevik.EvvaVex.Private.Base.Utilities.Collections.ByteArraySizeOneCache.Cache.Alloc();
                tempStorageArray[0] = b;
                // The writeCount reported here is not compared with 1, unlike the count check in
                // WriteBytes.
                IPMSSequentialStreamRef.write(1, tempStorageArray, out writeCount);
            }
            catch (Exception ex)
            {
                exceptionEncountered = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IByteOutputStream.writeByte", exceptionEncountered);
                // Returned in finally so the cached array goes back even when write throws.
                Zentevik.EvvaVex.Private.Base.Utilities.Collections.ByteArraySizeOneCache.Cache.Free(ref tempStorageArray);
            }
            if (exceptionEncountered != null) throw exceptionEncountered;
        }


    } // class IByteOutputStreamImpl
} // namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.Utilities.IO
