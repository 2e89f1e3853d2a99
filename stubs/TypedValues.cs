// Stand-in for the platform's native typed attribute values: a value of one element (IInt16 ... IString, IDataROID)
// or an array of elements (IInt16Array ... IByteArray, IDataROIDArray), kept in the Elements of a DataAttributeValue,
// so that NrOfElements, Compare and InitFrom work on them as on any value, also against a value that reaches them as
// a .NET wrapper (read through its own typed interface). The PMS representations 1 to 19 are these values in the order
// declared below (TypedValue.Of); another representation has an untyped value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Stubs
{
    /// <summary>A value of one .NET type.</summary>
    public abstract class TypedValue : DataAttributeValue
    {
        protected TypedValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag)
        {
        }

        private static readonly Type[] ByRepresentation =
        {
            typeof(Int16Value), typeof(Int32Value), typeof(Int64Value), typeof(UInt16Value), typeof(UInt32Value), typeof(SingleValue),
            typeof(DoubleValue), typeof(StringValue), typeof(DataROIDValue), typeof(Int16ArrayValue), typeof(Int32ArrayValue),
            typeof(Int64ArrayValue), typeof(UInt16ArrayValue), typeof(UInt32ArrayValue), typeof(SingleArrayValue),
            typeof(DoubleArrayValue), typeof(StringArrayValue), typeof(ByteArrayValue), typeof(DataROIDArrayValue),
        };

        /// <summary>A new value of the representation: 1 Int16Value ... 9 DataROIDValue, 10 Int16ArrayValue ... 19 DataROIDArrayValue; untyped for another.</summary>
        public static DataAttributeValue Of(int pmsRepresentation, uint tag)
        {
            if (pmsRepresentation < 1 || pmsRepresentation > ByRepresentation.Length)
                return new DataAttributeValue(pmsRepresentation, tag);
            return (DataAttributeValue)Activator.CreateInstance(ByRepresentation[pmsRepresentation - 1], pmsRepresentation, tag);
        }

        /// <summary>The typed interface that a value carries (null: none).</summary>
        public static Type CarriedInterface(IDataAttributeValue value)
        {
            return ByRepresentation.SelectMany(t => t.GetInterfaces())
                .FirstOrDefault(i => i != typeof(IDataAttributeValue) && i.IsInstanceOfType(value));
        }

        /// <summary>The elements of a wrapper, read through typedInterface; ArgumentException where it does not carry that one.</summary>
        public static IEnumerable<object> ElementsOfWrapper(IDataAttributeValue wrapper, Type typedInterface)
        {
            if (typedInterface == null || !typedInterface.IsInstanceOfType(wrapper))
                throw new ArgumentException("The value carries no " + (typedInterface == null ? "typed interface" : typedInterface.Name), "wrapper");
            int count = wrapper.NrOfElements;
            if (count == 0)
                return new object[0];
            MethodInfo range = typedInterface.GetMethod("GetElementsRange");
            if (range == null)
                return new[] { typedInterface.GetProperty("Value").GetValue(wrapper) };
            return ((Array)range.Invoke(wrapper, new object[] { 0, count - 1 })).Cast<object>();
        }

        /// <summary>A typed value reads a wrapper through its own typed interface.</summary>
        protected override Type ReadingInterface { get { return CarriedInterface(this); } }
    }

    /// <summary>A single value: not present until it is set.</summary>
    public abstract class ScalarValue<T> : TypedValue
    {
        protected ScalarValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag)
        {
        }

        public T Value
        {
            get
            {
                if (Elements.Count == 0)
                    throw new NotPresentException("Value " + Tag.ToString("X8") + " is not set");
                return (T)Elements[0];
            }
            set
            {
                Elements.Clear();
                Elements.Add(value);
            }
        }
    }

    /// <summary>An array of Capacity elements, made by Init; an index outside it is not present.</summary>
    public abstract class ArrayValue<T> : TypedValue
    {
        protected ArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag)
        {
        }

        public int Capacity { get { return Elements.Count; } }

        public void Init(int n)
        {
            Elements.Clear();
            Elements.AddRange(Enumerable.Repeat((object)default(T), n));
        }

        public T this[int index]
        {
            get { return (T)Elements[Checked(index)]; }
            set { Elements[Checked(index)] = value; }
        }

        public T get_Element(int index) { return this[index]; }
        public void set_Element(int index, T value) { this[index] = value; }

        public void SetElementsRange(int beginIndex, int endIndex, T[] rangeValues)
        {
            for (int i = beginIndex; i <= endIndex; i++)
                this[i] = rangeValues[i - beginIndex];
        }

        public T[] GetElementsRange(int beginIndex, int endIndex)
        {
            T[] range = new T[endIndex - beginIndex + 1];
            for (int i = beginIndex; i <= endIndex; i++)
                range[i - beginIndex] = this[i];
            return range;
        }

        private int Checked(int index)
        {
            if (index < 0 || index >= Capacity)
                throw new NotPresentException("No element " + index + " in an array of " + Capacity);
            return index;
        }
    }

    public class Int16Value : ScalarValue<short>, IInt16 { public Int16Value(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class Int32Value : ScalarValue<int>, IInt32 { public Int32Value(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class Int64Value : ScalarValue<long>, IInt64 { public Int64Value(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class UInt16Value : ScalarValue<ushort>, IUInt16 { public UInt16Value(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class UInt32Value : ScalarValue<uint>, IUInt32 { public UInt32Value(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class SingleValue : ScalarValue<float>, ISingle { public SingleValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class DoubleValue : ScalarValue<double>, IDouble { public DoubleValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class StringValue : ScalarValue<string>, IString { public StringValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class DataROIDValue : ScalarValue<string>, IDataROID { public DataROIDValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }

    public class Int16ArrayValue : ArrayValue<short>, IInt16Array { public Int16ArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class Int32ArrayValue : ArrayValue<int>, IInt32Array { public Int32ArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class Int64ArrayValue : ArrayValue<long>, IInt64Array { public Int64ArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class UInt16ArrayValue : ArrayValue<ushort>, IUInt16Array { public UInt16ArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class UInt32ArrayValue : ArrayValue<uint>, IUInt32Array { public UInt32ArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class SingleArrayValue : ArrayValue<float>, ISingleArray { public SingleArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class DoubleArrayValue : ArrayValue<double>, IDoubleArray { public DoubleArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class StringArrayValue : ArrayValue<string>, IStringArray { public StringArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class ByteArrayValue : ArrayValue<byte>, IByteArray { public ByteArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
    public class DataROIDArrayValue : ArrayValue<string>, IDataROIDArray { public DataROIDArrayValue(int pmsRepresentation, uint tag) : base(pmsRepresentation, tag) { } }
}
