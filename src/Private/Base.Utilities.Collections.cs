using System;
using System.Collections.Generic;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Collections
{
    /// <summary>A cache of string arrays for marshalling lists: Alloc hands out one of the asked length, Free takes it back.</summary>
    public sealed class StringArrayCacheLargeEnough
    {
        public static readonly StringArrayCacheLargeEnough Cache = new StringArrayCacheLargeEnough();

        private readonly Dictionary<int, Stack<string[]>> free = new Dictionary<int, Stack<string[]>>();

        public string[] Alloc(int size)
        {
            lock (free)
            {
                Stack<string[]> arrays;
                return free.TryGetValue(size, out arrays) && arrays.Count > 0 ? arrays.Pop() : new string[size];
            }
        }

        public void Free(ref string[] array)
        {
            if (array == null)
                return;
            Array.Clear(array, 0, array.Length);
            lock (free)
            {
                Stack<string[]> arrays;
                if (!free.TryGetValue(array.Length, out arrays))
                    free[array.Length] = arrays = new Stack<string[]>();
                arrays.Push(array);
            }
            array = null;
        }
    }
}
