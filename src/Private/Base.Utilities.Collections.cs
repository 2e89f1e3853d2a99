using System;
using System.Collections.Generic;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Collections
{
    /// <summary>A pool of arrays for calls that need a scratch array: Alloc takes one, Free gives it back.</summary>
    public abstract class ArrayCache<T>
    {
        private readonly List<T[]> free = new List<T[]>();
        private readonly bool exactSize;

        protected ArrayCache(bool exactSize)
        {
            this.exactSize = exactSize;
        }

        /// <summary>An array of size elements, or (where the cache is not exact) at least that many.</summary>
        public T[] Alloc(int size)
        {
            lock (free)
            {
                int i = free.FindIndex(a => exactSize ? a.Length == size : a.Length >= size);
                if (i < 0)
                    return new T[size];
                T[] array = free[i];
                free.RemoveAt(i);
                return array;
            }
        }

        /// <summary>Gives the array back, cleared, and sets the reference to null.</summary>
        public void Free(ref T[] array)
        {
            if (array == null)
                return;
            Array.Clear(array, 0, array.Length);
            lock (free)
                free.Add(array);
            array = null;
        }
    }

    public sealed class IntPtrArrayCacheLargeEnough : ArrayCache<IntPtr>
    {
        public static readonly IntPtrArrayCacheLargeEnough Cache = new IntPtrArrayCacheLargeEnough();

        private IntPtrArrayCacheLargeEnough() : base(false)
        {
        }
    }

    public sealed class ObjectArrayCacheExactSize : ArrayCache<object>
    {
        public static readonly ObjectArrayCacheExactSize Cache = new ObjectArrayCacheExactSize();

        private ObjectArrayCacheExactSize() : base(true)
        {
        }
    }
}
