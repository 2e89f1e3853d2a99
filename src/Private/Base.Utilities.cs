using System;

namespace Zentevik.EvvaVex.Private.Base.Utilities
{
    /// <summary>Lets the notify snippets ask for the garbage left by dropped event connections to be collected.</summary>
    public static class GarbageCollector
    {
        /// <summary>A collection the runtime may skip when it judges the moment poor.</summary>
        public static void SuggestCleanup()
        {
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized, false);
        }

        /// <summary>A full collection now, finalizers included.</summary>
        public static void SuggestCleanupNow()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
