using System;
using System.IO;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;

namespace Zentevik.EvvaVex.Private.Base.Utilities.IO
{
    /// <summary>
    /// A System.IO.Stream over the byte stream interfaces: reads through the IByteInputStream, writes through the
    /// IByteOutputStream (the one object may be both; a missing side is not supported). Not seekable.
    /// </summary>
    public abstract class ByteStreamToStreamConverter : Stream
    {
        private readonly IByteInputStream input;
        private readonly IByteOutputStream output;

        protected ByteStreamToStreamConverter(IByteInputStream input, IByteOutputStream output)
        {
            this.input = input;
            this.output = output;
        }

        public override bool CanRead { get { return input != null; } }
        public override bool CanWrite { get { return output != null; } }
        public override bool CanSeek { get { return false; } }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (input == null)
                throw new NotSupportedException("not an input stream");
            return input.ReadBytesAvailable(count, offset, buffer);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (output == null)
                throw new NotSupportedException("not an output stream");
            output.WriteBytes(count, offset, buffer);
        }

        public override void Flush() { }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }

    /// <summary>A Stream that writes to an IByteOutputStream (and reads from it where it is an IByteInputStream too).</summary>
    public class ByteOutputStreamToStreamConverter : ByteStreamToStreamConverter
    {
        public ByteOutputStreamToStreamConverter(IByteOutputStream output) : base(output as IByteInputStream, output) { }
    }

    /// <summary>A Stream that reads from an IByteInputStream (and writes to it where it is an IByteOutputStream too).</summary>
    public class ByteInputStreamToStreamConverter : ByteStreamToStreamConverter
    {
        public ByteInputStreamToStreamConverter(IByteInputStream input) : base(input, input as IByteOutputStream) { }
    }

    /// <summary>The byte stream interfaces over a System.IO.Stream: writes go to it, reads come from it.</summary>
    public class StreamToByteOutputStreamConverter : IByteOutputStream, IByteInputStream
    {
        private readonly Stream stream;

        public StreamToByteOutputStreamConverter(Stream stream)
        {
            this.stream = stream;
        }

        public void WriteBytes(int count, int offset, byte[] buffer) { stream.Write(buffer, offset, count); }
        public void WriteByte(byte b) { stream.WriteByte(b); }
        public void WriteFinalBytes(int count, int offset, byte[] buffer) { WriteBytes(count, offset, buffer); stream.Flush(); }
        public void WriteFinalByte(byte b) { WriteByte(b); stream.Flush(); }

        public bool EndOfStream { get { return stream.CanSeek && stream.Position >= stream.Length; } }
        public int ReadBytesAvailable(int count, int offset, byte[] buffer) { return stream.Read(buffer, offset, count); }
        public int ReadByte() { return stream.ReadByte(); }

        public int ReadBytesExact(int count, int offset, byte[] buffer)
        {
            int read = 0, n;
            while (read < count && (n = stream.Read(buffer, offset + read, count - read)) > 0)
                read += n;
            return read;
        }
    }
}
