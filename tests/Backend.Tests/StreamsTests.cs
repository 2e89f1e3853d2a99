using System;
using System.Collections;
using System.IO;
using System.Linq;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class StreamsTests
    {
        [Fact]
        public void ByteStreamsGoThroughASequentialStream()
        {
            SequentialByteStream sequential = new SequentialByteStream(8);
            object wrapper = NativeContainer.Wrap<object>(sequential, "CPMSSequentialStream");
            IByteOutputStream output = (IByteOutputStream)wrapper;
            IByteInputStream input = (IByteInputStream)wrapper;

            output.WriteBytes(3, 2, new byte[] { 9, 9, 1, 2, 3, 9 });
            output.WriteByte(4);
            output.WriteFinalBytes(2, 1, new byte[] { 9, 5, 6 });
            output.WriteFinalByte(7);

            byte[] read = new byte[8];
            Assert.Equal(2, input.ReadBytesAvailable(2, 0, read));
            Assert.Equal(3, input.ReadBytesExact(3, 4, read));
            Assert.Equal(new byte[] { 1, 2, 0, 0, 3, 4, 5, 0 }, read);
            Assert.Equal(6, input.ReadByte());
            Assert.Equal(1, input.ReadBytesExact(5, 0, read));
            Assert.Equal(7, read[0]);
            Assert.Equal(-1, input.ReadByte());

            FailException full = Assert.Throws<FailException>(() => output.WriteBytes(2, 0, new byte[2]));
            Assert.Contains("buffer full: 7 of 8 bytes", full.Message);
        }

        [Fact]
        public void AnOrderedCollectionIsAReadOnlyIListAcrossTheBridge()
        {
            object second = new object();
            ArrayList items = new ArrayList { "first", second, 3 };
            IList list = NativeContainer.Wrap<IList>(items, "CPMSOrderedCollection");

            Assert.Equal(3, list.Count);
            Assert.Equal("first", list[0]);
            Assert.Same(second, list[1]);
            Assert.True(list.Contains(second));
            Assert.False(list.Contains(new object()));
            object[] copy = new object[4];
            list.CopyTo(copy, 1);
            Assert.Equal(new object[] { null, "first", second, 3 }, copy);
            Assert.Equal(items.Cast<object>(), list.Cast<object>());
            Assert.True(list.IsReadOnly);
            Assert.True(list.IsFixedSize);

            Assert.Throws<InProtectedException>(() => list.Add("x"));
            Assert.Throws<InProtectedException>(() => list.Insert(0, "x"));
            Assert.Throws<InProtectedException>(() => list.Remove(second));
            Assert.Throws<InProtectedException>(() => list.RemoveAt(0));
            Assert.Throws<InProtectedException>(() => list.Clear());
            Assert.Throws<InProtectedException>(() => list.IndexOf(second));
            Assert.Throws<InProtectedException>(() => list[0] = "x");
            Assert.Equal(new object[] { "first", second, 3 }, items.ToArray());

            FailException outOfRange = Assert.Throws<FailException>(() => list[3]);
            Assert.IsType<ArgumentOutOfRangeException>(outOfRange.InnerException);
        }

        [Fact]
        public void AnEnumeratorWalksTheCollectionAcrossTheBridge()
        {
            object second = new object();
            ArrayList items = new ArrayList { "first", second, "third" };
            IEnumerator enumerator = NativeContainer.Wrap<IEnumerator>(items.GetEnumerator(), "CPMSEnumerator");

            Assert.True(enumerator.MoveNext());
            Assert.Equal("first", enumerator.Current);
            Assert.True(enumerator.MoveNext());
            Assert.Same(second, enumerator.Current);
            Assert.True(enumerator.MoveNext());
            Assert.Equal("third", enumerator.Current);
            Assert.False(enumerator.MoveNext());
            Assert.Null(enumerator.Current);
            enumerator.Reset();
            Assert.True(enumerator.MoveNext());
            Assert.Equal("first", enumerator.Current);

            items.Add("fourth");
            Assert.IsType<InvalidOperationException>(Assert.Throws<FailException>(() => enumerator.MoveNext()).InnerException);
        }
    }
}
