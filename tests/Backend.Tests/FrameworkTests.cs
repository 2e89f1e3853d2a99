/*
 * Checks the bridge between pure .NET objects and their COM counterparts. Round trips through
 * ComUtils and PureDotnetWrapperFactory must hand back the same instance in both directions, and
 * QueryInterface must refuse interfaces an object lacks. ParseException must map each kind of
 * exception. Entry and exit trace lines must appear only for interfaces named in
 * COM2DOTNET_ENTRYEXITLOG.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// Exports pure under riid, then asks the wrapper factory for the object behind that
        /// pointer. The finally releases the reference the export added, so the count stays
        /// balanced even if wrapping throws.
        /// </summary>
        private static object RoundTrip(object pure, Guid riid)
        {
            IntPtr p = IntPtr.Zero;
            ComUtils.returnPureAsRequestedCOMInterface(pure, riid, ref p);
            try
            {
                return PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "unknown");
            }
            finally
            {
                ComUtils.Release(p);
            }
        }

        [Fact]
        public void ObjectsKeepTheirIdentityBothWaysAcrossTheBridge()
        {
            RepositoryServices services = new RepositoryServices("VOL-1");
            // Identity must hold whichever IID the pointer was requested under, the specific
            // IPMSGetVolumeLabel one or IUnknown.
            Assert.Same(services, RoundTrip(services, typeof(IPMSGetVolumeLabel).GUID));
            Assert.Same(services, RoundTrip(services, ComUtils.IID_IUNKNOWN));
            // Repeated requests for the COM wrapper of one object must return the same cached
            // wrapper.
            Assert.Same(ComWrapperFactory.GetWrapperForObject(services), ComWrapperFactory.GetWrapperForObject(services));

            // Reverse direction: an object that starts on the native side gets one .NET wrapper,
            // reused for the same pointer.
            object native = NativeContainer.Holding(new RepositoryServices("VOL-2"));
            IntPtr p = ComUtils.GetIUnknownForObject(native);
            object wrapper = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "unknown");
            Assert.Same(wrapper, PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "unknown"));
            ComUtils.Release(p);

            IntPtr back = IntPtr.Zero;
            // Exporting the .NET wrapper must unwrap it to the native object it wraps, which the
            // test reads back through a GCHandle.
            ComUtils.returnPureAsRequestedCOMInterface(wrapper, typeof(IPMSGetVolumeLabel).GUID, ref back);
            Assert.Same(native, GCHandle.FromIntPtr(back).Target);
            ComUtils.Release(back);
            Assert.Same(native, ComWrapperFactory.GetWrapperForObject(wrapper));
        }

        private sealed class LabelOnly : IGetVolumeLabel
        {
            public string VolumeLabel { get { return "L"; } }
        }

        [Fact]
        public void QueryInterfaceRefusesAnInterfaceTheObjectLacks()
        {
            IntPtr p = IntPtr.Zero;
            // LabelOnly implements only IGetVolumeLabel, so asking for IPMSVerifyUsability must
            // throw E_NOINTERFACE and leave the out pointer at zero, with no reference handed out.
            COMException refused = Assert.Throws<COMException>(() => ComUtils.returnPureAsRequestedCOMInterface(new LabelOnly(), typeof(IPMSVerifyUsability).GUID, ref p));
            Assert.Equal(unchecked((int)0x80004002), refused.ErrorCode);
            Assert.Equal(IntPtr.Zero, p);

            // The wrapper of a label-only object must work as IGetVolumeLabel but must not claim
            // IVerifyUsability.
            IGetVolumeLabel wrapper = NativeContainer.Wrap<IGetVolumeLabel>(new LabelOnly(), "unknown");
            Assert.Equal("L", wrapper.VolumeLabel);
            Assert.False(wrapper is IVerifyUsability);
        }

        [Fact]
        public void ParseExceptionMapsEachKindOfException()
        {
            NotPresentException notPresent = new NotPresentException();
            // Exceptions already of a public type pass through as the same instance.
            Assert.Same(notPresent, ComUtils.ParseException(notPresent));

            // A COMException with a known ResultCodes value becomes the matching typed exception
            // and keeps its message.
            Exception mapped = ComUtils.ParseException(new COMException("gone", (int)ResultCodes.NotPresentException));
            Assert.IsType<NotPresentException>(mapped);
            Assert.Equal("gone", mapped.Message);

            // An HRESULT the mapping does not know becomes FailException that keeps the original
            // code.
            FailException unknownCode = Assert.IsType<FailException>(ComUtils.ParseException(new COMException("odd", unchecked((int)0x80070005))));
            Assert.Equal(unchecked((int)0x80070005), unknownCode.ErrorCode);

            InvalidOperationException other = new InvalidOperationException("broken");
            // Any non-COM exception becomes FailException with the generic fail code, holding the
            // original as InnerException.
            FailException failed = Assert.IsType<FailException>(ComUtils.ParseException(other));
            Assert.Equal((int)ResultCodes.FailException, failed.ErrorCode);
            Assert.Same(other, failed.InnerException);

            // A failure code throws its typed exception, while S_OK returns without throwing.
            Assert.Throws<JobException>(() => ComUtils.ScreenHresultAndThrowException((int)ResultCodes.JobException));
            ComUtils.ScreenHresultAndThrowException(ComUtils.S_OK);
        }

        /// <summary>
        /// Collects whole lines so the test can count them; Write is ignored because only WriteLine
        /// output is asserted.
        /// </summary>
        private sealed class Lines : TraceListener
        {
            internal readonly List<string> Written = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message) { Written.Add(message); }
        }

        [Fact]
        public void EntryExitLinesAreWrittenOnlyForTheInterfacesTheSettingNames()
        {
            IGetVolumeLabel wrapper = NativeContainer.Wrap<IGetVolumeLabel>(new RepositoryServices("VOL-3"), "unknown");
            Lines lines = new Lines();
            Trace.Listeners.Add(lines);
            try
            {
                // The setting is a comma-separated list with spaces, and it is read at call time:
                // the wrapper was made before it was set. Naming IGetVolumeLabel yields exactly
                // one entry line and one exit line for the property read.
                Environment.SetEnvironmentVariable("COM2DOTNET_ENTRYEXITLOG", "IManageCache, IGetVolumeLabel");
                Assert.Equal("VOL-3", wrapper.VolumeLabel);
                Assert.Equal(2, lines.Written.Count);
                Assert.StartsWith("Com: Entry IGetVolumeLabel.VolumeLabel", lines.Written[0]);
                Assert.StartsWith("Com: Exit IGetVolumeLabel.VolumeLabel", lines.Written[1]);

                // Clearing the variable stops logging on the same wrapper, so the count stays at
                // two.
                Environment.SetEnvironmentVariable("COM2DOTNET_ENTRYEXITLOG", null);
                Assert.Equal("VOL-3", wrapper.VolumeLabel);
                Assert.Equal(2, lines.Written.Count);
            }
            finally
            {
                // Restores the global listener list and variable so later tests are not affected.
                Trace.Listeners.Remove(lines);
                Environment.SetEnvironmentVariable("COM2DOTNET_ENTRYEXITLOG", null);
            }
        }
    }
}
