using System.Collections.Generic;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Collections
{
    /// <summary>
    /// Reuses int arrays for calls into native code: Alloc hands out a freed array at least as long as asked
    /// (so possibly longer, with old contents), Free gives it back and clears the caller's reference.
    /// </summary>
    public sealed class Int32ArrayCacheLargeEnough
    {
        public static readonly Int32ArrayCacheLargeEnough Cache = new Int32ArrayCacheLargeEnough();

        private readonly List<int[]> free = new List<int[]>();

        public int[] Alloc(int minimumLength)
        {
            lock (free)
            {
                int index = free.FindIndex(a => a.Length >= minimumLength);
                if (index < 0)
                    return new int[minimumLength];
                int[] array = free[index];
                free.RemoveAt(index);
                return array;
            }
        }

        public void Free(ref int[] array)
        {
            if (array == null)
                return;
            lock (free)
                free.Add(array);
            array = null;
        }
    }
}
