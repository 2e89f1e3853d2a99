using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// The .NET aggregate of a COM object: a DotNetWrapper snippet instance for each pair whose COM interface the
    /// object carries (and for each events pair whose connection point it offers), plus IDotnetWrapper.
    /// </summary>
    internal sealed class PureDotnetAggregate : AggregateProxy
    {
        internal readonly object ComObject;

        internal PureDotnetAggregate(object comObject) : base(typeof(IDotnetWrapper))
        {
            ComObject = comObject;
            foreach (Pair row in PairTable.Rows)
                if (row.DotNetWrapper != null && (row.IsEvents ? OffersConnectionPoint(comObject, row.ComInterface.GUID) : row.ComInterface.IsInstanceOfType(comObject)))
                    AddPart(row.PublicInterface, Activator.CreateInstance(row.DotNetWrapper, comObject));
        }

        private static bool OffersConnectionPoint(object comObject, Guid sinkIid)
        {
            IConnectionPointContainer container = comObject as IConnectionPointContainer;
            if (container == null)
                return false;
            try
            {
                IConnectionPoint connectionPoint;
                container.FindConnectionPoint(ref sinkIid, out connectionPoint);
                return connectionPoint != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>Makes the .NET side of a COM interface pointer: the .NET object inside a CCW, else the cached .NET aggregate.</summary>
    public static class PureDotnetWrapperFactory
    {
        private static readonly ConditionalWeakTable<object, object> wrappers = new ConditionalWeakTable<object, object>();
        private static readonly ConditionalWeakTable<IDotnetWrapper, List<ComToDotnetListener>> listeners = new ConditionalWeakTable<IDotnetWrapper, List<ComToDotnetListener>>();

        public static object GetPureDotnetWrapperFor(IntPtr p, string className)
        {
            if (p == IntPtr.Zero)
                return null;
            object comObject = ComUtils.GetObjectForIUnknown(p);
            ComCallableWrapper ccw = AggregateProxy.Of<ComCallableWrapper>(comObject);
            if (ccw != null)
                return ccw.PureObject;
            return wrappers.GetValue(comObject, o => new PureDotnetAggregate(o).GetTransparentProxy());
        }

        public static void GetPureDotnetWrappersFor(IntPtr p1, string className1, ref object pure1, IntPtr p2, string className2, ref object pure2)
        {
            pure1 = GetPureDotnetWrapperFor(p1, className1);
            pure2 = GetPureDotnetWrapperFor(p2, className2);
        }

        public static void GetPureDotnetWrappersFor(IntPtr p1, string className1, ref object pure1, IntPtr p2, string className2, ref object pure2, IntPtr p3, string className3, ref object pure3)
        {
            GetPureDotnetWrappersFor(p1, className1, ref pure1, p2, className2, ref pure2);
            pure3 = GetPureDotnetWrapperFor(p3, className3);
        }

        public static void GetPureDotnetWrappersFor(IntPtr[] pointers, int count, string className, object[] pureObjects)
        {
            for (int i = 0; i < count; i++)
                pureObjects[i] = GetPureDotnetWrapperFor(pointers[i], className);
        }

        /// <summary>The COM object behind a .NET aggregate, or null for any other object.</summary>
        internal static object ComObjectOf(object pureObject)
        {
            PureDotnetAggregate aggregate = AggregateProxy.Of<PureDotnetAggregate>(pureObject);
            return aggregate == null ? null : aggregate.ComObject;
        }

        /// <summary>Keeps a notification listener alive as long as the wrapper that advised it.</summary>
        public static void CacheNotifyListener(ComToDotnetListener listener, IDotnetWrapper wrapper)
        {
            lock (listeners)
            {
                listener.Wrapper = wrapper;
                listeners.GetOrCreateValue(wrapper).Add(listener);
            }
        }

        public static void UnadviseNotifyListener(ComToDotnetListener listener)
        {
            listener.Unadvise();
            lock (listeners)
            {
                IDotnetWrapper wrapper = listener.Wrapper;
                List<ComToDotnetListener> cached;
                if (wrapper != null && listeners.TryGetValue(wrapper, out cached))
                    cached.Remove(listener);
            }
        }
    }
}
