/*
 * Helpers that every COM wrapper snippet shares. The IID fields are read from the Guid attributes
 * of the COM interface types, and comInterfaces, every interface of this assembly under the Ipms
 * namespace, lets an object be tested for COM-ness and an IID be mapped back to its type. An
 * interface pointer here is a GCHandle value, not a native pointer: GetIUnknownForObject allocates
 * it, GetObjectForIUnknown reads its target and Release frees it, so each pointer handed out has
 * to be released once. returnPureAsRequestedCOMInterface combines these with the two wrapper
 * factories to pick what COM receives, while ParseException and ExceptionForHResult turn errors
 * into the public exception types.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Private.Base.Utilities.Logging;
using Zentevik.EvvaVex.Public.Exceptions;
using Ipms = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// What every snippet shares: COM interface pointers, the IIDs, HRESULTs and the public exceptions, entry/exit logging.
    /// An interface pointer is a GCHandle to the COM object, made by GetIUnknownForObject and freed by Release.
    /// </summary>
    public static class ComUtils
    {
        public const int S_OK = 0;
        /// <summary>
        /// The standard COM refusal HRESULT; unchecked because 0x80004002 is above int.MaxValue.
        /// </summary>
        internal const int E_NOINTERFACE = unchecked((int)0x80004002);

        /// <summary>
        /// The IID of IUnknown, for which returnPureAsRequestedCOMInterface accepts any COM object.
        /// </summary>
        public static Guid IID_IUNKNOWN = new Guid("00000000-0000-0000-C000-000000000046");

        // IIDs of the COM interfaces (fields, not readonly: the snippets pass them by ref)
        public static Guid IPMSHierarchicalDataObjectGuid = typeof(IPMSHierarchicalDataObject).GUID;
        // core
        public static Guid IPMSDataObjectGuid = typeof(IPMSDataObject).GUID;
        public static Guid IPMSPersistentDataObjectGuid = typeof(IPMSPersistentDataObject).GUID;
        public static Guid IPMSDataAttributeGuid = typeof(IPMSDataAttribute).GUID;
        public static Guid IPMSDataAttributeValueGuid = typeof(IPMSDataAttributeValue).GUID;
        public static Guid IPMSDataObjectFactoryGuid = typeof(IPMSDataObjectFactory).GUID;
        public static Guid IPMSDataRepositoryGuid = typeof(Ipms.DataAccess.Repository.IPMSDataRepository).GUID;
        public static Guid IPMSDataRepositoryConnectionGuid = typeof(Ipms.DataAccess.Repository.IPMSDataRepositoryConnection).GUID;
        public static Guid IPMSDataDictionaryGuid = typeof(Ipms.DataAccess.InformationModels.IPMSDataDictionary).GUID;
        public static Guid IPMSDataObjectTypeDefinitionGuid = typeof(Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition).GUID;
        public static Guid IPMSDataAttributeDefinitionGuid = typeof(Ipms.DataAccess.InformationModels.IPMSDataAttributeDefinition).GUID;
        // job
        public static Guid IPMSJobGuid = typeof(Ipms.Job.Queue.IPMSJob).GUID;
        public static Guid IPMSJobQueueGuid = typeof(Ipms.Job.Queue.IPMSJobQueue).GUID;
        public static Guid IPMSInteractiveGuid = typeof(Ipms.Job.IPMSInteractive).GUID;
        public static Guid IPMSJobNotifyGuid = typeof(Ipms.Job.Queue.IPMSJobNotify).GUID;
        public static Guid IPMSJobQueueNotifyGuid = typeof(Ipms.Job.Queue.IPMSJobQueueNotify).GUID;
        public static Guid IPMSJobQueueEligibleJobNotifyGuid = typeof(Ipms.Job.Queue.IPMSJobQueueEligibleJobNotify).GUID;
        public static Guid IPMSJobSchedulerNotifyGuid = typeof(Ipms.Job.Scheduler.IPMSJobSchedulerNotify).GUID;
        public static Guid IPMSServiceStatusNotifyGuid = typeof(Ipms.Job.Service.IPMSServiceStatusNotify).GUID;
        // fsf
        public static Guid IPMSFSPControllerNotifyGuid = typeof(Ipms.FSF.IPMSFSPControllerNotify).GUID;
        public static Guid IPMSConfigureFunctionNotifyGuid = typeof(Ipms.Services.FSF.Controller.IPMSConfigureFunctionNotify).GUID;
        public static Guid IPMSParameterFunctionNotifyGuid = typeof(Ipms.FSF.IPMSParameterFunctionNotify).GUID;
        public static Guid IPMSSurveyExNotifyGuid = typeof(Ipms.FSF.IPMSSurveyExNotify).GUID;
        public static Guid IPMSOrderedCollectionGuid = typeof(Ipms.Utilities.IPMSOrderedCollection).GUID;
        // streams
        public static Guid IPMSSequentialStreamGuid = typeof(Ipms.Utilities.IPMSSequentialStream).GUID;
        public static Guid IPMSEnumeratorGuid = typeof(Ipms.Utilities.IPMSEnumerator).GUID;
        // misc
        public static Guid IPMSDataObjectReadAccessGuid = typeof(IPMSDataObjectReadAccess).GUID;

        // query
        public static Guid IPMSDataQueryExpressionFactoryGuid = typeof(Ipms.DataAccess.Query.IPMSDataQueryExpressionFactory).GUID;
        public static Guid IPMSDataQueryExpressionGuid = typeof(Ipms.DataAccess.Query.IPMSDataQueryExpression).GUID;
        public static Guid IPMSDataQueryGuid = typeof(Ipms.DataAccess.Query.IPMSDataQuery).GUID;
        public static Guid IPMSDataSortAttributeGuid = typeof(Ipms.DataAccess.Query.IPMSDataSortAttribute).GUID;
        // components
        public static Guid IPMSComponentControlNotifyGuid = typeof(IPMSComponentControlNotify).GUID;
        public static Guid IPMSComponentControlNotifyExGuid = typeof(IPMSComponentControlNotifyEx).GUID;
        public static Guid IPMSTaskControlNotifyGuid = typeof(IPMSTaskControlNotify).GUID;

        // performer
        public static Guid IPMSPerformerGuid = typeof(Ipms.Job.Performer.IPMSPerformer).GUID;
        public static Guid IPMSPerformerNotifyGuid = typeof(Ipms.Job.Performer.IPMSPerformerNotify).GUID;
        public static Guid IPMSPerformerProgressNotifyGuid = typeof(Ipms.Job.Performer.IPMSPerformerProgressNotify).GUID;
        public static Guid IPMSUserProgressNotifyGuid = typeof(Ipms.Job.IPMSUserProgressNotify).GUID;

        // bulk
        public static Guid IPMSBulkDataGuid = typeof(Ipms.DataAccess.Bulk.IPMSBulkData).GUID;
        public static Guid IPMSBulkDataClusterGuid = typeof(Ipms.DataAccess.Bulk.IPMSBulkDataCluster).GUID;

        // attributes
        public static Guid IPMSDataObjectNotifyGuid = typeof(IPMSDataObjectNotify).GUID;
        public static Guid IPMSDataAttributeNotifyGuid = typeof(IPMSDataAttributeNotify).GUID;
        public static Guid IPMSDataAttributeTransientNotifyGuid = typeof(IPMSDataAttributeTransientNotify).GUID;
        public static Guid IPMSNestedDataObjectNotifyGuid = typeof(IPMSNestedDataObjectNotify).GUID;
        public static Guid IPMSNestedDataObjectTransientNotifyGuid = typeof(IPMSNestedDataObjectTransientNotify).GUID;
        public static Guid IPMSDataChildrenNotifyGuid = typeof(Ipms.DataAccess.Repository.IPMSDataChildrenNotify).GUID;
        // repository
        public static Guid IPMSDataRepositoryNotifyGuid = typeof(Ipms.DataAccess.Repository.IPMSDataRepositoryNotify).GUID;
        public static Guid IPMSDataRepositoryObjectTypeNotifyGuid = typeof(Ipms.DataAccess.Repository.IPMSDataRepositoryObjectTypeNotify).GUID;
        public static Guid IPMSDataSourceGuid = typeof(Ipms.DataAccess.Repository.IPMSDataSource).GUID;
        public static Guid IPMSDataSourceConnectionGuid = typeof(Ipms.DataAccess.Repository.IPMSDataSourceConnection).GUID;
        public static Guid IPMSDataSinkGuid = typeof(Ipms.DataAccess.Repository.IPMSDataSink).GUID;
        public static Guid IPMSDataSinkConnectionGuid = typeof(Ipms.DataAccess.Repository.IPMSDataSinkConnection).GUID;

        private const string ComNamespace = "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms";
        private const string LogSetting = "COM2DOTNET_ENTRYEXITLOG";

        /// <summary>
        /// Built once at type initialization; StartsWith also takes in sub-namespaces such as
        /// Ipms.DataAccess.Repository.
        /// </summary>
        private static readonly Type[] comInterfaces = typeof(ComUtils).Assembly.GetTypes()
            .Where(t => t.IsInterface && t.Namespace != null && t.Namespace.StartsWith(ComNamespace)).ToArray();

        #region interface pointers

        public static IntPtr GetIUnknownForObject(object o)
        {
            // A normal GCHandle keeps the object from being collected until Release frees it; the
            // IntPtr is the handle, not the object's address.
            return GCHandle.ToIntPtr(GCHandle.Alloc(o));
        }

        internal static object GetObjectForIUnknown(IntPtr p)
        {
            // p has to come from GetIUnknownForObject and not yet be released; nothing here checks
            // it.
            return GCHandle.FromIntPtr(p).Target;
        }

        public static void Release(IntPtr p)
        {
            // IntPtr.Zero is skipped, so slots that were never filled can be passed in.
            if (p != IntPtr.Zero)
                GCHandle.FromIntPtr(p).Free();
        }

        public static void ReleaseArray(IntPtr[] pointers)
        {
            if (pointers == null)
                return;
            for (int i = 0; i < pointers.Length; i++)
                Release(pointers[i]);
            // Zeroing after freeing means a second ReleaseArray on the same array skips every slot
            // instead of freeing a handle again.
            ZeroIntPtrArray(pointers);
        }

        public static void ZeroIntPtrArray(IntPtr[] pointers)
        {
            if (pointers != null)
                for (int i = 0; i < pointers.Length; i++)
                    pointers[i] = IntPtr.Zero;
        }

        /// <summary>True for an object that carries a COM interface: a native object or a CCW.</summary>
        internal static bool IsComObject(object o)
        {
            // A linear test against every collected interface; true as soon as one matches.
            return comInterfaces.Any(t => t.IsInstanceOfType(o));
        }

        internal static Type InterfaceForIid(Guid iid)
        {
            // Null when no collected interface has that GUID; if two shared one, the first found
            // would win.
            return comInterfaces.FirstOrDefault(t => t.GUID == iid);
        }

        /// <summary>
        /// Hands a .NET object to COM as the interface riid: the COM object of a .NET aggregate, the object itself
        /// where it already is a COM object, else its CCW; refused with E_NOINTERFACE where that object lacks riid.
        /// </summary>
        public static void returnPureAsRequestedCOMInterface(object pureObject, Guid riid, ref IntPtr p)
        {
            // Cleared first, so a null object or a refusal below leaves the caller no stale
            // pointer.
            p = IntPtr.Zero;
            if (pureObject == null)
                return;
            Type requested = InterfaceForIid(riid);
            // The COM object behind a .NET aggregate comes first, whatever riid asks for.
            object comObject = PureDotnetWrapperFactory.ComObjectOf(pureObject);
            if (comObject == null)
            {
                // For IUnknown any COM interface is enough. For another IID the object must
                // implement that very interface to be passed as it is; otherwise it is wrapped in
                // its CCW. For example, take a .NET object with only public interfaces and the IID
                // of IPMSDataObject: requested is IPMSDataObject and the object is not one, so its
                // CCW is used, and the CCW must then pass the test below.
                bool isComAlready = riid == IID_IUNKNOWN ? IsComObject(pureObject) : requested != null && requested.IsInstanceOfType(pureObject);
                comObject = isComAlready ? pureObject : ComWrapperFactory.GetWrapperForObject(pureObject);
            }
            // An IID that no collected interface carries is refused even for a COM object;
            // IUnknown is never refused here.
            if (riid != IID_IUNKNOWN && (requested == null || !requested.IsInstanceOfType(comObject)))
                throw new COMException("No such interface supported: " + riid.ToString("B"), E_NOINTERFACE);
            // The caller owns the new handle and must pass it to Release.
            p = GetIUnknownForObject(comObject);
        }

        public static void ReturnPureAsRequestedCOMInterfaces(IList pureObjects, Guid riid, IntPtr[] pointers)
        {
            // pointers must be at least as long as pureObjects; if one element is refused, the
            // slots before it already hold handles.
            for (int i = 0; pureObjects != null && i < pureObjects.Count; i++)
                returnPureAsRequestedCOMInterface(pureObjects[i], riid, ref pointers[i]);
        }

        #endregion

        #region HRESULTs and exceptions

        public static void CheckGUIDAndThrowException(Guid given, Guid expected)
        {
            // An exact GUID comparison; any other IID is refused with E_NOINTERFACE.
            if (given != expected)
                throw new COMException("No such interface supported: " + given.ToString("B"), E_NOINTERFACE);
        }

        /// <summary>A public exception is kept; another COMException becomes the public exception of its HRESULT; anything else a FailException.</summary>
        public static Exception ParseException(Exception e)
        {
            // The order matters: MipException types pass unchanged, a COMException is mapped by
            // its HRESULT, and anything else is wrapped in a FailException that keeps its message.
            if (e is MipException)
                return e;
            COMException comException = e as COMException;
            if (comException != null)
                return ExceptionForHResult(comException.ErrorCode, comException.Message);
            return new FailException(e.Message, e);
        }

        private static Exception ExceptionForHResult(int hr, string message)
        {
            // A defined ResultCodes value is mapped by its enum name to the type of the same name
            // in MipException's namespace and assembly, built with the message and a null second
            // argument. For example, hr equal to ResultCodes.NotPresentException looks up the type
            // NotPresentException there.
            Type exceptionType = Enum.IsDefined(typeof(ResultCodes), hr)
                ? typeof(MipException).Assembly.GetType(typeof(MipException).Namespace + "." + ((ResultCodes)hr).ToString())
                : null;
            // An undefined code, or a name with no matching type, gives a FailException that keeps
            // hr.
            if (exceptionType == null)
                return new FailException(message, hr);
            return (Exception)Activator.CreateInstance(exceptionType, message, null);
        }

        public static void ScreenHresultAndThrowException(int hr)
        {
            // Only negative HRESULTs, those with the failure bit set, throw; S_OK and other
            // success codes pass, and the exception carries no message.
            if (hr < 0)
                throw ExceptionForHResult(hr, null);
        }

        public static void ThrowNotPresentCOMException()
        {
            // Thrown as a COMException with that code, which ParseException later maps through
            // ExceptionForHResult.
            throw new COMException("Not present", (int)ResultCodes.NotPresentException);
        }

        #endregion

        #region entry/exit logging

        /// <summary>True when the setting COM2DOTNET_ENTRYEXITLOG lists the interface (comma separated) or is *.</summary>
        public static bool EntryExitLogging(string interfaceName)
        {
            // Read on every call, so a change to the setting takes effect without a restart.
            string setting = Environment.GetEnvironmentVariable(LogSetting);
            if (string.IsNullOrEmpty(setting))
                return false;
            // Names are trimmed and compared exactly, case included: with "IPMSDataObject,
            // IPMSJob" both IPMSDataObject and IPMSJob are logged, but ipmsjob is not.
            return setting.Split(',').Select(s => s.Trim()).Any(s => s == "*" || s == interfaceName);
        }

        public static void LogEntry(string assemblyName, string typeName, string methodName)
        {
            Log.LogInfo(LogEvent.Com, "Entry " + methodName + " (" + typeName + ", " + assemblyName + ")", null);
        }

        public static void LogExit(string assemblyName, string typeName, string methodName, Exception exception)
        {
            // The exception, when given, goes into the log entry with the exit line.
            Log.LogInfo(LogEvent.Com, "Exit " + methodName + " (" + typeName + ", " + assemblyName + ")", exception);
        }

        #endregion
    }
}
