/*
 * Turns raw COM interface pointers into .NET objects. GetPureDotnetWrapperFor hands back the .NET
 * object inside a CCW. Any other COM object gets an aggregate from PureDotnetAggregate.Create,
 * which is built once per object and kept in weak tables in both directions. Create makes one part
 * per PairTable row the object supports, then reuses or emits a class for that interface list
 * whose methods forward to the parts. The listener methods keep notification listeners alive as
 * long as the wrapper that advised them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationListeners;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// The .NET aggregate of a COM object: a DotNetWrapper snippet instance (a part) for each pair whose COM interface
    /// the object carries (and for each events pair whose connection point it offers), held by an instance of a class
    /// made at run time (one per set of carried interfaces) that implements each carried interface and IDotnetWrapper
    /// and calls each method on its part directly, so out and ref arguments and exceptions reach the caller as they are.
    /// </summary>
    internal static class PureDotnetAggregate
    {
        /// <summary>
        /// One run-only dynamic module holds every emitted class. It is created on first use and
        /// cannot be unloaded, so the classes stay for the AppDomain's life.
        /// </summary>
        private static readonly ModuleBuilder module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Com2Dotnet.Aggregates"), AssemblyBuilderAccess.Run).DefineDynamicModule("Com2Dotnet.Aggregates");
        private static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();

        internal static object Create(object comObject)
        {
            // The two lists are filled in step, so parts[i] is the snippet for interfaces[i]. The
            // emitted forwarders index parts by that position.
            List<Type> interfaces = new List<Type>();
            List<object> parts = new List<object>();
            // An events row counts when the object offers a connection point for the row's
            // interface GUID. Any other row counts when the object is an instance of the row's COM
            // interface.
            foreach (Pair row in PairTable.Rows)
                if (row.DotNetWrapper != null && (row.IsEvents ? OffersConnectionPoint(comObject, row.ComInterface.GUID) : row.ComInterface.IsInstanceOfType(comObject)))
                {
                    interfaces.Add(row.PublicInterface);
                    parts.Add(Activator.CreateInstance(row.DotNetWrapper, comObject));
                }
            // The key keeps row order, so the same interfaces in another order give another class.
            // An object matching no rows gets a class that implements only IDotnetWrapper over an
            // empty parts array.
            string key = string.Join(";", interfaces.Select(i => i.AssemblyQualifiedName));
            Type aggregateClass;
            // DefineClass runs inside the lock, so each key gets one class and classes.Count, used
            // in the type name, cannot change meanwhile. If DefineClass throws, nothing is cached.
            lock (classes)
                if (!classes.TryGetValue(key, out aggregateClass))
                    classes.Add(key, aggregateClass = DefineClass(interfaces));
            // Wrapping the array in object[] makes it the one constructor argument, instead of its
            // elements being spread as separate arguments.
            return Activator.CreateInstance(aggregateClass, new object[] { parts.ToArray() });
        }

        private static Type DefineClass(List<Type> interfaces)
        {
            TypeBuilder type = module.DefineType("PureDotnetAggregate" + classes.Count, TypeAttributes.Public | TypeAttributes.Sealed);
            type.AddInterfaceImplementation(typeof(IDotnetWrapper));
            FieldBuilder parts = type.DefineField("parts", typeof(object[]), FieldAttributes.Private | FieldAttributes.InitOnly);
            ILGenerator il = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(object[]) }).GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, typeof(object).GetConstructor(Type.EmptyTypes));
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Stfld, parts);
            il.Emit(OpCodes.Ret);
            // A base interface shared by several carried interfaces, or an interface carried
            // twice, is implemented and forwarded once.
            HashSet<Type> implemented = new HashSet<Type>();
            foreach (Type carried in interfaces)
                foreach (Type face in new[] { carried }.Concat(carried.GetInterfaces()))
                    if (implemented.Add(face))
                    {
                        type.AddInterfaceImplementation(face);
                        // A carried interface uses its own part, the first one if it is carried
                        // twice. An inherited interface uses the first carried interface that
                        // derives from it. With [IA, IB] both deriving from IBase, IBase goes to
                        // parts[0]; if IBase itself were carried at index 1, IndexOf would give
                        // parts[1].
                        int part = interfaces.IndexOf(face);
                        if (part < 0)
                            part = interfaces.FindIndex(face.IsAssignableFrom);
                        foreach (MethodInfo method in face.GetMethods())
                            DefineForward(type, parts, part, face, method);
                    }
            return type.CreateType();
        }

        /// <summary>An explicit implementation of method that calls it on parts[part] with the same arguments.</summary>
        private static void DefineForward(TypeBuilder type, FieldInfo parts, int part, Type face, MethodInfo method)
        {
            // ParameterType keeps by-ref types, so out and ref arguments pass as addresses and
            // writes land in the caller's variables.
            Type[] parameterTypes = method.GetParameters().Select(p => p.ParameterType).ToArray();
            // The method is private, virtual, final and newslot with a Face.Method name, like a C#
            // explicit implementation, so equal method names on different interfaces do not clash.
            MethodBuilder forward = type.DefineMethod(face.FullName + "." + method.Name, MethodAttributes.Private | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.Virtual | MethodAttributes.Final, method.ReturnType, parameterTypes);
            ILGenerator il = forward.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, parts);
            il.Emit(OpCodes.Ldc_I4, part);
            il.Emit(OpCodes.Ldelem_Ref);
            // Castclass throws InvalidCastException if the part does not implement face.
            il.Emit(OpCodes.Castclass, face);
            for (int i = 1; i <= parameterTypes.Length; i++)
                il.Emit(OpCodes.Ldarg, (short)i);
            // The part's return value, if any, is returned as is, and its exceptions pass straight
            // through.
            il.Emit(OpCodes.Callvirt, method);
            il.Emit(OpCodes.Ret);
            type.DefineMethodOverride(forward, method);
        }

        private static bool OffersConnectionPoint(object comObject, Guid sinkIid)
        {
            IConnectionPointContainer container = comObject as IConnectionPointContainer;
            if (container == null)
                return false;
            try
            {
                IConnectionPoint connectionPoint;
                // A failing HRESULT, such as no connection point for this IID, arrives as an
                // exception. The catch turns that, and any other exception, into false.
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
        /// <summary>
        /// An aggregate lives while its COM object is reachable, and repeat calls for the same COM
        /// object get the same aggregate.
        /// </summary>
        private static readonly ConditionalWeakTable<object, object> wrappers = new ConditionalWeakTable<object, object>();
        /// <summary>
        /// Maps an aggregate back to its COM object for ComObjectOf. A ConditionalWeakTable value
        /// does not keep its own key alive, so both entries go once neither object is held
        /// elsewhere.
        /// </summary>
        private static readonly ConditionalWeakTable<object, object> comObjects = new ConditionalWeakTable<object, object>();
        private static readonly ConditionalWeakTable<IDotnetWrapper, List<ComToDotnetListener>> listeners = new ConditionalWeakTable<IDotnetWrapper, List<ComToDotnetListener>>();

        /// <summary>
        /// A zero pointer gives null. If AggregateProxy.Of finds a ComCallableWrapper, its
        /// PureObject is returned and no aggregate is built.
        /// </summary>
        public static object GetPureDotnetWrapperFor(IntPtr p, string className)
        {
            if (p == IntPtr.Zero)
                return null;
            object comObject = ComUtils.GetObjectForIUnknown(p);
            ComCallableWrapper ccw = AggregateProxy.Of<ComCallableWrapper>(comObject);
            if (ccw != null)
                return ccw.PureObject;
            return wrappers.GetValue(comObject, o =>
            {
                object aggregate = PureDotnetAggregate.Create(o);
                comObjects.Add(aggregate, o);
                return aggregate;
            });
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

        /// <summary>
        /// Fills the first count entries, with zero pointers as null, and leaves later entries
        /// untouched. Both arrays need at least count elements, or an IndexOutOfRangeException is
        /// thrown.
        /// </summary>
        public static void GetPureDotnetWrappersFor(IntPtr[] pointers, int count, string className, object[] pureObjects)
        {
            for (int i = 0; i < count; i++)
                pureObjects[i] = GetPureDotnetWrapperFor(pointers[i], className);
        }

        /// <summary>The COM object behind a .NET aggregate, or null for any other object.</summary>
        internal static object ComObjectOf(object pureObject)
        {
            object comObject;
            return pureObject != null && comObjects.TryGetValue(pureObject, out comObject) ? comObject : null;
        }

        /// <summary>Keeps a notification listener alive as long as the wrapper that advised it.</summary>
        public static void CacheNotifyListener(ComToDotnetListener listener, IDotnetWrapper wrapper)
        {
            // Wrapper is set and the listener is added together under the lock. GetOrCreateValue
            // makes the list on first use, and caching one listener twice adds it twice.
            lock (listeners)
            {
                listener.Wrapper = wrapper;
                listeners.GetOrCreateValue(wrapper).Add(listener);
            }
        }

        public static void UnadviseNotifyListener(ComToDotnetListener listener)
        {
            // Unadvise runs outside the lock; if it throws, the listener stays cached. Remove then
            // drops one occurrence from the recorded wrapper's list, and Wrapper stays set.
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
