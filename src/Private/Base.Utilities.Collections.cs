using System;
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
    /// A pool of arrays for the buffers the snippets hand to COM: Alloc returns a freed array that fits (of exactly
    /// the size asked, or at least that size) or a new one; Free takes an array back and clears the caller's reference.
    /// </summary>
    public abstract class ArrayCache<T>
    {
        private readonly bool exactSize;
        private readonly List<T[]> freed = new List<T[]>();

        protected ArrayCache(bool exactSize)
        {
            this.exactSize = exactSize;
        }

        public T[] Alloc(int size)
        {
            lock (freed)
            {
                int index = freed.FindIndex(a => exactSize ? a.Length == size : a.Length >= size);
                if (index < 0)
                    return new T[size];
                T[] array = freed[index];
                freed.RemoveAt(index);
                Array.Clear(array, 0, array.Length);
                return array;
            }
        }

        public void Free(ref T[] array)
        {
            if (array == null)
                return;
            lock (free)
                if (free.Count < Kept)
                    free.Add(array);
            lock (freed)
                freed.Add(array);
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
    public sealed class ByteArrayCacheLargeEnough : ArrayCache<byte>
    {
        public static readonly ByteArrayCacheLargeEnough Cache = new ByteArrayCacheLargeEnough();
        private ByteArrayCacheLargeEnough() : base(false) { }
    }

    public sealed class Int16ArrayCacheExactSize : ArrayCache<short>
    {
        public static readonly Int16ArrayCacheExactSize Cache = new Int16ArrayCacheExactSize();
        private Int16ArrayCacheExactSize() : base(true) { }
    }

    public sealed class UInt16ArrayCacheExactSize : ArrayCache<ushort>
    {
        public static readonly UInt16ArrayCacheExactSize Cache = new UInt16ArrayCacheExactSize();
        private UInt16ArrayCacheExactSize() : base(true) { }
    }

    public sealed class Int32ArrayCacheLargeEnough : ArrayCache<int>
    {
        public static readonly Int32ArrayCacheLargeEnough Cache = new Int32ArrayCacheLargeEnough();
        private Int32ArrayCacheLargeEnough() : base(false) { }
    }

    public sealed class UInt32ArrayCacheExactSize : ArrayCache<uint>
    {
        public static readonly UInt32ArrayCacheExactSize Cache = new UInt32ArrayCacheExactSize();
        private UInt32ArrayCacheExactSize() : base(true) { }
    }

    public sealed class IntPtrArrayCacheLargeEnough : ArrayCache<IntPtr>
    {
        public static readonly IntPtrArrayCacheLargeEnough Cache = new IntPtrArrayCacheLargeEnough();
        private IntPtrArrayCacheLargeEnough() : base(false) { }
    }

    public sealed class IntPtrArrayCacheExactSize : ArrayCache<IntPtr>
    {
        public static readonly IntPtrArrayCacheExactSize Cache = new IntPtrArrayCacheExactSize();
        private IntPtrArrayCacheExactSize() : base(true) { }
    }

    public sealed class ObjectArrayCacheLargeEnough : ArrayCache<object>
    {
        public static readonly ObjectArrayCacheLargeEnough Cache = new ObjectArrayCacheLargeEnough();
        private ObjectArrayCacheLargeEnough() : base(false) { }
    }

    public sealed class ObjectArrayCacheExactSize : ArrayCache<object>
    {
        public static readonly ObjectArrayCacheExactSize Cache = new ObjectArrayCacheExactSize();
        private ObjectArrayCacheExactSize() : base(true) { }
    }

    public sealed class StringArrayCacheLargeEnough : ArrayCache<string>
    {
        public static readonly StringArrayCacheLargeEnough Cache = new StringArrayCacheLargeEnough();
        private StringArrayCacheLargeEnough() : base(false) { }
    }
}
