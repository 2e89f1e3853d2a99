/*
 * Runs the misc interfaces (logging, audit, conversion, image and print processing, context data,
 * component creation, control initialisation and patient sessions) through the bridge. Most tests
 * wrap one object and compare its state with what the wrapper reports. Where a test plays the
 * native caller, the Pointers helper makes the IUnknown pointers it passes in. It releases them
 * when disposed, and Take wraps and releases pointers that come back out. Several tests call the
 * COM side directly, to see its raw exceptions and its refusal, with E_NOINTERFACE, of a pointer
 * given under an IID it does not accept.
 */
using System;
using System.Collections;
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
    /// The misc jobs, each through stand-in -> CCW -> native container -> .NET wrapper. Where a pair has only its
    /// ComWrapper half (DICOM converter, PIIM to DICOM, component factory), the test is the native caller: it hands
    /// .NET objects in as the CCW pointers the platform would hold.
    /// </summary>
    public class MiscTests
    {
        /// <summary>
        /// The HRESULT compared against COMException.ErrorCode when the COM side refuses a
        /// pointer's interface.
        /// </summary>
        private const int E_NOINTERFACE = unchecked((int)0x80004002);

        /// <summary>The native caller's in pointers to .NET objects, released after the call as COM's rules say.</summary>
        private sealed class Pointers : IDisposable
        {
            /// <summary>
            /// Each pointer handed out by To, kept so that Dispose can release every one after the
            /// calls.
            /// </summary>
            private readonly List<IntPtr> made = new List<IntPtr>();

            internal IntPtr To(object o)
            {
                // The object first gets its CCW, then the CCW's IUnknown is taken; the reference
                // it carries belongs to this list.
                IntPtr p = ComUtils.GetIUnknownForObject(ComWrapperFactory.GetWrapperForObject(o));
                made.Add(p);
                return p;
            }

            /// <summary>
            /// Turns an out pointer from the COM side into its .NET wrapper and drops the reference
            /// that an out pointer hands to its receiver.
            /// </summary>
            internal static T Take<T>(IntPtr p)
            {
                try
                {
                    // The class name is always CPMSDataObject, whether the pointer holds a list or
                    // a created component.
                    return (T)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "CPMSDataObject");
                }
                finally
                {
                    // Runs in finally so that the reference is dropped even when the cast to T
                    // throws.
                    ComUtils.Release(p);
                }
            }

            public void Dispose()
            {
                // Pointers passed to Take are not in this list, since Take releases its own.
                made.ForEach(ComUtils.Release);
            }
        }

        [Fact]
        public void LoggingAtEachLevelReachesTheLog()
        {
            // The log is sized at 12, one entry per level below, so the extra call after the loop
            // meets a full log.
            MemoryLog log = new MemoryLog(12);
            ILogging logging = NativeContainer.Wrap<ILogging>(log, "CPMSLogging");
            // Pairs each expected level word with the wrapper method that should write it. This
            // order fixes the order of the entries checked below.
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

            // Entry i is expected as the level, 7/(100+i), the caller and the text; for i = 2 that
            // is "TestSuccess 7/102 worker: step 2".
            Assert.Equal(levels.Select((l, i) => l.Item1 + " 7/" + (100 + i) + " worker: step " + i), log.Entries);

            // the log is full: its write failure does not reach the caller, who expects nothing back from a log
            logging.LogFatalError(7, 200, "worker", "lost");
            Assert.Equal(12, log.Entries.Count);
        }

        [Fact]
        public void AuditTrailRecordsEachRecordInItsContext()
        {
            // Audit is enabled at construction, and IsAuditEnabled must read that back through the
            // wrapper.
            AuditTrail trail = new AuditTrail(true);
            IAuditTrail audit = NativeContainer.Wrap<IAuditTrail>(trail, "CPMSAuditTrail");
            DataObject study = new DataObject("Study"), opened = new DataObject("Opened"), printed = new DataObject("Printed");

            Assert.True(audit.IsAuditEnabled);
            audit.Context = study;
            Assert.Same(study, audit.Context);
            audit.Audit(opened);
            audit.Audit(printed);
            // Records keep call order and pair each audited object (Key) with the context in force
            // when it was audited (Value).
            Assert.Equal(new IDataObjectReadAccess[] { opened, printed }, trail.Records.Select(r => r.Key));
            Assert.All(trail.Records, r => Assert.Same(study, r.Value));

            // Clearing the context reaches the .NET object as null. With no context, Audit throws
            // and adds no record, so the count stays at 2.
            audit.Context = null;
            Assert.Null(trail.Context);
            Assert.Null(audit.Context);
            Assert.Throws<NotPresentException>(() => audit.Audit(opened));
            Assert.Equal(2, trail.Records.Count);
        }

        [Fact]
        public void ConversionsTurnDataObjectsIntoOtherTypesAndDicom()
        {
            // Converted objects are expected to carry the type passed here.
            Converters converters = new Converters("DICOM");
            // The same converters behind a COM container, used to call the COM-only interfaces as
            // a native caller would.
            object native = NativeContainer.Holding(converters);
            DataObject piim = StringData.Of("PIIM", "Doe^John", "CT"), lut = new DataObject("Lut");
            // The sink and the 64-byte buffer take what the DICOM converter streams out.
            // ReadBytesExact returns the count it read, which bounds the decoding.
            SequentialByteStream sink = new SequentialByteStream(64);
            byte[] text = new byte[64];
            IntPtr result;

            IConversion conversion = NativeContainer.Wrap<IConversion>(converters, "CPMSDataObjectConversion");
            IDataObject converted = conversion.Convert(piim);
            Assert.Equal("DICOM", converted.Type);
            Assert.Equal(new[] { "Doe^John", "CT" }, StringData.Values(converted));
            Assert.Throws<NotPresentException>(() => conversion.Convert(null));

            using (Pointers pointers = new Pointers())
            {
                ((IPMSDICOMConverter)native).convert(ref ComUtils.IPMSDataObjectGuid, pointers.To(piim), ref ComUtils.IPMSSequentialStreamGuid, pointers.To(sink));
                // Each attribute value is expected as index=value on its own line, numbered from
                // 1.
                Assert.Equal("1=Doe^John\n2=CT\n", Encoding.ASCII.GetString(text, 0, sink.ReadBytesExact(64, 0, text)));

                // one DICOM object per PIIM attribute comes back as a list; the processing mode crosses as the same value
                ((IPMSPIIMToDICOMTransform)native).transform(ref ComUtils.IPMSDataObjectGuid, pointers.To(piim),
                    ref ComUtils.IPMSDataObjectGuid, pointers.To(lut), (PMSPIIM2DICOMProcessingMode)2, ref ComUtils.IPMSOrderedCollectionGuid, out result);
                // The list pointer returned in result belongs to the caller, so Take wraps it and
                // then releases it.
                IList dicom = Pointers.Take<IList>(result);
                // "+Lut" on each type shows that the second input reached every result.
                Assert.Equal(new[] { "DICOM+Lut", "DICOM+Lut" }, dicom.Cast<IDataObject>().Select(d => d.Type));
                Assert.Equal(new[] { "Doe^John", "CT" }, dicom.Cast<IDataObject>().Select(d => StringData.Values(d).Single()));
                // The mode is cast to the COM enum on the way in and read back as the .NET enum,
                // so its numeric value must cross unchanged.
                Assert.Equal((PIIM2DICOMProcessingMode)2, converters.LastProcessingMode);
            }
        }

        [Fact]
        public void ImageProcessorsHandOutImagesFramesAndPages()
        {
            ImageProcessor processor = new ImageProcessor();
            IProcessSFImage sf = NativeContainer.Wrap<IProcessSFImage>(processor, "CPMSProcessSFImage");
            // Both processor interfaces are casts of one wrapper, so they share the one processor.
            IProcessMFImage mf = (IProcessMFImage)sf;
            object native = NativeContainer.Holding(processor);
            DataObject lut = new DataObject("Lut"), cookie = new DataObject("Cookie");
            IntPtr result;

            // before initialisation the processor fails, and the wrapper passes that on
            Assert.Throws<FailException>(() => sf.GetNextSFImage());

            // Two images are queued, and each GetNextSFImage returns the next one with "+Lut"
            // appended to its type.
            sf.InitSFProcessor(lut, new IDataObject[] { StringData.Of("CT", "a"), StringData.Of("MR", "b") }, cookie);
            Assert.Same(cookie, processor.ContextCookie);
            Assert.Same(lut, sf.SFPresentationState);
            Assert.Equal("CT+Lut", sf.GetNextSFImage().Type);
            Assert.Equal("MR+Lut", sf.GetNextSFImage().Type);
            // no image left: COM reports NotPresentException, which the wrapper turns into null
            Assert.Throws<NotPresentException>(() => ((IPMSProcessSFImage)native).getNextSFImage(ref ComUtils.IPMSDataObjectGuid, out result));
            Assert.Null(sf.GetNextSFImage());

            mf.InitMFProcessor(lut, new IDataObject[] { StringData.Of("XA", "run") },
                new IDataObject[] { StringData.Of("Frame", "f1"), StringData.Of("Frame", "f2") }, null);
            // The null last argument clears the cookie that the single-frame init set.
            Assert.Null(processor.ContextCookie);
            // Frames and images come from separate queues, so the first frame is read here before
            // the multi-frame image.
            Assert.Equal(new[] { "f1" }, StringData.Values(mf.GetNextFrame()));
            Assert.Equal("XA+Lut", mf.GetNextMFImage().Type);
            Assert.Same(lut, mf.MFPresentationState);
            // missing image and frame arrays cross as empty ones
            mf.InitMFProcessor(null, null, null, null);
            // With nothing queued, GetNextFrame gives null rather than throwing.
            Assert.Null(mf.GetNextFrame());

            // With these arguments and three report lines the test expects two pages, the first
            // holding two lines; page 3 lies past the end and throws.
            IPrintPreviewProcessor printing = NativeContainer.Wrap<IPrintPreviewProcessor>(new PrintPreview(10), "CPMSPrintPreviewProcessor");
            printing.Initialize(6, 25, StringData.Of("Report", "first", "second", "third"));
            Assert.Equal(2, printing.NumberOfPages);
            Assert.Equal(new[] { "first", "second" }, StringData.Values(printing.RenderPage(1)));
            Assert.Throws<NotPresentException>(() => printing.RenderPage(3));
        }

        [Fact]
        public void ContextDataIsKeptAndComponentsAreCreatedByName()
        {
            ContextHolder holder = new ContextHolder();
            IContextData context = NativeContainer.Wrap<IContextData>(holder, "CPMSContextData");
            DataObject patient = new DataObject("Patient");
            IntPtr result;

            // Reading before any context is set throws NotPresentException, and setting null
            // returns the holder to that state.
            Assert.Throws<NotPresentException>(() => context.ContextData);
            context.ContextData = patient;
            Assert.Same(patient, context.ContextData);
            Assert.Same(patient, holder.ContextData);
            context.ContextData = null;
            Assert.Throws<NotPresentException>(() => context.ContextData);

            ComponentFactory factory = new ComponentFactory();
            // Registered as "ContextData" but requested below as "contextdata", so the test
            // expects the name match to ignore case.
            factory.Register("ContextData", () => new ContextHolder());
            IPMSComponentFactory components = (IPMSComponentFactory)NativeContainer.Holding(factory);
            // The IIDs come from the GUID attributes of the COM interface types, and
            // CreateInstance takes them by ref.
            Guid contextIid = typeof(IPMSContextData).GUID, logIid = typeof(IPMSLogging).GUID;

            components.CreateInstance("contextdata", ref contextIid, out result);
            // The pointer comes back as the very ContextHolder type that the registered delegate
            // built.
            Assert.IsType<ContextHolder>(Pointers.Take<object>(result));
            // An unregistered name throws NotPresentException whatever IID is asked for.
            Assert.Throws<NotPresentException>(() => components.CreateInstance("Printer", ref logIid, out result));
        }

        [Fact]
        public void IpdcControlIsNamedAndGivenItsControlModel()
        {
            IpdcControl control = new IpdcControl();
            IInitialize initialize = NativeContainer.Wrap<IInitialize>(control, "CPMSInitialize");
            DataObject model = new DataObject("ControlModel");

            // Name has no value until it is set, so reading it throws; ControlModel, by contrast,
            // reads back null once cleared.
            Assert.Throws<NotPresentException>(() => initialize.Name);
            initialize.Name = "Viewer 1";
            Assert.Equal("Viewer 1", control.Name);
            Assert.Equal("Viewer 1", initialize.Name);

            initialize.ControlModel = model;
            Assert.Same(model, control.ControlModel);
            Assert.Same(model, initialize.ControlModel);
            initialize.ControlModel = null;
            Assert.Null(initialize.ControlModel);
        }

        [Fact]
        public void PatientSessionManagerStartsWorklistsAndSessions()
        {
            PatientSessionManager manager = new PatientSessionManager();
            IPatientSessionManager sessions = NativeContainer.Wrap<IPatientSessionManager>(manager, "CPMSSessionManager");
            DataObject clinical = new DataObject("ClinicalContext"), constraint = new DataObject("Selection");

            // The numbering runs across both calls, worklist1 and then session2, and each result
            // carries the type of the object passed in.
            Assert.Equal(new[] { "worklist1", "Reading" }, StringData.Values(sessions.StartWorklist(new DataObject("Reading"))));
            Assert.Equal(new[] { "session2", "Reporting" }, StringData.Values(sessions.StartPatientSession(clinical, constraint, new DataObject("Reporting"))));
            // Only the patient session is recorded, as its clinical context followed by its
            // selection constraint.
            Assert.Equal(new IDataObject[] { clinical, constraint }, manager.Sessions.Single());
            // All-null inputs are refused with NotPresentException.
            Assert.Throws<NotPresentException>(() => sessions.StartPatientSession(null, null, null));
        }

        [Fact]
        public void LoggingCodesOutsideTheKnownOnesFallBackToTheMildestOutcome()
        {
            MemoryLog log = new MemoryLog(10);
            IPMSLogging native = (IPMSLogging)NativeContainer.Holding(log);

            // Code 0 lies outside the known values for the severity, completion and result
            // arguments; the expected words are Warning, Failed and TestError in turn.
            native.logError(0, 1, 1, "t", "severity 0");
            native.logCompleted(1, 3, "t", "completed 0", 0);
            native.logTestResult(1, 5, "t", "result 0", 0);

            Assert.Equal(new[] { "Warning", "Failed", "TestError" }, log.Entries.Select(e => e.Split(' ')[0]));
        }

        [Fact]
        public void ComSideRefusesAnInputOfAnotherInterface()
        {
            DataObject item = new DataObject("Item");
            IntPtr result;
            using (Pointers pointers = new Pointers())
            {
                // One data object pointer is reused for every call, each time under an IID
                // argument that the receiving method is expected to refuse.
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
                // ThrowsAny accepts COMException and any type derived from it, as long as the
                // HRESULT is E_NOINTERFACE.
                foreach (Action call in calls)
                    Assert.Equal(E_NOINTERFACE, Assert.ThrowsAny<COMException>(call).ErrorCode);
            }
        }

        [Fact]
        public void SessionListsAreNotAvailableThroughTheWrapper()
        {
            IPatientSessionManager sessions = NativeContainer.Wrap<IPatientSessionManager>(new PatientSessionManager(), "CPMSSessionManager");

            // Callers of these two members get FailException, with NotImplementedException kept as
            // its inner exception.
            Assert.IsType<NotImplementedException>(Assert.Throws<FailException>(() => sessions.PatientSessions).InnerException);
            Assert.IsType<NotImplementedException>(Assert.Throws<FailException>(() => sessions.GetPatientSession("session1")).InnerException);
        }
    }
}
