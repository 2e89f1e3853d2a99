// Stand-in for the platform's sequential byte stream (CPMSSequentialStream): bytes written into a byte buffer of a
// fixed capacity (the final bytes too) and read back in the order they were written, as many as are there.
using System;
using System.IO;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;

namespace Zentevik.EvvaVex.Stubs
{
    public class SequentialByteStream : IByteInputStream, IByteOutputStream
    {
        private readonly byte[] buffer;
        private int written, read;

        public SequentialByteStream(int capacity)
        {
            buffer = new byte[capacity];
        }

        public void WriteBytes(int count, int offset, byte[] bytes)
        {
            if (written + count > buffer.Length)
                throw new IOException("buffer full: " + written + " of " + buffer.Length + " bytes written, " + count + " more refused");
            Array.Copy(bytes, offset, buffer, written, count);
            written += count;
        }

        public int ReadBytesExact(int count, int offset, byte[] bytes)
        {
            int n = Math.Min(count, written - read);
            Array.Copy(buffer, read, bytes, offset, n);
            read += n;
            return n;
        }

        public int ReadBytesAvailable(int count, int offset, byte[] bytes)
        {
            return ReadBytesExact(count, offset, bytes);
        }

        public void WriteFinalBytes(int count, int offset, byte[] bytes)
        {
            WriteBytes(count, offset, bytes);
        }

        public bool EndOfStream { get { return read >= written; } }
        public int ReadByte() { return read < written ? buffer[read++] : -1; }
        public void WriteFinalByte(byte b) { WriteByte(b); }
        public void WriteByte(byte b) { WriteBytes(1, 0, new[] { b }); }
    }
}
