/*
 * Declares the interfaces for driving procedures and parameter sets and for receiving their
 * status. IPMSFSPController hands out a uint procedure ID from a component name and a procedure
 * name. Apply, Select, Start, Stop, Validate, Undo, GetData and SetData take that ID, and
 * ReleaseProcedureID takes it back. IPMSConfigureFunction and IPMSSurveyEx work the same way with
 * a set ID from GetParameterSetID. Outcomes come back as int values, data as IntPtr data objects,
 * and status changes through the matching notify interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.FSF
{
    [Guid("e8e6ba65-eb85-4649-a68c-31c21126d1ae")]
    public interface IPMSFSPController
    {
        void Init();
        /// <summary>
        /// Unlike the other interfaces in this file, this one returns its values through ref
        /// parameters, so callers must pass initialised variables in.
        /// </summary>
        void GetProcedureID(string fieldServiceComponentName, string procedureName, ref uint pProcedureID);
        void ReleaseProcedureID(uint procedureID, ref int pRetVal);
        void GetVersion(ref uint pVersion);
        void Apply(uint procedureID, string dataObjectType, ref int pRetVal);
        void Select(uint procedureID, ref int pRetVal);
        void Deselect(uint procedureID, ref int pRetVal);
        void Start(uint procedureID, ref int pRetVal);
        void Stop(uint procedureID, ref int pRetVal);
        void Validate(uint procedureID, string dataObjectType, ref IntPtr ppIDataObject);
        void Undo(uint procedureID, string dataObjectType, ref int pRetVal);
        void SelectPart(uint procedureID, string partName, ref int pRetVal);
        /// <summary>
        /// Cancel and Continue take no procedure ID, unlike the per-procedure calls.
        /// </summary>
        void Cancel(int typeOfUser, int typeOfCancel, ref int pRetVal);
        void Continue(ref int pRetVal);
        /// <summary>
        /// Sets a stop criterion, a uint loop count and an allFullAuto value in one call.
        /// </summary>
        void SetMultipleTestParameters(int stopCriterion, uint loopCount, int allFullAuto, ref int pRetVal);
        void GetNextProcedureName(ref string pName);
        void GetData(uint procedureID, string dataObjectType, ref IntPtr ppIDataObject);
        void SetData(uint procedureID, string dataObjectType, IntPtr pIDataObject);
        void CleanUp();
    }

    /// <summary>Sink of the FSP controller's status changes.</summary>
    [Guid("64f9041b-3c44-4ca4-86f6-a22ba4144b7a")]
    public interface IPMSFSPControllerNotify
    {
        void OnFSPStatusChanged(uint procedureID, string status, int finished);
    }

    [Guid("46273769-b0ec-4f65-b27c-994cc1890b9e")]
    public interface IPMSConfigureFunction
    {
        void Init();
        /// <summary>
        /// The set ID is found from three names: psiName, componentName and setName.
        /// </summary>
        void GetParameterSetID(string psiName, string componentName, string setName, out uint pSetID);
        void ReleaseParameterSetID(uint setID, out int pRetVal);
        /// <summary>
        /// SelectFilter returns a filter data object, ApplyFilter takes a filter pointer, and
        /// ClearFilter takes only the set ID.
        /// </summary>
        void SelectFilter(uint setID, string filterType, out IntPtr ppIDataObject);
        void ApplyFilter(uint setID, IntPtr pIFilterData, out int pRetVal);
        void ClearFilter(uint setID, out int pRetVal);
        void Apply(uint setID, out int pRetVal);
        void Validate(uint setID, out IntPtr ppIDataObject);
        void Undo(uint setID, out int pRetVal);
        void Accept(uint setID, out int pRetVal);
        /// <summary>
        /// Accept and AcceptToService share the same signature: both take the set ID and return an
        /// int.
        /// </summary>
        void AcceptToService(uint setID, out int pRetVal);
        void Cancel(int typeOfUser, out int pRetVal);
        void Continue(out int pRetVal);
        void GetData(uint setID, out IntPtr ppIDataObject);
        void SetData(uint setID, IntPtr pIDataObject);
    }

    [Guid("b4417b8b-0626-454a-9104-874c54afb692")]
    public interface IPMSParameterFunction
    {
        void Init();
        void Activate(out int pRetVal);
        void AcceptSettings(out int pRetVal);
        void RejectSettings(out int pRetVal);
        void RemovePreLoadedSettings(out int pRetVal);
        void Cancel(int typeOfUser, out int pRetVal);
        void Continue(out int pRetVal);
        void GetData(string dataObjectType, out IntPtr ppIDataObject);
        /// <summary>
        /// The parameter function takes no procedure or set ID; this session string is its only
        /// identifier.
        /// </summary>
        void SetSessionContext(string sessionId);
    }

    /// <summary>Sink of a parameter function's status changes, as its proxy raises them (IPMSParameterFunctionProxyNotifyImpl).</summary>
    [Guid("f1287869-8008-44c5-8eb0-02031e984e32")]
    public interface IPMSParameterFunctionNotify
    {
        void OnParameterFunctionProxyChanged(string psiName, int finished);
    }

    [Guid("3f0b579f-d4da-4bd0-92d7-ed8889b57227")]
    public interface IPMSSurveyEx
    {
        void Init();
        /// <summary>
        /// Repeats the set ID, filter, cancel and data members of IPMSConfigureFunction, but has no
        /// Apply, Validate, Undo, Accept, AcceptToService or SetData.
        /// </summary>
        void GetParameterSetID(string psiName, string componentName, string setName, out uint pSetID);
        void ReleaseParameterSetID(uint setID, out int pRetVal);
        void SelectFilter(uint setID, string filterType, out IntPtr ppIDataObject);
        void ApplyFilter(uint setID, IntPtr pIFilterData, out int pRetVal);
        void ClearFilter(uint setID, out int pRetVal);
        void Cancel(int typeOfUser, out int pRetVal);
        void Continue(out int pRetVal);
        void GetData(uint setID, out IntPtr ppIDataObject);
    }

    /// <summary>Sink of a survey's status changes.</summary>
    [Guid("8a09d626-baef-42ce-b9db-5e1f0cb59e5c")]
    public interface IPMSSurveyExNotify
    {
        void OnSurveyStatusChanged(uint setID, string status, int finished);
    }
}
