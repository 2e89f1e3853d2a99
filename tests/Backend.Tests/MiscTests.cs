using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Applications.WorkflowManager;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Audit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Applications.WorkflowManager;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Viewing.IPDC;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    /// <summary>
    /// The misc jobs. Each goes stand-in -> CCW -> native container -> .NET wrapper. Data objects cannot yet cross
    /// from .NET to COM as IPMSDataObject (the data object pair is another area's), so the native caller hands them
    /// in as the CCW pointers the platform would hold and asks for results as IUnknown.
    /// </summary>
    public class MiscTests
    {
        private const int E_NOINTERFACE = unchecked((int)0x80004002);

        /// <summary>The native caller's in pointers to .NET objects, released after the call as COM's rules say.</summary>
        private sealed class Pointers : IDisposable
        {
            private readonly List<IntPtr> made = new List<IntPtr>();

            internal IntPtr To(object o)
            {
                IntPtr p = ComUtils.GetIUnknownForObject(ComWrapperFactory.GetWrapperForObject(o));
                made.Add(p);
                return p;
            }

            internal static T Take<T>(IntPtr p)
            {
                try
                {
                    return (T)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "CPMSDataObject");
                }
                finally
                {
                    ComUtils.Release(p);
                }
            }

            public void Dispose()
            {
                made.ForEach(ComUtils.Release);
            }
        }

        private sealed class ByteSink : IByteOutputStream
        {
            private readonly MemoryStream bytes = new MemoryStream();
            internal bool Ended;
            internal string Text { get { return Encoding.ASCII.GetString(bytes.ToArray()); } }

            public void WriteBytes(int count, int offset, byte[] buffer) { bytes.Write(buffer, offset, count); }
            public void WriteFinalBytes(int count, int offset, byte[] buffer) { WriteBytes(count, offset, buffer); Ended = true; }
            public void WriteByte(byte b) { bytes.WriteByte(b); }
            public void WriteFinalByte(byte b) { WriteByte(b); Ended = true; }
        }

        [Fact]
        public void LoggingAtEachLevelReachesTheLog()
        {
            MemoryLog log = new MemoryLog(12);
            ILogging logging = NativeContainer.Wrap<ILogging>(log, "CPMSLogging");
            var levels = new (string, Action<int, int, string, string>)[]
            {
                ("Statistics", logging.LogStatistics), ("TestError", logging.LogTestError), ("TestSuccess", logging.LogTestSuccess),
                ("Failed", logging.LogFailed), ("Cancelled", logging.LogCancelled), ("Success", logging.LogSuccess),
                ("Warning", logging.LogWarning), ("UserRecoverableError", logging.LogUserRecoverableError),
                ("NonRecoverableError", logging.LogNonRecoverableError), ("FatalError", logging.LogFatalError),
                ("InfoAlways", logging.LogInfoAlways), ("Info", logging.LogInfo),
            };

            for (int i = 0; i < levels.Length; i++)
                levels[i].Item2(7, 100 + i, "worker", "step " + i);

            Assert.Equal(levels.Select((l, i) => l.Item1 + " 7/" + (100 + i) + " worker: step " + i), log.Entries);

            // the log is full: its write failure does not reach the caller, who expects nothing back from a log
            logging.LogFatalError(7, 200, "worker", "lost");
            Assert.Equal(12, log.Entries.Count);
        }

        [Fact]
        public void AuditTrailRecordsEachRecordInItsContext()
        {
            AuditTrail trail = new AuditTrail(true);
            IAuditTrail audit = NativeContainer.Wrap<IAuditTrail>(trail, "CPMSAuditTrail");
            IPMSAuditTrail native = (IPMSAuditTrail)NativeContainer.Holding(trail);
            SimpleDataObject study = new SimpleDataObject("Study", "1.2.3"), opened = new SimpleDataObject("Opened", "img1"), printed = new SimpleDataObject("Printed", "img1");

            Assert.True(audit.IsAuditEnabled);
            Assert.False(NativeContainer.Wrap<IAuditTrail>(new AuditTrail(false), "CPMSAuditTrail").IsAuditEnabled);
            using (Pointers pointers = new Pointers())
            {
                native.setContext(ref ComUtils.IPMSDataObjectReadAccessGuid, pointers.To(study));
                native.audit(ref ComUtils.IPMSDataObjectReadAccessGuid, pointers.To(opened));
                native.audit(ref ComUtils.IPMSDataObjectReadAccessGuid, pointers.To(printed));
            }
            Assert.Equal(new IDataObjectReadAccess[] { opened, printed }, trail.Records.Select(r => r.Key));
            Assert.All(trail.Records, r => Assert.Same(study, r.Value));

            audit.Context = null;
            Assert.Null(trail.Context);
            Assert.Null(audit.Context);
            Assert.Throws<NotPresentException>(() => audit.Audit(null));
            Assert.Equal(2, trail.Records.Count);
        }

        [Fact]
        public void ConversionsTurnDataObjectsIntoOtherTypesAndDicom()
        {
            Converters converters = new Converters("DICOM");
            object native = NativeContainer.Holding(converters);
            SimpleDataObject piim = new SimpleDataObject("PIIM", "Doe^John", "CT"), lut = new SimpleDataObject("Lut");
            ByteSink sink = new ByteSink();
            IntPtr result;

            Assert.Throws<NotPresentException>(() => NativeContainer.Wrap<IConversion>(converters, "CPMSDataObjectConversion").Convert(null));
            using (Pointers pointers = new Pointers())
            {
                ((IPMSDataObjectConversion)native).convertDataObject(ref ComUtils.IPMSDataObjectGuid, pointers.To(piim), ref ComUtils.IID_IUNKNOWN, out result);
                SimpleDataObject converted = Pointers.Take<SimpleDataObject>(result);
                Assert.Equal("DICOM", converted.Type);
                Assert.Equal(new[] { "Doe^John", "CT" }, converted.Values);

                ((IPMSDICOMConverter)native).convert(ref ComUtils.IPMSDataObjectGuid, pointers.To(piim), ref ComUtils.IPMSSequentialStreamGuid, pointers.To(sink));
                Assert.Equal("1=Doe^John\n2=CT\n", sink.Text);
                Assert.True(sink.Ended);

                // an empty PIIM object gives no list; the processing mode crosses as the same value
                ((IPMSPIIMToDICOMTransform)native).transform(ref ComUtils.IPMSDataObjectGuid, pointers.To(new SimpleDataObject("PIIM")),
                    ref ComUtils.IPMSDataObjectGuid, pointers.To(lut), (PMSPIIM2DICOMProcessingMode)2, ref ComUtils.IPMSOrderedCollectionGuid, out result);
                Assert.Equal(IntPtr.Zero, result);
                Assert.Equal((PIIM2DICOMProcessingMode)2, converters.LastProcessingMode);
            }
        }

        [Fact]
        public void ImageProcessorsHandOutImagesFramesAndPages()
        {
            ImageProcessor processor = new ImageProcessor();
            IProcessSFImage sf = NativeContainer.Wrap<IProcessSFImage>(processor, "CPMSProcessSFImage");
            IProcessMFImage mf = (IProcessMFImage)sf;
            object native = NativeContainer.Holding(processor);
            SimpleDataObject lut = new SimpleDataObject("Lut"), cookie = new SimpleDataObject("Cookie");
            IntPtr result;

            // before initialisation the processor fails, and the wrapper passes that on
            Assert.Throws<FailException>(() => sf.GetNextSFImage());
            // a missing image array crosses as an empty one: nothing to hand out is null, not an exception
            mf.InitMFProcessor(null, null, null, null);
            Assert.Null(mf.GetNextMFImage());
            Assert.Null(mf.MFPresentationState);

            using (Pointers pointers = new Pointers())
            {
                ((IPMSProcessSFImage)native).initSFProcessor(ref ComUtils.IPMSDataObjectGuid, pointers.To(lut), 2, ref ComUtils.IPMSDataObjectGuid,
                    new[] { pointers.To(new SimpleDataObject("CT", "a")), pointers.To(new SimpleDataObject("MR", "b")) }, ref ComUtils.IPMSDataObjectGuid, pointers.To(cookie));
                Assert.Same(cookie, processor.ContextCookie);
                ((IPMSProcessSFImage)native).getNextSFImage(ref ComUtils.IID_IUNKNOWN, out result);
                Assert.Equal("CT+Lut", Pointers.Take<IDataObject>(result).Type);
                ((IPMSProcessSFImage)native).getNextSFImage(ref ComUtils.IID_IUNKNOWN, out result);
                Assert.Equal("MR+Lut", Pointers.Take<IDataObject>(result).Type);
                Assert.Throws<NotPresentException>(() => ((IPMSProcessSFImage)native).getNextSFImage(ref ComUtils.IID_IUNKNOWN, out result));
                Assert.Null(sf.GetNextSFImage());

                ((IPMSProcessMFImage)native).initMFProcessor(ref ComUtils.IPMSDataObjectGuid, pointers.To(lut), 1, ref ComUtils.IPMSDataObjectGuid,
                    new[] { pointers.To(new SimpleDataObject("XA", "run")) }, 2, ref ComUtils.IPMSDataObjectGuid,
                    new[] { pointers.To(new SimpleDataObject("Frame", "f1")), pointers.To(new SimpleDataObject("Frame", "f2")) }, ref ComUtils.IPMSDataObjectGuid, IntPtr.Zero);
                ((IPMSProcessMFImage)native).getNextFrame(ref ComUtils.IID_IUNKNOWN, out result);
                Assert.Equal(new[] { "f1" }, Pointers.Take<SimpleDataObject>(result).Values);
                ((IPMSProcessMFImage)native).getNextMFImage(ref ComUtils.IID_IUNKNOWN, out result);
                Assert.Equal("XA+Lut", Pointers.Take<IDataObject>(result).Type);
                ((IPMSProcessMFImage)native).getMFPresentationState(ref ComUtils.IID_IUNKNOWN, out result);
                Assert.Same(lut, Pointers.Take<IDataObject>(result));
                Assert.Null(processor.ContextCookie);
                Assert.Null(mf.GetNextMFImage());

                PrintPreview preview = new PrintPreview(10);
                IPrintPreviewProcessor printing = NativeContainer.Wrap<IPrintPreviewProcessor>(preview, "CPMSPrintPreviewProcessor");
                IPMSPrintPreviewProcessor nativePreview = (IPMSPrintPreviewProcessor)NativeContainer.Holding(preview);
                nativePreview.initialize(6, 25, ref ComUtils.IPMSDataObjectGuid, pointers.To(new SimpleDataObject("Report", "first", "second", "third")));
                Assert.Equal(2, printing.NumberOfPages);
                nativePreview.renderPage(1, ref ComUtils.IID_IUNKNOWN, out result);
                Assert.Equal(new[] { "first", "second" }, Pointers.Take<SimpleDataObject>(result).Values);
                Assert.Throws<NotPresentException>(() => printing.RenderPage(3));
            }
        }

        [Fact]
        public void ContextDataIsKeptAndComponentsAreCreatedByName()
        {
            ContextHolder holder = new ContextHolder();
            IContextData context = NativeContainer.Wrap<IContextData>(holder, "CPMSContextData");
            IPMSContextData native = (IPMSContextData)NativeContainer.Holding(holder);
            SimpleDataObject patient = new SimpleDataObject("Patient", "Doe^Jane");
            IntPtr result;

            Assert.Throws<NotPresentException>(() => context.ContextData);
            using (Pointers pointers = new Pointers())
                native.setContextData(ref ComUtils.IPMSDataObjectGuid, pointers.To(patient));
            native.getContextData(ref ComUtils.IID_IUNKNOWN, out result);
            Assert.Same(patient, Pointers.Take<IDataObject>(result));
            context.ContextData = null;
            Assert.Throws<NotPresentException>(() => context.ContextData);

            ComponentFactory factory = new ComponentFactory();
            factory.Register("ContextData", () => new ContextHolder());
            factory.Register("Log", () => new MemoryLog(1));
            IPMSComponentFactory components = (IPMSComponentFactory)NativeContainer.Holding(factory);
            Guid contextIid = typeof(IPMSContextData).GUID, logIid = typeof(IPMSLogging).GUID;

            components.CreateInstance("contextdata", ref contextIid, out result);
            ContextHolder first = Pointers.Take<ContextHolder>(result);
            components.CreateInstance("ContextData", ref contextIid, out result);
            Assert.NotSame(first, Pointers.Take<ContextHolder>(result));
            components.CreateInstance("Log", ref logIid, out result);
            Assert.IsType<MemoryLog>(Pointers.Take<object>(result));
            Assert.Throws<NotPresentException>(() => components.CreateInstance("Printer", ref logIid, out result));
        }

        [Fact]
        public void IpdcControlIsNamedAndGivenItsControlModel()
        {
            IpdcControl control = new IpdcControl();
            IntPtr p = ComUtils.GetIUnknownForObject(control);
            IInitialize initialize = (IInitialize)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "CPMSInitialize");
            ComUtils.Release(p);
            SimpleDataObject model = new SimpleDataObject("ControlModel", "zoom");

            Assert.Throws<NotPresentException>(() => initialize.Name);
            initialize.Name = "Viewer 1";
            Assert.Equal("Viewer 1", initialize.Name);

            using (Pointers pointers = new Pointers())
                control.setControlModel(ref ComUtils.IPMSDataObjectGuid, pointers.To(model));
            Assert.Same(model, initialize.ControlModel);
            initialize.ControlModel = null;
            Assert.Null(initialize.ControlModel);
        }

        [Fact]
        public void PatientSessionManagerStartsWorklistsAndSessions()
        {
            PatientSessionManager manager = new PatientSessionManager();
            IPatientSessionManager sessions = NativeContainer.Wrap<IPatientSessionManager>(manager, "CPMSSessionManager");
            IPMSSessionManager native = (IPMSSessionManager)NativeContainer.Holding(manager);
            SimpleDataObject clinical = new SimpleDataObject("ClinicalContext", "ward 3"), constraint = new SimpleDataObject("Selection", "today");
            IntPtr result;

            Assert.Throws<NotPresentException>(() => sessions.StartWorklist(null));
            using (Pointers pointers = new Pointers())
            {
                native.startWorklist(ref ComUtils.IPMSDataObjectGuid, pointers.To(new SimpleDataObject("Reading")), ref ComUtils.IID_IUNKNOWN, out result);
                Assert.Equal(new[] { "worklist1", "Reading" }, Pointers.Take<SimpleDataObject>(result).Values);
                native.startPatientSession(ref ComUtils.IPMSDataObjectGuid, pointers.To(clinical), ref ComUtils.IPMSDataObjectGuid, pointers.To(constraint),
                    ref ComUtils.IPMSDataObjectGuid, pointers.To(new SimpleDataObject("Reporting")), ref ComUtils.IID_IUNKNOWN, out result);
                Assert.Equal(new[] { "session2", "Reporting" }, Pointers.Take<SimpleDataObject>(result).Values);
            }
            Assert.Equal(new IDataObject[] { clinical, constraint }, manager.Sessions.Single());
            Assert.Throws<NotPresentException>(() => sessions.StartPatientSession(null, null, null));
        }

        [Fact]
        public void LoggingCodesOutsideTheKnownOnesFallBackToTheMildestOutcome()
        {
            MemoryLog log = new MemoryLog(10);
            IPMSLogging native = (IPMSLogging)NativeContainer.Holding(log);

            native.logError(0, 1, 1, "t", "severity 0");
            native.logError(9, 1, 2, "t", "severity 9");
            native.logCompleted(1, 3, "t", "completed 0", 0);
            native.logCompleted(1, 4, "t", "completed 7", 7);
            native.logTestResult(1, 5, "t", "result 0", 0);
            native.logTestResult(1, 6, "t", "result 2", 2);

            Assert.Equal(new[] { "Warning", "Warning", "Failed", "Failed", "TestError", "TestError" }, log.Entries.Select(e => e.Split(' ')[0]));
        }

        [Fact]
        public void ComSideRefusesAnInputOfAnotherInterface()
        {
            SimpleDataObject item = new SimpleDataObject("Item", "x");
            IntPtr result;
            using (Pointers pointers = new Pointers())
            {
                IntPtr p = pointers.To(item);
                Action[] calls =
                {
                    () => ((IPMSAuditTrail)NativeContainer.Holding(new AuditTrail(true))).audit(ref ComUtils.IPMSDataObjectGuid, p),
                    () => ((IPMSContextData)NativeContainer.Holding(new ContextHolder())).setContextData(ref ComUtils.IPMSDataObjectReadAccessGuid, p),
                    () => ((IPMSDICOMConverter)NativeContainer.Holding(new Converters("DICOM"))).convert(ref ComUtils.IPMSDataObjectGuid, p, ref ComUtils.IPMSDataObjectGuid, p),
                    () => ((IPMSPIIMToDICOMTransform)NativeContainer.Holding(new Converters("DICOM"))).transform(ref ComUtils.IPMSDataObjectGuid, p,
                        ref ComUtils.IPMSDataObjectGuid, p, 0, ref ComUtils.IID_IUNKNOWN, out result),
                    () => ((IPMSProcessSFImage)NativeContainer.Holding(new ImageProcessor())).initSFProcessor(ref ComUtils.IPMSDataObjectGuid, p, 1,
                        ref ComUtils.IPMSOrderedCollectionGuid, new[] { p }, ref ComUtils.IPMSDataObjectGuid, p),
                    () => ((IPMSSessionManager)NativeContainer.Holding(new PatientSessionManager())).startWorklist(ref ComUtils.IPMSSequentialStreamGuid, p,
                        ref ComUtils.IID_IUNKNOWN, out result),
                };
                foreach (Action call in calls)
                    Assert.Equal(E_NOINTERFACE, Assert.ThrowsAny<COMException>(call).ErrorCode);
            }
        }

        [Fact]
        public void SessionListsAreNotAvailableThroughTheWrapper()
        {
            IPatientSessionManager sessions = NativeContainer.Wrap<IPatientSessionManager>(new PatientSessionManager(), "CPMSSessionManager");

            Assert.IsType<NotImplementedException>(Assert.Throws<FailException>(() => sessions.PatientSessions).InnerException);
            Assert.IsType<NotImplementedException>(Assert.Throws<FailException>(() => sessions.GetPatientSession("session1")).InnerException);
        }
    }
}
