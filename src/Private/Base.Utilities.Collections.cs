using System;
using System.Collections.Generic;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Collections
{
    /// <summary>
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
            lock (freed)
                freed.Add(array);
            array = null;
        }
    }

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

    /// <summary>A pool that hands out arrays of at least the size asked.</summary>
    public abstract class ArrayCacheLargeEnough<T> : ArrayCache<T>
    {
        protected ArrayCacheLargeEnough() : base(false) { }
    }

    public sealed class ObjectArrayCacheLargeEnough : ArrayCacheLargeEnough<object>
    {
        public static readonly ObjectArrayCacheLargeEnough Cache = new ObjectArrayCacheLargeEnough();
        private ObjectArrayCacheLargeEnough() { }
    }

    public sealed class ObjectArrayCacheExactSize : ArrayCache<object>
    {
        public static readonly ObjectArrayCacheExactSize Cache = new ObjectArrayCacheExactSize();
        private ObjectArrayCacheExactSize() : base(true) { }
    }

    /// <summary>
    /// Hands out arrays of exactly the size asked (which are large enough): its arrays go to COM as counted string
    /// arrays, which COM marshals with their count of elements, while here the callee gets the array itself.
    /// </summary>
    public sealed class StringArrayCacheLargeEnough : ArrayCache<string>
    {
        public static readonly StringArrayCacheLargeEnough Cache = new StringArrayCacheLargeEnough();
        private StringArrayCacheLargeEnough() : base(true) { }
    }

    public sealed class ByteArraySizeOneCache : ArrayCache<byte>
    {
        public static readonly ByteArraySizeOneCache Cache = new ByteArraySizeOneCache();
        private ByteArraySizeOneCache() : base(true) { }

        public byte[] Alloc()
        {
            return Alloc(1);
        }
    }

    public sealed class Int32ArraySizeOneCache : ArrayCache<int>
    {
        public static readonly Int32ArraySizeOneCache Cache = new Int32ArraySizeOneCache();
        private Int32ArraySizeOneCache() : base(true) { }

        public int[] Alloc()
        {
            return Alloc(1);
        }
    }

    public sealed class StringArraySizeOneCache : ArrayCache<string>
    {
        public static readonly StringArraySizeOneCache Cache = new StringArraySizeOneCache();
        private StringArraySizeOneCache() : base(true) { }

        public string[] Alloc()
        {
            return Alloc(1);
        }
    }
}
