using System.Collections.Generic;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Collections
{
    /// <summary>
    /// A small pool of arrays for the marshalling buffers of the snippets: Alloc hands out a freed array that fits,
    /// else a new one; Free gives an array back (null is ignored) and clears the caller's reference.
    /// </summary>
    public abstract class ArrayCache<T>
    {
        private const int Kept = 8;
        private readonly List<T[]> free = new List<T[]>();

        protected abstract bool Fits(T[] array, int size);

        public T[] Alloc(int size)
        {
            lock (free)
            {
                int i = free.FindIndex(a => Fits(a, size));
                if (i >= 0)
                {
                    T[] array = free[i];
                    free.RemoveAt(i);
                    return array;
                }
            }
            return new T[size];
        }

        public void Free(ref T[] array)
        {
            if (array == null)
                return;
            lock (free)
                if (free.Count < Kept)
                    free.Add(array);
            array = null;
        }
    }

    /// <summary>Arrays of at least the size asked for.</summary>
    public sealed class ArrayCacheLargeEnough<T> : ArrayCache<T>
    {
        protected override bool Fits(T[] array, int size) { return array.Length >= size; }
    }

    /// <summary>Arrays of exactly the size asked for.</summary>
    public sealed class ArrayCacheExactSize<T> : ArrayCache<T>
    {
        protected override bool Fits(T[] array, int size) { return array.Length == size; }
    }

    /// <summary>Arrays of one element.</summary>
    public sealed class ArraySizeOneCache<T> : ArrayCache<T>
    {
        protected override bool Fits(T[] array, int size) { return array.Length == 1; }

        public T[] Alloc() { return Alloc(1); }
    }

    public static class ByteArrayCacheLargeEnough
    {
        public static readonly ArrayCacheLargeEnough<byte> Cache = new ArrayCacheLargeEnough<byte>();
    }

    public static class ByteArraySizeOneCache
    {
        public static readonly ArraySizeOneCache<byte> Cache = new ArraySizeOneCache<byte>();
    }

    public static class IntPtrArrayCacheExactSize
    {
        public static readonly ArrayCacheExactSize<System.IntPtr> Cache = new ArrayCacheExactSize<System.IntPtr>();
    }
}
