namespace Zentevik.EvvaVex.Private.Interfaces.Utilities.IO
{
    public interface IByteOutputStream
    {
        void WriteFinalBytes(int count, int offset, byte[] buffer);
        void WriteBytes(int count, int offset, byte[] buffer);
        void WriteFinalByte(byte b);
        void WriteByte(byte b);
    }
}
