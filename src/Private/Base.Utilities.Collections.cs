using System.Collections.Generic;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Collections
{
    /// <summary>Lends scratch byte arrays of at least the asked length, and takes them back for reuse.</summary>
    public sealed class ByteArrayCacheLargeEnough
    {
        public static readonly ByteArrayCacheLargeEnough Cache = new ByteArrayCacheLargeEnough();

        private readonly List<byte[]> free = new List<byte[]>();

        public byte[] Alloc(int size)
        {
            lock (free)
            {
                int i = free.FindIndex(a => a.Length >= size);
                if (i < 0)
                    return new byte[size];
                byte[] array = free[i];
                free.RemoveAt(i);
                return array;
            }
        }

        public void Free(ref byte[] array)
        {
            if (array == null)
                return;
            lock (free)
                free.Add(array);
            array = null;
        }
    }
}
