using System;

namespace Zentevik.EvvaVex.Private.Base.Utilities
{
    /// <summary>Lets the runtime reclaim what a dropped notification connection left behind.</summary>
    public static class GarbageCollector
    {
        /// <summary>A hint, not a forced collection: the runtime decides whether a collection is worth it now.</summary>
        public static void SuggestCleanup()
        {
            GC.Collect(0, GCCollectionMode.Optimized);
        }
    }
}
