using System;

namespace Zentevik.EvvaVex.Private.Base.Utilities
{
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
