/*
 * Declares the .NET contracts of four field service functions: a procedure controller, a configure
 * function, a parameter function and a survey, each with its own events interface that reports
 * status changes. Most methods of the controller, configure and survey contracts take a uint
 * procedure or parameter set ID, the type that GetProcedureID and GetParameterSetID return and
 * that the Release methods take back. Data goes in and out as IDataObject values, in some calls
 * picked by a type string. Each status event passes a status string and a finished flag, except
 * the parameter function's, which passes a PSI name instead of a status.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Services.FSF.Controller
{
    public enum FSAUserType
    {
    }

    public enum FSACancelType
    {
    }

    public enum FSAStopCriterionCode
    {
    }

    public delegate void FSPControllerEventHandler(uint procedureID, string status, bool finished);

    public delegate void ConfigureFunctionEventHandler(uint setID, string status, bool finished);

    public delegate void ParameterFunctionEventHandler(string psiName, bool finished);

    public delegate void SurveyEventHandler(uint setID, string status, bool finished);

    public interface IFSPController
    {
        void Init();
        uint GetProcedureID(string FieldServiceComponentName, string procedureName);
        bool ReleaseProcedureID(uint procedureID);
        uint GetVersion();
        bool Apply(uint procedureID, string dataObjectType);
        bool Select(uint procedureID);
        bool Deselect(uint procedureID);
        bool Start(uint procedureID);
        bool Stop(uint procedureID);
        IDataObject Validate(uint procedureID, string dataObjectType);
        bool Undo(uint procedureID, string dataObjectType);
        bool SelectPart(uint procedureID, string partName);
        /// <summary>
        /// Unlike the other Cancel methods here, which take an int user type, this one takes the
        /// FSAUserType and FSACancelType enums and no procedure ID.
        /// </summary>
        bool Cancel(FSAUserType typeOfUser, FSACancelType typeOfCancel);
        bool Continue();
        IDataObject GetResult(uint procedureID);
        bool SetMultipleTestParameters(FSAStopCriterionCode pStopCriterion, uint pLoopCount, int pAllFullAuto);
        string GetNextProcedureName();
        IDataObject GetData(uint ulProcID, string doType);
        void SetData(uint ulProcID, string doType, IDataObject ppIDataObject);
        void CleanUp();
    }

    public interface IFSPControllerEvents
    {
        event FSPControllerEventHandler FSPStatusChangedEvent;
    }

    public interface IConfigureFunction
    {
        void Init();
        uint GetParameterSetID(string PSIName, string componentName, string setName);
        bool ReleaseParameterSetID(uint setID);
        IDataObject SelectFilter(uint setID, string filterType);
        bool ApplyFilter(uint setID, IDataObject filterData);
        bool ClearFilter(uint setID);
        bool Apply(uint setID);
        IDataObject Validate(uint setID);
        bool Undo(uint setID);
        bool Accept(uint setID);
        bool AcceptToService(uint setID);
        bool Cancel(int lTypeOfUser);
        bool Continue();
        IDataObject GetData(uint setID);
        void SetData(uint setID, IDataObject DOTobeSet);
    }

    public interface IConfigureFunctionEvents
    {
        event ConfigureFunctionEventHandler ConfigureFunctionStatusChangedEvent;
    }

    /// <summary>
    /// None of its methods take a uint ID: GetData picks data by a type string alone, and
    /// SetSessionContext takes a session ID string.
    /// </summary>
    public interface IParameterFunction
    {
        void Init();
        bool Activate();
        bool AcceptSettings();
        bool RejectSettings();
        bool RemovePreLoadedSettings();
        bool Cancel(int lTypeOfUser);
        bool Continue();
        IDataObject GetData(string doType);
        void SetSessionContext(string sessionId);
    }

    public interface IParameterFunctionEvents
    {
        event ParameterFunctionEventHandler ParameterFunctionStatusChangedEvent;
    }

    /// <summary>
    /// Offers the ID and filter methods of IConfigureFunction, plus Cancel, Continue and GetData,
    /// but none of its Apply, Validate, Undo, Accept, AcceptToService or SetData calls.
    /// </summary>
    public interface ISurveyEx
    {
        void Init();
        uint GetParameterSetID(string PSIName, string componentName, string setName);
        bool ReleaseParameterSetID(uint setID);
        IDataObject SelectFilter(uint setID, string filterType);
        bool ApplyFilter(uint setID, IDataObject filterData);
        bool ClearFilter(uint setID);
        bool Cancel(int lTypeOfUser);
        bool Continue();
        IDataObject GetData(uint setID);
    }

    public interface ISurveyExEvents
    {
        event SurveyEventHandler SurveyStatusChangedEvent;
    }
}
