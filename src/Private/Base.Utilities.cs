using System;

namespace Zentevik.EvvaVex.Private.Base.Utilities
{
    /// <summary>Copies between the signed arrays of COM and the unsigned ones of .NET.</summary>
    public static class NativeUtilities
    {
        public static class Copy
        {
            public static void Int32sToUInt32s(int[] source, uint[] destination, int count)
            {
                for (int i = 0; i < count; i++)
                    destination[i] = unchecked((uint)source[i]);
            }

            public static void UInt32sToInt32s(uint[] source, int[] destination, int count)
            {
                for (int i = 0; i < count; i++)
                    destination[i] = unchecked((int)source[i]);
            }
        }
    }

    /// <summary>What the notify snippets call after they let go of a .NET object's events.</summary>
    public static class GarbageCollector
    {
        /// <summary>Suggests a cheap collection of the youngest generation, where the runtime sees fit.</summary>
        public static void SuggestCleanup()
        {
            GC.Collect(0, GCCollectionMode.Optimized);
        }

        /// <summary>Collects now.</summary>
        public static void SuggestCleanupNow()
        {
            GC.Collect();
        }
    }
}
