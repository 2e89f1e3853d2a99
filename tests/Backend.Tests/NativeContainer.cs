using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Backend.Tests
{
    /// <summary>
    /// Plays a native object that the framework did not make: it holds a COM object (a CCW) and forwards every COM
    /// call to it, IConnectionPointContainer included.
    /// </summary>
    internal sealed class NativeContainer : RealProxy, IRemotingTypeInfo
    {
        private readonly object held;

        /// <summary>
        /// The base type is only what the proxy claims. Casts to the held object's interfaces are
        /// allowed through CanCastTo.
        /// </summary>
        private NativeContainer(object held) : base(typeof(MarshalByRefObject))
        {
            this.held = held;
        }

        public string TypeName { get; set; } = "NativeContainer";

        public bool CanCastTo(Type fromType, object o)
        {
            // A cast succeeds exactly when the held CCW implements the type.
            return fromType.IsInstanceOfType(held);
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            object[] args = call.Args;
            try
            {
                // The args array goes into the call, so out and ref values written by it return in
                // the ReturnMessage.
                object result = call.MethodBase.Invoke(held, args);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                // The reflection wrapper is stripped, so the caller sees the callee's own
                // exception, such as a COMException with its HRESULT.
                return new ReturnMessage(e.InnerException, call);
            }
        }

        /// <summary>A COM object that holds the CCW of standIn.</summary>
        internal static object Holding(object standIn)
        {
            return new NativeContainer(ComWrapperFactory.GetWrapperForObject(standIn)).GetTransparentProxy();
        }

        /// <summary>What the platform hands .NET for standIn: the .NET wrapper of a native object that holds its CCW.</summary>
        internal static T Wrap<T>(object standIn, string className) where T : class
        {
            // The container holds the CCW of standIn, and the returned wrapper is built over that
            // container.
            return WrapNative<T>(Holding(standIn), className);
        }

        /// <summary>What the platform hands .NET for a native object: its .NET wrapper.</summary>
        internal static T WrapNative<T>(object native, string className) where T : class
        {
            // The IUnknown reference taken here is only needed while the wrapper is made. It is
            // released in finally, even when the cast fails.
            IntPtr p = ComUtils.GetIUnknownForObject(native);
            try
            {
                return (T)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, className);
            }
            finally
            {
                ComUtils.Release(p);
            }
        }
    }
}
