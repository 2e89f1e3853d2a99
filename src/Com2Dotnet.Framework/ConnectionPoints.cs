/*
 * Gives a CCW its COM events. The container keeps one ConnectionPoint per sink IID. On a client's
 * Advise, the point takes each public event of the notify snippet that has a sink method of the
 * same name, compiles a delegate that calls that method on the sink, attaches it, and files the
 * whole set under a new cookie. Unadvise detaches the set filed under that cookie; enumerating
 * points or connections is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>The connection points of a CCW, one per sink IID of its notify snippets.</summary>
    internal sealed class ConnectionPointContainer : IConnectionPointContainer
    {
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        private readonly Dictionary<Guid, ConnectionPoint> connectionPoints = new Dictionary<Guid, ConnectionPoint>();

        internal int Count
        {
            get { return connectionPoints.Count; }
        }

        internal void Add(Type sinkInterface, object notifySnippet)
        {
            // A second Add for the same sink interface replaces the earlier point along with its
            // connections.
            connectionPoints[sinkInterface.GUID] = new ConnectionPoint(this, sinkInterface, notifySnippet);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ConnectionPoint connectionPoint;
            // An IID without a point is refused with CONNECT_E_NOCONNECTION.
            if (!connectionPoints.TryGetValue(riid, out connectionPoint))
                throw new COMException("No connection point for " + riid.ToString("B"), CONNECT_E_NOCONNECTION);
            ppCP = connectionPoint;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// One connection point: Advise hangs, on each event of the notify snippet, a delegate that calls the sink's
    /// method of the same name; Unadvise takes them off again.
    /// </summary>
    internal sealed class ConnectionPoint : IConnectionPoint
    {
        private readonly IConnectionPointContainer container;
        private readonly Type sinkInterface;
        private readonly object notifySnippet;
        private readonly Dictionary<int, List<KeyValuePair<EventInfo, Delegate>>> connections = new Dictionary<int, List<KeyValuePair<EventInfo, Delegate>>>();
        private int lastCookie;

        internal ConnectionPoint(IConnectionPointContainer container, Type sinkInterface, object notifySnippet)
        {
            this.container = container;
            this.sinkInterface = sinkInterface;
            this.notifySnippet = notifySnippet;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            List<KeyValuePair<EventInfo, Delegate>> handlers = new List<KeyValuePair<EventInfo, Delegate>>();
            foreach (EventInfo comEvent in notifySnippet.GetType().GetEvents())
            {
                // Events with no sink method of that name are skipped; overloaded sink methods
                // would make GetMethod throw AmbiguousMatchException.
                MethodInfo sinkMethod = sinkInterface.GetMethod(comEvent.Name);
                if (sinkMethod == null)
                    continue;
                ParameterExpression[] parameters = comEvent.EventHandlerType.GetMethod("Invoke").GetParameters()
                    .Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
                // The sink is captured as a constant and cast to the sink interface on each event;
                // Expression.Call throws here if the event's parameter types don't fit the sink
                // method's.
                Expression call = Expression.Call(Expression.Convert(Expression.Constant(pUnkSink), sinkInterface), sinkMethod, parameters);
                // Compiled once per Advise, so each connection has its own delegates to remove
                // later.
                Delegate handler = Expression.Lambda(comEvent.EventHandlerType, call, parameters).Compile();
                comEvent.AddEventHandler(notifySnippet, handler);
                handlers.Add(new KeyValuePair<EventInfo, Delegate>(comEvent, handler));
            }
            lock (connections)
            {
                // Cookies start at 1 and rise by one under the lock, so concurrent Advise calls
                // get distinct cookies.
                pdwCookie = ++lastCookie;
                connections[pdwCookie] = handlers;
            }
        }

        public void Unadvise(int dwCookie)
        {
            List<KeyValuePair<EventInfo, Delegate>> handlers;
            lock (connections)
            {
                // An unknown or already removed cookie is ignored, so a second Unadvise does
                // nothing.
                if (!connections.TryGetValue(dwCookie, out handlers))
                    return;
                connections.Remove(dwCookie);
            }
            // Handlers are detached outside the lock.
            foreach (KeyValuePair<EventInfo, Delegate> handler in handlers)
                handler.Key.RemoveEventHandler(notifySnippet, handler.Value);
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = sinkInterface.GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = container;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
