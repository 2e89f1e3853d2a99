// Stand-in for the connection points of the platform's native field service objects (what ATL's
// IConnectionPointContainerImpl gives them): one connection point per sink interface, the advised sinks called
// in turn when the native object raises an event.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Zentevik.EvvaVex.Stubs
{
    public abstract class NativeConnectionPoints : IConnectionPointContainer
    {
        private sealed class Point : IConnectionPoint
        {
            internal readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            private int lastCookie;

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                // This stub stores any sink without checking that it implements the connection's
                // interface, unlike ATL, whose Advise queries the sink for that interface and
                // refuses one that lacks it.
                Sinks[pdwCookie = ++lastCookie] = pUnkSink;
            }

            public void Unadvise(int dwCookie)
            {
                Sinks.Remove(dwCookie);
            }

            public void GetConnectionInterface(out Guid pIID)
            {
                // This stub throws, where ATL returns the sink interface's IID.
                throw new NotSupportedException();
            }

            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
            {
                throw new NotSupportedException();
            }

            public void EnumConnections(out IEnumConnections ppEnum)
            {
                throw new NotSupportedException();
            }
        }

        private readonly Dictionary<Guid, Point> points = new Dictionary<Guid, Point>();

        protected NativeConnectionPoints(Type sinkInterface)
        {
            points[sinkInterface.GUID] = new Point();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            Point point;
            if (!points.TryGetValue(riid, out point))
                throw new COMException("No connection point", unchecked((int)0x80040200));
            ppCP = point;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }

        /// <summary>The sinks advised on the connection point of TSink.</summary>
        public int SinkCount<TSink>()
        {
            return points[typeof(TSink).GUID].Sinks.Count;
        }

        protected void Raise<TSink>(Action<TSink> call)
        {
            foreach (object sink in points[typeof(TSink).GUID].Sinks.Values.ToArray())
                call((TSink)sink);
        }
    }
}
