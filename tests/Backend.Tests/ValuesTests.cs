/*
 * Checks the typed value wrappers. Each scalar and array value class is wrapped under a class name
 * with NativeContainer.Wrap, and a value set through the wrapper must show on the wrapped object,
 * and the reverse. Typed-interface members are reached through reflection, so the same generic
 * checks run for every element type at the edges of its range. The last test checks that each
 * wrapper implements IDataAttributeValue and, among the typed interfaces of all value classes,
 * only its own.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Xunit;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class ValuesTests
    {
        private const int Rep = 3;
        private const uint Tag = 0x00280010;

        private static Type TypedInterfaceOf(TypedValue standIn)
        {
            // Takes the one interface besides IDataAttributeValue as the typed interface. Single
            // throws if the value class has none or more than one.
            return standIn.GetType().GetInterfaces().Single(i => i != typeof(IDataAttributeValue));
        }

        /// <summary>Calls a member of the typed public interface on a .NET wrapper and throws what the member threw.</summary>
        private static object Call(object wrapper, Type typedInterface, string member, params object[] args)
        {
            try
            {
                // Properties and indexers are reached through their accessor methods, such as
                // get_Value, set_Value and get_Item.
                return typedInterface.GetMethod(member).Invoke(wrapper, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the member's own exception with its stack trace kept. The throw after
                // it is never reached; it only satisfies C#'s rule that every path returns or
                // throws.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static void CheckScalar<T>(ScalarValue<T> standIn, string className, T first, T second)
        {
            object wrapper = NativeContainer.Wrap<object>(standIn, className);
            Type typed = TypedInterfaceOf(standIn);
            // Writes through the wrapper and reads the wrapped object, then the other way round,
            // so both sides share one value.
            Call(wrapper, typed, "set_Value", first);
            Assert.Equal(first, standIn.Value);
            standIn.Value = second;
            Assert.Equal(second, Call(wrapper, typed, "get_Value"));
            // Once set, a scalar reports one element.
            Assert.Equal(1, ((IDataAttributeValue)wrapper).NrOfElements);
        }

        /// <summary>Init, Capacity, ranges inside the array (both ends inclusive), and single elements, each way.</summary>
        private static void CheckArray<T>(ArrayValue<T> standIn, string className, params T[] edges)
        {
            object wrapper = NativeContainer.Wrap<object>(standIn, className);
            Type typed = TypedInterfaceOf(standIn);
            // Two extra slots leave a default element at each end. With three edges, n is 5, so a
            // range write that spilled over would show.
            int n = edges.Length + 2;
            Call(wrapper, typed, "Init", n);
            Assert.Equal(n, Call(wrapper, typed, "get_Capacity"));
            Assert.Equal(n, ((IDataAttributeValue)wrapper).NrOfElements);

            // With three edges this writes indices 1 to 3, so reading 0 to 4 gives default, e0,
            // e1, e2, default.
            Call(wrapper, typed, "SetElementsRange", 1, edges.Length, edges);
            Assert.Equal(new[] { default(T) }.Concat(edges).Concat(new[] { default(T) }), standIn.GetElementsRange(0, n - 1));
            // Sets the last slot directly, so reading 2 to 4 through the wrapper gives e1, e2, e0.
            standIn[n - 1] = edges[0];
            Assert.Equal(edges.Skip(1).Concat(new[] { edges[0] }), (T[])Call(wrapper, typed, "GetElementsRange", 2, n - 1));

            Call(wrapper, typed, "set_Item", 0, edges[edges.Length - 1]);
            Assert.Equal(edges[edges.Length - 1], standIn[0]);
            // Index 2 still holds e1 from the range write.
            Assert.Equal(edges[1], Call(wrapper, typed, "get_Item", 2));
            // Only some typed interfaces have an Element accessor; for the others the check ends
            // here.
            if (typed.GetMethod("get_Element") == null)
                return;
            Call(wrapper, typed, "set_Element", 0, edges[1]);
            Assert.Equal(edges[1], standIn[0]);
            Assert.Equal(edges[0], Call(wrapper, typed, "get_Element", 1));
        }

        [Fact]
        public void ScalarValuesOfEachTypeAreSetAndReadBackAtTheEdgesOfTheirType()
        {
            CheckScalar(new Int16Value(Rep, Tag), "CPMSShort", short.MinValue, short.MaxValue);
            CheckScalar(new Int32Value(Rep, Tag), "CPMSLong", int.MinValue, int.MaxValue);
            CheckScalar(new Int64Value(Rep, Tag), "CPMSHyper", long.MinValue, long.MaxValue);
            CheckScalar(new UInt16Value(Rep, Tag), "CPMSUnsignedShort", ushort.MaxValue, (ushort)0);
            CheckScalar(new UInt32Value(Rep, Tag), "CPMSUnsignedLong", uint.MaxValue, 0u);
            // Epsilon and -1e-300 must come back exactly, since Assert.Equal compares these values
            // without tolerance.
            CheckScalar(new SingleValue(Rep, Tag), "CPMSFloat", float.MinValue, float.Epsilon);
            CheckScalar(new DoubleValue(Rep, Tag), "CPMSDouble", -1e-300, double.MaxValue);
            CheckScalar(new StringValue(Rep, Tag), "CPMSString", "", "Müller^Anna");
            CheckScalar(new DataROIDValue(Rep, Tag), "CPMSDataROID", "1.3.46.670589.11.0.1;1", "1.3.46.670589.11.0.2;4");

            // the generic members: the other value is handed over as a wrapper or as the stand-in itself
            Int32Value lowValue = new Int32Value(Rep, Tag) { Value = -5 };
            // Compare and InitFrom accept the other value either as a wrapper or as the unwrapped
            // value object.
            IDataAttributeValue low = NativeContainer.Wrap<IDataAttributeValue>(lowValue, "CPMSLong");
            IDataAttributeValue high = NativeContainer.Wrap<IDataAttributeValue>(new Int32Value(Rep, Tag) { Value = 7 }, "CPMSLong");
            Assert.Equal(CompareResult.Less, low.Compare(high));
            Assert.Equal(CompareResult.Greater, high.Compare(lowValue));
            Assert.Equal(CompareResult.Equal, low.Compare(new Int32Value(Rep, Tag) { Value = -5 }));
            // InitFrom copies 7 into the wrapped object, which shows both directly and through the
            // wrapper.
            low.InitFrom(high);
            Assert.Equal(7, lowValue.Value);
            Assert.Equal(7, ((IInt32)low).Value);

            IInt16 unset = NativeContainer.Wrap<IInt16>(new Int16Value(Rep, Tag), "CPMSShort");
            // A scalar that was never set reports zero elements, and reading its Value throws
            // NotPresentException.
            Assert.Equal(0, ((IDataAttributeValue)unset).NrOfElements);
            Assert.Throws<NotPresentException>(() => unset.Value);
        }

        [Fact]
        public void ArrayValuesOfEachTypeAreInitializedFilledAndReadBack()
        {
            CheckArray(new Int16ArrayValue(Rep, Tag), "CPMSShortArray", short.MinValue, (short)-1, short.MaxValue);
            CheckArray(new Int32ArrayValue(Rep, Tag), "CPMSLongArray", int.MinValue, -1, int.MaxValue);
            CheckArray(new Int64ArrayValue(Rep, Tag), "CPMSHyperArray", long.MinValue, -1L, long.MaxValue);
            CheckArray(new UInt16ArrayValue(Rep, Tag), "CPMSUnsignedShortArray", ushort.MaxValue, (ushort)1, (ushort)0x8000);
            CheckArray(new UInt32ArrayValue(Rep, Tag), "CPMSUnsignedLongArray", uint.MaxValue, 1u, 0x80000000u);
            CheckArray(new SingleArrayValue(Rep, Tag), "CPMSFloatArray", float.MinValue, -0.25f, float.MaxValue);
            CheckArray(new DoubleArrayValue(Rep, Tag), "CPMSDoubleArray", double.MinValue, -0.25, double.Epsilon);
            CheckArray(new StringArrayValue(Rep, Tag), "CPMSStringArray", "", "ORIGINAL\\PRIMARY", "Müller");
            CheckArray(new ByteArrayValue(Rep, Tag), "CPMSByteArray", (byte)0xFF, (byte)0, (byte)0x7F);
            CheckArray(new DataROIDArrayValue(Rep, Tag), "CPMSDataROIDArray", "roid-patient;1", "roid-study;2", "roid-series;3");

            // After Init(0) there is no element 0, so reading it throws NotPresentException.
            IByteArray empty = NativeContainer.Wrap<IByteArray>(new ByteArrayValue(Rep, Tag), "CPMSByteArray");
            empty.Init(0);
            Assert.Throws<NotPresentException>(() => empty[0]);
        }

        [Fact]
        public void EachValueWrapperCarriesItsOwnTypedInterfaceAndIDataAttributeValueOnly()
        {
            TypedValue[] standIns =
            {
                new Int16Value(Rep, Tag), new Int32Value(Rep, Tag), new Int64Value(Rep, Tag), new UInt16Value(Rep, Tag),
                new UInt32Value(Rep, Tag), new SingleValue(Rep, Tag), new DoubleValue(Rep, Tag), new StringValue(Rep, Tag),
                new DataROIDValue(Rep, Tag), new Int16ArrayValue(Rep, Tag), new Int32ArrayValue(Rep, Tag),
                new Int64ArrayValue(Rep, Tag), new UInt16ArrayValue(Rep, Tag), new UInt32ArrayValue(Rep, Tag),
                new SingleArrayValue(Rep, Tag), new DoubleArrayValue(Rep, Tag), new StringArrayValue(Rep, Tag),
                new ByteArrayValue(Rep, Tag), new DataROIDArrayValue(Rep, Tag),
            };
            Type[] typedInterfaces = standIns.Select(TypedInterfaceOf).ToArray();
            foreach (TypedValue standIn in standIns)
            {
                // Even under the class name unknown, the wrapper must carry the value's own typed
                // interface.
                object wrapper = NativeContainer.Wrap<object>(standIn, "unknown");
                Assert.True(wrapper is IDataAttributeValue);
                // Of all the typed interfaces, the wrapper must implement exactly its own.
                Assert.Equal(new[] { TypedInterfaceOf(standIn) }, typedInterfaces.Where(t => t.IsInstanceOfType(wrapper)));
            }
        }
    }
}
