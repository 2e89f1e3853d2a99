/*
 * Exercises the field-service interop objects through their .NET wrappers or as held COM objects,
 * checking both results and the status events that come back. The native objects are
 * FSPController, ConfigureFunction, ParameterFunction, Survey, FieldServiceSession, ObjectBroker
 * and DataControl. Data and Take convert FieldServiceData to and from raw IUnknown pointers the
 * way a native caller would. Advise attaches sinks through connection points. SinkCount and
 * HandlerCount show that one native subscription serves any number of .NET handlers and is dropped
 * with the last one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ObjectBroker;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller;
using Zentevik.EvvaVex.Public.Interfaces.Services.ObjectBroker;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class FsfTests
    {
        /// <summary>
        /// The standard HRESULT QueryInterface returns for an interface an object does not support.
        /// </summary>
        private const int E_NOINTERFACE = unchecked((int)0x80004002);

        /// <summary>A native caller's pointer to a data object of the type.</summary>
        private static IntPtr Data(string type, string content = null)
        {
            // The caller owns the returned reference and must hand it to ComUtils.Release or to
            // Take.
            IntPtr p = IntPtr.Zero;
            ComUtils.returnPureAsRequestedCOMInterface(new FieldServiceData(type, content), ComUtils.IID_IUNKNOWN, ref p);
            return p;
        }

        /// <summary>The .NET object behind a pointer a native caller received; the pointer is released.</summary>
        private static object Take(IntPtr p)
        {
            // The finally releases the pointer even if wrapping throws, so each pointer from Data
            // or an out parameter is consumed once.
            try
            {
                return PureDotnetWrapperFactory.GetPureDotnetWrapperFor(p, "unknown");
            }
            finally
            {
                ComUtils.Release(p);
            }
        }

        /// <summary>
        /// Finds the container's connection point for the sink interface's IID and advises sink on
        /// it. The caller keeps the returned point and cookie to Unadvise later.
        /// </summary>
        private static IConnectionPoint Advise(object comObject, Type sinkInterface, object sink, out int cookie)
        {
            Guid iid = sinkInterface.GUID;
            IConnectionPoint point;
            ((IConnectionPointContainer)comObject).FindConnectionPoint(ref iid, out point);
            point.Advise(sink, out cookie);
            return point;
        }

        /// <summary>
        /// Records each change as sessionId:active, e.g. S-1:1 for a start then S-1:0 for a stop,
        /// so tests compare the exact sequence.
        /// </summary>
        private sealed class StateSink : IPMSFieldServiceStateChangedNotify
        {
            internal readonly List<string> Calls = new List<string>();

            public void OnFieldServiceStateChanged(string sessionId, int fieldServiceActive)
            {
                Calls.Add(sessionId + ":" + fieldServiceActive);
            }
        }

        [Fact]
        public void FspControllerRunsProceduresAndReportsTheirState()
        {
            FSPController native = new FSPController(7);
            // One wrapper object serves as both IFSPController and IFSPControllerEvents;
            // subscribing to the event advises a notify sink on native.
            object wrapper = NativeContainer.WrapNative<object>(native, "CPMSFSPController");
            IFSPController fsp = (IFSPController)wrapper;
            List<string> seen = new List<string>();
            FSPControllerEventHandler handler = (id, status, finished) => seen.Add(id + ":" + status + ":" + finished);
            ((IFSPControllerEvents)wrapper).FSPStatusChangedEvent += handler;

            fsp.Init();
            Assert.True(native.Initialized);
            Assert.Equal(7u, fsp.GetVersion());
            // The native side records the arguments as text, so this checks that stop criterion 2,
            // 3 loops and full auto 1 arrived intact.
            Assert.True(fsp.SetMultipleTestParameters((FSAStopCriterionCode)2, 3, 1));
            Assert.Equal("stop 2, 3 loops, all full auto 1", native.MultipleTest);
            uint tube = fsp.GetProcedureID("Tube", "Calibrate");
            uint detector = fsp.GetProcedureID("Detector", "Offset");
            // Selecting an already selected procedure returns false; selection order decides
            // GetNextProcedureName, which names tube first.
            Assert.True(fsp.Select(tube));
            Assert.False(fsp.Select(tube));
            Assert.True(fsp.Select(detector));
            Assert.Equal("Tube/Calibrate", fsp.GetNextProcedureName());

            // A running procedure cannot be started again, and once tube runs the next procedure
            // is detector.
            Assert.True(fsp.Start(tube));
            Assert.False(fsp.Start(tube));
            Assert.Equal("Detector/Offset", fsp.GetNextProcedureName());
            FieldServiceData status = (FieldServiceData)fsp.GetData(tube, "Status");
            Assert.Equal("Status", status.Type);
            Assert.Equal("Tube/Calibrate running", status.Content);
            FieldServiceData limits = new FieldServiceData("Limits", "kV<=140");
            // A missing data type is reported as a FieldServiceData message rather than thrown.
            Assert.Equal("Tube/Calibrate has no Limits", ((FieldServiceData)fsp.Validate(tube, "Limits")).Content);
            fsp.SetData(tube, "Limits", limits);
            // SetData keeps the object itself, so GetData returns the same instance across the
            // bridge.
            Assert.Same(limits, fsp.GetData(tube, "Limits"));
            Assert.True(fsp.Apply(tube, "Limits"));
            // After one Apply the first Undo succeeds and the second finds nothing to undo.
            Assert.True(fsp.Undo(tube, "Limits"));
            Assert.False(fsp.Undo(tube, "Limits"));
            Assert.True(fsp.Stop(tube));
            Assert.False(fsp.Stop(tube));
            // Continue restarts the stopped tube, which gives tube its second running event in the
            // expected list.
            Assert.True(fsp.Continue());
            Assert.True(fsp.Start(detector));
            // Cancel stops every running procedure, giving finished events for tube and then
            // detector.
            Assert.True(fsp.Cancel((FSAUserType)2, (FSACancelType)1));
            Assert.Equal("user 2, cancel 1", native.LastCancel);
            Assert.False(fsp.Cancel((FSAUserType)1, (FSACancelType)3));
            // Each entry is id:status:finished, and finished is True only for the stop and cancel
            // events.
            Assert.Equal(new[]
            {
                tube + ":Tube/Calibrate running:False", tube + ":Tube/Calibrate stopped:True", tube + ":Tube/Calibrate running:False",
                detector + ":Detector/Offset running:False", tube + ":Tube/Calibrate stopped:True", detector + ":Detector/Offset stopped:True",
            }, seen);

            ((IFSPControllerEvents)wrapper).FSPStatusChangedEvent -= handler;
            // Removing the only handler must unadvise the notify sink, so the later Start adds
            // nothing and seen stays at six.
            Assert.Equal(0, native.SinkCount<IPMSFSPControllerNotify>());
            // SelectPart narrows detector to the Gain part, which then shows in the status text.
            Assert.True(fsp.SelectPart(detector, "Gain"));
            Assert.True(fsp.Start(detector));
            Assert.Equal("Detector/Offset/Gain running", ((FieldServiceData)fsp.GetData(detector, "Status")).Content);
            Assert.Equal(6, seen.Count);
            // A deselected procedure can no longer be started.
            Assert.True(fsp.Deselect(tube));
            Assert.False(fsp.Start(tube));

            // The second release of an id returns false, and any later use of that id throws
            // NotPresentException.
            Assert.True(fsp.ReleaseProcedureID(tube));
            Assert.False(fsp.ReleaseProcedureID(tube));
            Assert.Throws<NotPresentException>(() => fsp.Start(tube));
            // CleanUp drops every remaining id, so releasing detector afterwards fails.
            fsp.CleanUp();
            Assert.False(fsp.ReleaseProcedureID(detector));
        }

        [Fact]
        public void ConfigureFunctionAppliesValidatesAndAcceptsParameterSets()
        {
            ConfigureFunction native = new ConfigureFunction();
            object wrapper = NativeContainer.WrapNative<object>(native, "CPMSConfigureFunction");
            IConfigureFunction configure = (IConfigureFunction)wrapper;
            List<string> seen = new List<string>();
            ConfigureFunctionEventHandler handler = (id, status, finished) => seen.Add(id + ":" + status + ":" + finished);
            ((IConfigureFunctionEvents)wrapper).ConfigureFunctionStatusChangedEvent += handler;

            configure.Init();
            Assert.True(native.Initialized);
            // Each PSI/group/parameter triple yields its own parameter-set id.
            uint kv = configure.GetParameterSetID("PSI", "Generator", "kV");
            uint mas = configure.GetParameterSetID("PSI", "Generator", "mAs");
            // The returned object is typed by the filter name and carries the set's path as
            // content.
            FieldServiceData filter = (FieldServiceData)configure.SelectFilter(kv, "Range");
            Assert.Equal("Range", filter.Type);
            Assert.Equal("PSI/Generator/kV", filter.Content);

            // Validate returns null for a valid set and a message object for mas, which has no
            // filter; Apply and Accept on mas then fail.
            Assert.Null(configure.Validate(kv));
            Assert.Equal("PSI/Generator/mAs has no filter", ((FieldServiceData)configure.Validate(mas)).Content);
            Assert.False(configure.Apply(mas));
            Assert.False(configure.Accept(mas));
            Assert.True(configure.Apply(kv));
            Assert.True(configure.Accept(kv));
            Assert.True(configure.AcceptToService(kv));
            Assert.True(configure.Undo(kv));
            Assert.False(configure.AcceptToService(kv));
            // After Undo the Range filter remains, as GetData shows.
            Assert.Equal("PSI/Generator/kV filtered by Range", ((FieldServiceData)configure.GetData(kv)).Content);
            Assert.True(configure.Continue());
            // Applying the same filter twice fails the second time, and once filtered, mas
            // validates.
            Assert.True(configure.ApplyFilter(mas, new FieldServiceData("List")));
            Assert.False(configure.ApplyFilter(mas, new FieldServiceData("List")));
            Assert.Null(configure.Validate(mas));
            Assert.True(configure.ClearFilter(kv));
            Assert.False(configure.ClearFilter(kv));
            // Cancel finishes each set with the user number in its status, kv first and then mas.
            Assert.True(configure.Cancel(3));
            Assert.Equal(new[]
            {
                kv + ":Range selected:False", kv + ":accepted:True", kv + ":accepted to service:True", kv + ":Range applied:False",
                kv + ":cancelled by user 3:True", mas + ":cancelled by user 3:True",
            }, seen);

            ((IConfigureFunctionEvents)wrapper).ConfigureFunctionStatusChangedEvent -= handler;
            // Unsubscribing the last handler removes the native sink, so the later SelectFilter
            // adds no event.
            Assert.Equal(0, native.SinkCount<Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.Controller.IPMSConfigureFunctionNotify>());
            configure.SelectFilter(mas, "List");
            Assert.Equal(6, seen.Count);
            FieldServiceData limits = new FieldServiceData("Limits", "mAs<=500");
            // Data set on a parameter set comes back as the same instance.
            configure.SetData(mas, limits);
            Assert.Same(limits, configure.GetData(mas));

            // After release the id is unknown, so Apply throws NotPresentException.
            Assert.True(configure.ReleaseParameterSetID(kv));
            Assert.Throws<NotPresentException>(() => configure.Apply(kv));
        }

        [Fact]
        public void ParameterFunctionWorksThroughItsProxy()
        {
            // Service holds stored settings by index; index 1, the one the function below is built
            // with, starts at kV=120.
            ParameterFunctionProxy proxy = new ParameterFunctionProxy();
            proxy.Service[1] = "kV=120";
            object proxyCom = NativeContainer.Holding(proxy);
            // The function reaches the proxy only through the proxy's COM object.
            object wrapper = NativeContainer.WrapNative<object>(new ParameterFunction(proxyCom, "PSI-1", "Tube", "Exposure", 1), "CPMSParameterFunction");
            IParameterFunction function = (IParameterFunction)wrapper;
            List<string> seen = new List<string>();
            ParameterFunctionEventHandler handler = (psi, finished) => seen.Add(psi + ":" + finished);
            ((IParameterFunctionEvents)wrapper).ParameterFunctionStatusChangedEvent += handler;

            function.SetSessionContext("S-9");
            // Continue fails before Init.
            Assert.False(function.Continue());
            // Init registers the path plus session context with the proxy as its Identity.
            function.Init();
            Assert.Equal("PSI-1/Tube/Exposure@S-9", proxy.Identity);
            // Activate loads the stored settings into proxy.Settings and fails when already
            // active.
            Assert.True(function.Activate());
            Assert.False(function.Activate());
            Assert.Equal("kV=120", proxy.Settings);
            proxy.Settings = "kV=125";
            // AcceptSettings copies the current settings into Service[1]; RejectSettings restores
            // them from there, discarding kV=90.
            Assert.True(function.AcceptSettings());
            Assert.Equal("kV=125", proxy.Service[1]);
            proxy.Settings = "kV=90";
            Assert.True(function.RejectSettings());
            Assert.Equal("kV=125", proxy.Settings);
            Assert.Equal("PSI-1/Tube/Exposure@S-9 active", ((FieldServiceData)function.GetData("Acqu")).Content);
            Assert.True(function.Continue());
            Assert.Equal(new[] { "PSI-1:True", "PSI-1:False" }, seen);

            ((IParameterFunctionEvents)wrapper).ParameterFunctionStatusChangedEvent -= handler;
            Assert.Equal(0, proxy.HandlerCount);
            function.Continue();
            Assert.Equal(2, seen.Count);

            // A function on the same proxy built with index 2 finds nothing stored and throws,
            // leaving the index 1 settings untouched.
            IParameterFunction otherRole = NativeContainer.WrapNative<IParameterFunction>(new ParameterFunction(proxyCom, "PSI-1", "Tube", "Exposure", 2), "CPMSParameterFunction");
            Assert.Throws<NotPresentException>(() => otherRole.Activate());
            Assert.Equal("kV=125", proxy.Settings);

            IPMSParameterFunctionProxy files = (IPMSParameterFunctionProxy)proxyCom;
            // After Cancel, AcceptSettings fails and ValidateInService throws. Loading the stored
            // file brings back kV=125, and Activate succeeds again.
            files.StoreToFile("kv.par");
            Assert.True(function.Cancel(1));
            Assert.False(function.AcceptSettings());
            Assert.Throws<NotPresentException>(() => files.ValidateInService());
            files.LoadFromFile("kv.par");
            Assert.Equal("kV=125", proxy.Settings);
            Assert.True(function.Activate());
            // RemovePreLoadedSettings clears the identity that Init registered.
            Assert.True(function.RemovePreLoadedSettings());
            Assert.Null(proxy.Identity);
        }

        [Fact]
        public void SurveySelectsAndCancelsFilters()
        {
            Survey native = new Survey();
            object wrapper = NativeContainer.WrapNative<object>(native, "CPMSSurveyEx");
            ISurveyEx survey = (ISurveyEx)wrapper;
            List<string> seen = new List<string>();
            SurveyEventHandler handler = (id, status, finished) => seen.Add(id + ":" + status + ":" + finished);
            ((ISurveyExEvents)wrapper).SurveyStatusChangedEvent += handler;

            survey.Init();
            Assert.True(native.Initialized);
            uint coil = survey.GetParameterSetID("PSI", "Coil", "Channels");
            uint table = survey.GetParameterSetID("PSI", "Table", "Position");
            uint gantry = survey.GetParameterSetID("PSI", "Gantry", "Tilt");
            // SelectFilter returns the set's path; GetData on a filtered set adds the filter name.
            Assert.Equal("PSI/Coil/Channels", ((FieldServiceData)survey.SelectFilter(coil, "Failed")).Content);
            survey.SelectFilter(table, "Drift");
            Assert.Equal("PSI/Table/Position filtered by Drift", ((FieldServiceData)survey.GetData(table)).Content);
            // A set without a filter reports only its path.
            Assert.Equal("PSI/Gantry/Tilt", ((FieldServiceData)survey.GetData(gantry)).Content);
            // Cancel finishes only the sets with a selected filter, coil and table, so a second
            // Cancel returns false and coil's filter can no longer be cleared.
            Assert.True(survey.Cancel(4));
            Assert.False(survey.Cancel(4));
            Assert.False(survey.ClearFilter(coil));
            // Applying a filter after Cancel still works and emits an applied event.
            Assert.True(survey.ApplyFilter(gantry, new FieldServiceData("Tilted")));
            Assert.Equal("PSI/Gantry/Tilt filtered by Tilted", ((FieldServiceData)survey.GetData(gantry)).Content);
            Assert.True(survey.Continue());
            Assert.Equal(new[]
            {
                coil + ":Failed selected:False", table + ":Drift selected:False",
                coil + ":cancelled by user 4:True", table + ":cancelled by user 4:True", gantry + ":Tilted applied:False",
            }, seen);

            ((ISurveyExEvents)wrapper).SurveyStatusChangedEvent -= handler;
            Assert.Equal(0, native.SinkCount<IPMSSurveyExNotify>());
            survey.SelectFilter(gantry, "Any");
            Assert.Equal(5, seen.Count);

            Assert.True(survey.ReleaseParameterSetID(gantry));
            Assert.Throws<NotPresentException>(() => survey.GetData(gantry));
        }

        [Fact]
        public void SystemStateMachineManagesCommandsAndReportsTheState()
        {
            // Holding the session as a COM object means commands go through
            // IPMSFSSystemStateMachine as raw data-object pointers, as a native caller would send
            // them.
            FieldServiceSession session = new FieldServiceSession("S-1");
            object machine = NativeContainer.Holding(session);
            IPMSFSSystemStateMachine states = (IPMSFSSystemStateMachine)machine;
            StateSink sink = new StateSink();
            int cookie;
            IConnectionPoint point = Advise(machine, typeof(IPMSFieldServiceStateChangedNotify), sink, out cookie);
            // The command pointer is released here and the result pointer by Take; the result's
            // Type is CommandAllowed or CommandRefused.
            Func<string, string> allowed = command =>
            {
                IntPtr pCommand = Data(command);
                Guid resriid = ComUtils.IID_IUNKNOWN;
                IntPtr pResult;
                states.IsCommandAllowed(ref ComUtils.IPMSDataObjectGuid, pCommand, ref resriid, out pResult);
                ComUtils.Release(pCommand);
                return ((FieldServiceData)Take(pResult)).Type;
            };
            Action<string> manage = command =>
            {
                IntPtr pCommand = Data(command);
                try
                {
                    states.ManageFieldServiceCommand(ref ComUtils.IPMSDataObjectGuid, pCommand);
                }
                finally
                {
                    ComUtils.Release(pCommand);
                }
            };

            // While inactive only StartFieldService is allowed; while active StartFieldService is
            // refused.
            Assert.Equal("CommandAllowed", allowed("StartFieldService"));
            Assert.Equal("CommandRefused", allowed("StopFieldService"));
            manage("StartFieldService");
            Assert.True(session.Active);
            Assert.Equal("CommandRefused", allowed("StartFieldService"));
            // A repeated start raises no second event, so the sink sees only S-1:1 and S-1:0.
            manage("StartFieldService");
            manage("StopFieldService");
            Assert.False(session.Active);
            Assert.Equal(new[] { "S-1:1", "S-1:0" }, sink.Calls);

            // Unadvising the only sink removes the session's handler, so the next start reaches no
            // sink.
            point.Unadvise(cookie);
            Assert.Equal(0, session.HandlerCount);
            manage("StartFieldService");
            Assert.Equal(2, sink.Calls.Count);

            // An unknown command throws NotPresentException, a COMException, whose message names
            // the command.
            COMException unknown = Assert.Throws<NotPresentException>(() => manage("Reboot"));
            Assert.Contains("Reboot", unknown.Message);
        }

        [Fact]
        public void ObjectBrokerHandsOutObjectsByTheirInfo()
        {
            // Objects are registered by name and found by a FieldServiceData whose Type is that
            // name. The session comes back as the same instance, and ConfigureFunction comes back
            // wrapped so Init reaches the native object.
            ObjectBroker broker = new ObjectBroker();
            FieldServiceSession session = new FieldServiceSession("S-2");
            ConfigureFunction configure = new ConfigureFunction();
            broker.Register("FieldServiceSession", session);
            broker.Register("ConfigureFunction", configure);
            IObjectBroker wrapper = NativeContainer.Wrap<IObjectBroker>(broker, "CPMSObjectBroker");

            Assert.Same(session, wrapper.GetObject(new FieldServiceData("FieldServiceSession")));
            ((IConfigureFunction)wrapper.GetObject(new FieldServiceData("ConfigureFunction"))).Init();
            Assert.True(configure.Initialized);
            // An unregistered name throws NotPresentException naming it.
            Assert.Contains("Printer", Assert.Throws<NotPresentException>(() => wrapper.GetObject(new FieldServiceData("Printer"))).Message);
        }

        [Fact]
        public void DataControlTakesAndGivesDataObjects()
        {
            DataControl control = new DataControl();
            IPMSDataControl data = (IPMSDataControl)NativeContainer.Holding(control);
            FieldServiceData kv = new FieldServiceData("Voltage", "120 kV");
            FieldServiceData ma = new FieldServiceData("Current", "400 mA");
            // Exports the value's COM wrapper and a type object as raw pointers, passes both under
            // the data-object IID, then releases both references.
            Action<string, FieldServiceData> set = (type, value) =>
            {
                IntPtr pType = Data(type), pValue = ComUtils.GetIUnknownForObject(ComWrapperFactory.GetWrapperForObject(value));
                data.SetData(ref ComUtils.IPMSDataObjectGuid, pType, ref ComUtils.IPMSDataObjectGuid, pValue);
                ComUtils.Release(pType);
                ComUtils.Release(pValue);
            };
            // The type pointer is released even if GetData throws; Take unwraps and releases the
            // result.
            Func<string, object> get = type =>
            {
                IntPtr pType = Data(type), pResult;
                try
                {
                    data.GetData(ref ComUtils.IPMSDataObjectGuid, pType, ref ComUtils.IID_IUNKNOWN, out pResult);
                }
                finally
                {
                    ComUtils.Release(pType);
                }
                return Take(pResult);
            };

            set("Voltage", kv);
            Assert.Same(kv, get("Voltage"));
            set("Voltage", ma);
            Assert.Same(ma, get("Voltage"));
            Assert.Throws<NotPresentException>(() => get("Focus"));
        }

        [Fact]
        public void AnEventListenerStaysAdvisedUntilItsLastHandlerIsRemoved()
        {
            // Two .NET handlers share one native sink, so SinkCount stays 1 after removing one.
            // Only the remaining handler counts the Stop, giving 1 and 2. Removing the last
            // handler unadvises the sink, and subscribing again advises a new one, so first
            // reaches 2.
            FSPController native = new FSPController(1);
            object wrapper = NativeContainer.WrapNative<object>(native, "CPMSFSPController");
            IFSPControllerEvents events = (IFSPControllerEvents)wrapper;
            IFSPController fsp = (IFSPController)wrapper;
            uint id = fsp.GetProcedureID("Tube", "Warmup");
            fsp.Select(id);
            int first = 0, second = 0;
            FSPControllerEventHandler one = (i, s, f) => first++, two = (i, s, f) => second++;

            events.FSPStatusChangedEvent += one;
            events.FSPStatusChangedEvent += two;
            Assert.Equal(1, native.SinkCount<IPMSFSPControllerNotify>());
            fsp.Start(id);
            events.FSPStatusChangedEvent -= one;
            Assert.Equal(1, native.SinkCount<IPMSFSPControllerNotify>());
            fsp.Stop(id);
            Assert.Equal(new[] { 1, 2 }, new[] { first, second });

            events.FSPStatusChangedEvent -= two;
            Assert.Equal(0, native.SinkCount<IPMSFSPControllerNotify>());
            events.FSPStatusChangedEvent += one;
            fsp.Start(id);
            Assert.Equal(new[] { 2, 2 }, new[] { first, second });
        }

        [Fact]
        public void ANotifySnippetHangsOnTheEventOnceAndLetsGoWithTheLastSink()
        {
            ParameterFunctionProxy proxy = new ParameterFunctionProxy();
            object proxyCom = NativeContainer.Holding(proxy);
            FieldServiceSession session = new FieldServiceSession("S-3");
            object machine = NativeContainer.Holding(session);
            StateSink a = new StateSink(), b = new StateSink();
            int cookieA, cookieB;

            // Two connection-point sinks share one handler on the session. HandlerCount stays 1
            // until both are unadvised, and a misses the stop event after its own Unadvise.
            IConnectionPoint point = Advise(machine, typeof(IPMSFieldServiceStateChangedNotify), a, out cookieA);
            Advise(machine, typeof(IPMSFieldServiceStateChangedNotify), b, out cookieB);
            Assert.Equal(1, session.HandlerCount);
            session.ManageFieldServiceCommand(new FieldServiceData("StartFieldService"));
            point.Unadvise(cookieA);
            Assert.Equal(1, session.HandlerCount);
            session.ManageFieldServiceCommand(new FieldServiceData("StopFieldService"));
            Assert.Equal(new[] { "S-3:1" }, a.Calls);
            Assert.Equal(new[] { "S-3:1", "S-3:0" }, b.Calls);
            point.Unadvise(cookieB);
            Assert.Equal(0, session.HandlerCount);
            Advise(machine, typeof(IPMSFieldServiceStateChangedNotify), a, out cookieA);
            Assert.Equal(1, session.HandlerCount);

            // the proxy's notify snippet has the same bookkeeping
            ParameterFunctionEventHandler none = (psi, finished) => { };
            // The same rule checked on the proxy: subscribing adds one handler and unsubscribing
            // the last removes it.
            IParameterFunctionEvents events = NativeContainer.WrapNative<IParameterFunctionEvents>(new ParameterFunction(proxyCom, "P", "F", "S", 1), "CPMSParameterFunction");
            events.ParameterFunctionStatusChangedEvent += none;
            Assert.Equal(1, proxy.HandlerCount);
            events.ParameterFunctionStatusChangedEvent -= none;
            Assert.Equal(0, proxy.HandlerCount);
        }

        [Fact]
        public void ComWrappersRefuseADataObjectPassedUnderAnotherIid()
        {
            // Passing a data object under IPMSSurveyEx's IID instead of the data-object IID must
            // make each COM entry point fail with E_NOINTERFACE.
            Guid other = typeof(IPMSSurveyEx).GUID;
            IntPtr pInfo = Data("FieldServiceSession"), pResult;
            try
            {
                FieldServiceSession session = new FieldServiceSession("S-4");
                IPMSFSSystemStateMachine states = (IPMSFSSystemStateMachine)NativeContainer.Holding(session);
                Assert.Equal(E_NOINTERFACE, Assert.ThrowsAny<COMException>(() => states.IsCommandAllowed(ref other, pInfo, ref ComUtils.IID_IUNKNOWN, out pResult)).ErrorCode);

                ObjectBroker broker = new ObjectBroker();
                broker.Register("FieldServiceSession", session);
                IPMSObjectBroker objects = (IPMSObjectBroker)NativeContainer.Holding(broker);
                Assert.Equal(E_NOINTERFACE, Assert.ThrowsAny<COMException>(() => objects.getObject(ref other, pInfo, ref ComUtils.IID_IUNKNOWN, out pResult)).ErrorCode);

                DataControl control = new DataControl();
                IPMSDataControl data = (IPMSDataControl)NativeContainer.Holding(control);
                Assert.Equal(E_NOINTERFACE, Assert.ThrowsAny<COMException>(() => data.SetData(ref ComUtils.IPMSDataObjectGuid, pInfo, ref other, pInfo)).ErrorCode);
                // Reading the type directly throws NotPresentException, showing the refused
                // SetData stored nothing.
                Assert.Throws<NotPresentException>(() => control.GetData(new FieldServiceData("FieldServiceSession")));
            }
            finally
            {
                // The one data pointer is shared by every call above and released once here.
                ComUtils.Release(pInfo);
            }
        }
    }
}
