using System;

namespace Zentevik.EvvaVex.Private.Base.Utilities
{
    /// <summary>Where the notify snippets suggest a collection after they let go of a .NET event.</summary>
    public static class GarbageCollector
    {
        /// <summary>A collection of the youngest generation, when the runtime finds it worth while.</summary>
        public static void SuggestCleanup()
        {
            GC.Collect(0, GCCollectionMode.Optimized, false);
        }

        /// <summary>A full collection now, finalizers included.</summary>
        public static void SuggestCleanupNow()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
