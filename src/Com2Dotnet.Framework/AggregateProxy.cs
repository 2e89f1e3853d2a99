/*
 * Builds one COM-facing object out of several parts. A subclass registers each part under an
 * interface type with AddPart, and the transparent proxy accepts a cast exactly when PartFor finds
 * a part for that type. Invoke sends every call by reflection to the part for the method's
 * declaring type. Results, ref and out values and exceptions all come back in a ReturnMessage, so
 * the caller of the proxy sees a normal return or throw.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// One wrapper for a whole object: a proxy that casts to each interface it carries and forwards each call,
    /// ref and out arguments included, to the part (a snippet instance) for the method's interface.
    /// </summary>
    internal abstract class AggregateProxy : RealProxy, IRemotingTypeInfo
    {
        /// <summary>
        /// A list, not a dictionary: adding an interface twice keeps both entries, and PartFor
        /// returns the first.
        /// </summary>
        private readonly List<KeyValuePair<Type, object>> parts = new List<KeyValuePair<Type, object>>();

        protected AggregateProxy(Type proxiedType) : base(proxiedType)
        {
            TypeName = proxiedType.FullName;
        }

        public string TypeName { get; set; }

        protected void AddPart(Type interfaceType, object part)
        {
            parts.Add(new KeyValuePair<Type, object>(interfaceType, part));
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return PartFor(fromType) != null;
        }

        private object PartFor(Type interfaceType)
        {
            foreach (KeyValuePair<Type, object> part in parts)
                if (part.Key == interfaceType)
                    return part.Value;
            return null;
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            MethodInfo method = (MethodInfo)call.MethodBase;
            object[] args = call.Args;
            try
            {
                object result;
                if (method.DeclaringType == typeof(object))
                    result = method.Name == "Equals" ? ReferenceEquals(GetTransparentProxy(), args[0]) : method.Invoke(this, args);
                else
                {
                    // Lookup uses the exact declaring type, so a method inherited from a base
                    // interface needs a part registered for that base.
                    object target = PartFor(method.DeclaringType);
                    if (target == null)
                        throw new InvalidCastException(TypeName + " does not carry " + method.DeclaringType.FullName);
                    result = method.Invoke(target, args);
                }
                // Returning the whole args array as out arguments copies ref and out values back
                // to the caller.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                // Unwrapped so the caller gets the part's own exception, not the reflection
                // wrapper.
                return new ReturnMessage(e.InnerException, call);
            }
            catch (Exception e)
            {
                return new ReturnMessage(e, call);
            }
        }

        /// <summary>The aggregate behind a transparent proxy, or null.</summary>
        internal static T Of<T>(object o) where T : AggregateProxy
        {
            return o != null && RemotingServices.IsTransparentProxy(o) ? RemotingServices.GetRealProxy(o) as T : null;
        }
    }
}
