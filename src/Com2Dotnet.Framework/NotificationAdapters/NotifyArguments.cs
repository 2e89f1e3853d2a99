using System;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    /// <summary>What the adapters share: a .NET argument goes to COM as a pointer for one call, released after it.</summary>
    internal static class NotifyArguments
    {
        internal static void WithPointer(object pureObject, Guid riid, Action<IntPtr> call)
        {
            WithPointers(pureObject, riid, null, riid, (p, none) => call(p));
        }

        internal static void WithPointers(object first, Guid firstIid, object second, Guid secondIid, Action<IntPtr, IntPtr> call)
        {
            IntPtr p1 = IntPtr.Zero, p2 = IntPtr.Zero;
            try
            {
                ComUtils.returnPureAsRequestedCOMInterface(first, firstIid, ref p1);
                ComUtils.returnPureAsRequestedCOMInterface(second, secondIid, ref p2);
                call(p1, p2);
            }
            finally
            {
                ComUtils.Release(p1);
                ComUtils.Release(p2);
            }
        }
    }
}
