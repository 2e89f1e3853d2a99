/*
 * Declares the byte stream contracts, one of which IDICOMConverter.Convert writes to.
 */
namespace Zentevik.EvvaVex.Private.Interfaces.Utilities.IO
{
    /// <summary>A sequential source of bytes.</summary>
    public interface IByteInputStream
    {
        bool EndOfStream { get; }
        /// <summary>
        /// Arguments run as count, offset, buffer, the reverse of Stream.Read(buffer, offset,
        /// count), so calls ported from System.IO must swap them.
        /// </summary>
        int ReadBytesAvailable(int count, int offset, byte[] buffer);
        int ReadBytesExact(int count, int offset, byte[] buffer);
        int ReadByte();
    }

    /// <summary>A sequential sink of bytes.</summary>
    public interface IByteOutputStream
    {
        void WriteFinalBytes(int count, int offset, byte[] buffer);
        void WriteBytes(int count, int offset, byte[] buffer);
        void WriteFinalByte(byte b);
        void WriteByte(byte b);
    }
}
