using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// The COM callable wrapper (CCW) of a .NET object: a ComWrapper snippet instance for each pair whose public
    /// interface the object implements, a notify snippet for each events pair, and then an IConnectionPointContainer.
    /// </summary>
    internal sealed class ComCallableWrapper : AggregateProxy
    {
        internal readonly object PureObject;

        internal ComCallableWrapper(object pureObject) : base(typeof(MarshalByRefObject))
        {
            PureObject = pureObject;
            ConnectionPointContainer connectionPoints = new ConnectionPointContainer();
            foreach (Pair row in PairTable.Rows)
            {
                if (row.ComWrapper == null || !row.PublicInterface.IsInstanceOfType(pureObject))
                    continue;
                object snippet = Activator.CreateInstance(row.ComWrapper, pureObject);
                if (row.IsEvents)
                    connectionPoints.Add(row.ComInterface, snippet);
                else
                    AddPart(row.ComInterface, snippet);
            }
            if (connectionPoints.Count > 0)
                AddPart(typeof(IConnectionPointContainer), connectionPoints);
        }
    }

    /// <summary>Makes the COM side of a .NET object: its cached CCW, or the COM object behind a .NET aggregate.</summary>
    public static class ComWrapperFactory
    {
        private static readonly ConditionalWeakTable<object, object> wrappers = new ConditionalWeakTable<object, object>();

        public static object GetWrapperForObject(object pureObject)
        {
            if (pureObject == null)
                return null;
            object comObject = PureDotnetWrapperFactory.ComObjectOf(pureObject);
            if (comObject != null || AggregateProxy.Of<ComCallableWrapper>(pureObject) != null)
                return comObject ?? pureObject;
            return wrappers.GetValue(pureObject, o => new ComCallableWrapper(o).GetTransparentProxy());
        }
    }
}
