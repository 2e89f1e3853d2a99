/*
 * Declares one static table that links each bridged .NET interface to its COM interface and to the
 * two snippet types, DotNetWrapper and ComWrapper, that cross the boundary for it. Each row is an
 * immutable Pair built by Row for ordinary interfaces or by Events for notification interfaces,
 * and the two helpers differ only in the IsEvents flag they set. The table is built once, when
 * PairTable is first used; no code here searches it or changes it. Every shown row has both
 * interface columns set and at least one of the two snippet columns.
 */
using System;
using Ipms = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Pub = Zentevik.EvvaVex.Public.Interfaces;
using Priv = Zentevik.EvvaVex.Private.Interfaces;
using DN = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper;
using CW = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// A bridged pair: public interface, COM interface, DotNetWrapper snippet, ComWrapper snippet (either may be null).
    /// An events row: public events interface, sink interface, DotNetWrapper events snippet, ComWrapper notify snippet.
    /// </summary>
    internal sealed class Pair
    {
        /// <summary>
        /// All four fields are readonly and set only in the constructor, so a Pair cannot change
        /// once the table holds it.
        /// </summary>
        internal readonly Type PublicInterface, ComInterface, DotNetWrapper, ComWrapper;
        /// <summary>
        /// IsEvents follows the helper that built the row, not the type names: the
        /// IDataRepositoryObjectTypeEvents and IDataRepositoryObjectTypeNotify rows are made by Row
        /// and so count as ordinary rows.
        /// </summary>
        internal readonly bool IsEvents;

        /// <summary>
        /// Stores the five values exactly as given and checks none of them, so a null or mismatched
        /// type is kept unchanged.
        /// </summary>
        internal Pair(Type publicInterface, Type comInterface, Type dotNetWrapper, Type comWrapper, bool isEvents)
        {
            // PublicInterface repeats across rows: IComponentConfig appears twice, for
            // IPMSComponentConfig and IPMSComponentConfigEx, IComponentControlEvents twice, for
            // IPMSComponentControlNotify and IPMSComponentControlNotifyEx, and
            // IActiveDataObjectEvents four times, for the attribute, transient attribute, nested
            // and transient nested notify interfaces. A lookup by this column alone can therefore
            // find more than one row.
            PublicInterface = publicInterface;
            // ComInterface repeats too: IPMSSequentialStream backs IByteInputStream,
            // IByteOutputStream and System.IO.Stream, and IPMSParameterFunctionNotify backs both
            // IParameterFunctionEvents and IParameterFunctionProxyEvents, so a lookup by COM
            // interface can also match several rows.
            ComInterface = comInterface;
            // Null in rows whose .NET side has no DotNetWrapper snippet, such as the
            // IParameterFunctionProxy, IDataControl, IDICOMConverter, System.IO.Stream and
            // IDataSelection rows; the same snippet type can serve several rows, such as
            // IActiveDataObjectEventsImpl, which serves four.
            DotNetWrapper = dotNetWrapper;
            // Null in rows whose COM side has no ComWrapper snippet, such as the FSP controller,
            // configure function, parameter function and survey rows and their events rows; no
            // shown row has this column and DotNetWrapper both null.
            ComWrapper = comWrapper;
            // True only for rows made by Events, where the columns hold the events interface, the
            // sink interface and the events and notify snippets instead of an ordinary pair.
            IsEvents = isEvents;
        }
    }

    /// <summary>The pair table: a row per bridged pair, read by both wrapper factories.</summary>
    internal static class PairTable
    {
        /// <summary>
        /// Filled once by the static initializer in the order written; the section comments between
        /// rows only label groups. Since both interface columns repeat, row order is what tells
        /// same-key rows apart for a reader that stops at its first match, so moving a row can
        /// change the result of such a lookup. Framework types, System.IO.Stream,
        /// System.Collections.IList and System.Collections.IEnumerator, stand on the public side of
        /// some rows next to the product's own interfaces.
        /// </summary>
        internal static readonly Pair[] Rows =
        {
            // lookups
            Row(typeof(Pub.DataAccess.Repository.IGetVolumeLabel), typeof(Ipms.DataAccess.Repository.IPMSGetVolumeLabel), typeof(DN.DataAccess.Repository.IGetVolumeLabelImpl), typeof(CW.DataAccess.Repository.IPMSGetVolumeLabelImpl)),
            Row(typeof(Pub.DataAccess.Repository.IVerifyUsability), typeof(Ipms.DataAccess.Repository.IPMSVerifyUsability), typeof(DN.DataAccess.Repository.IVerifyUsabilityImpl), typeof(CW.DataAccess.Repository.IPMSVerifyUsabilityImpl)),
            Row(typeof(Pub.DataAccess.Repository.IManageCache), typeof(Ipms.DataAccess.Repository.IPMSManageCache), typeof(DN.DataAccess.Repository.IManageCacheImpl), typeof(CW.DataAccess.Repository.IPMSManageCacheImpl)),
            Row(typeof(Pub.DataAccess.Repository.ISaveCache), typeof(Ipms.DataAccess.Repository.IPMSSaveCache), typeof(DN.DataAccess.Repository.ISaveCacheImpl), typeof(CW.DataAccess.Repository.IPMSSaveCacheImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataTransactionUIDToROID), typeof(Ipms.DataAccess.Repository.IPMSDataTransactionUIDToROID), typeof(DN.DataAccess.Repository.IDataTransactionUIDToROIDImpl), typeof(CW.DataAccess.Repository.IPMSDataTransactionUIDToROIDImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataDICOMUIDToROID), typeof(Ipms.DataAccess.Repository.IPMSDataDICOMUIDToROID), typeof(DN.DataAccess.Repository.IDataDICOMUIDToROIDImpl), typeof(CW.DataAccess.Repository.IPMSDataDICOMUIDToROIDImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataVersionReadLock), typeof(Ipms.DataAccess.Repository.IPMSDataVersionReadLock), typeof(DN.DataAccess.Repository.IDataVersionReadLockImpl), typeof(CW.DataAccess.Repository.IPMSDataVersionReadLockImpl)),
            Row(typeof(Priv.DataAccess.Repository.IDICOMROIDToFileName), typeof(Ipms.Utilities.IPMSDICOMROIDToFileName), typeof(DN.DataAccess.Repository.IDICOMROIDToFileNameImpl), typeof(CW.Utilities.IPMSDICOMROIDToFileNameImpl)),
            // job
            Row(typeof(Pub.Job.Queue.IJob), typeof(Ipms.Job.Queue.IPMSJob), typeof(DN.Job.Queue.IJobImpl), typeof(CW.Job.Queue.IPMSJobImpl)),
            Row(typeof(Pub.Job.Queue.IJobUpdate), typeof(Ipms.Job.Queue.IPMSJobUpdate), typeof(DN.Job.Queue.IJobUpdateImpl), typeof(CW.Job.Queue.IPMSJobUpdateImpl)),
            Row(typeof(Pub.Job.Queue.IInteractiveJobUpdate), typeof(Ipms.Job.Queue.IPMSInteractiveJobUpdate), typeof(DN.Job.Queue.IInteractiveJobUpdateImpl), typeof(CW.Job.Queue.IPMSInteractiveJobUpdateImpl)),
            Row(typeof(Pub.Job.IInteractive), typeof(Ipms.Job.IPMSInteractive), typeof(DN.Job.IInteractiveImpl), typeof(CW.Job.IPMSInteractiveImpl)),
            Row(typeof(Pub.Job.ICancel), typeof(Ipms.Job.IPMSCancel), typeof(DN.Job.ICancelImpl), typeof(CW.Job.IPMSCancelImpl)),
            Row(typeof(Pub.Job.Queue.IJobQueue), typeof(Ipms.Job.Queue.IPMSJobQueue), typeof(DN.Job.Queue.IJobQueueImpl), typeof(CW.Job.Queue.IPMSJobQueueImpl)),
            Row(typeof(Pub.Job.Queue.IJobQueueSchedule), typeof(Ipms.Job.Queue.IPMSJobQueueSchedule), typeof(DN.Job.Queue.IJobQueueScheduleImpl), typeof(CW.Job.Queue.IPMSJobQueueScheduleImpl)),
            Row(typeof(Pub.Job.Queue.IJobQueueAutoDisable), typeof(Ipms.Job.Queue.IPMSJobQueueAutoDisable), typeof(DN.Job.Queue.IJobQueueAutoDisableImpl), typeof(CW.Job.Queue.IPMSJobQueueAutoDisableImpl)),
            Row(typeof(Pub.Job.Scheduler.IJobScheduler), typeof(Ipms.Job.Scheduler.IPMSJobScheduler), typeof(DN.Job.Scheduler.IJobSchedulerImpl), typeof(CW.Job.Scheduler.IPMSJobSchedulerImpl)),
            Row(typeof(Pub.Job.Service.IServiceStatus), typeof(Ipms.Job.Service.IPMSServiceStatus), typeof(DN.Job.Service.IServiceStatusImpl), typeof(CW.Job.Service.IPMSServiceStatusImpl)),
            Row(typeof(Pub.Job.Service.IServiceStatusUpdate), typeof(Ipms.Job.Service.IPMSServiceStatusUpdate), typeof(DN.Job.Service.IServiceStatusUpdateImpl), typeof(CW.Job.Service.IPMSServiceStatusUpdateImpl)),
            Events(typeof(Pub.Job.Queue.IJobEvents), typeof(Ipms.Job.Queue.IPMSJobNotify), typeof(DN.Job.Queue.IJobEventsImpl), typeof(CW.Job.Queue.IPMSJobNotifyImpl)),
            Events(typeof(Pub.Job.Queue.IJobQueueEvents), typeof(Ipms.Job.Queue.IPMSJobQueueNotify), typeof(DN.Job.Queue.IJobQueueEventsImpl), typeof(CW.Job.Queue.IPMSJobQueueNotifyImpl)),
            Events(typeof(Pub.Job.Queue.IJobQueueEligibleJobEvents), typeof(Ipms.Job.Queue.IPMSJobQueueEligibleJobNotify), typeof(DN.Job.Queue.IJobQueueEligibleJobEventsImpl), typeof(CW.Job.Queue.IPMSJobQueueEligibleJobNotifyImpl)),
            Events(typeof(Pub.Job.Scheduler.IJobSchedulerEvents), typeof(Ipms.Job.Scheduler.IPMSJobSchedulerNotify), typeof(DN.Job.Scheduler.IJobSchedulerEventsImpl), typeof(CW.Job.Scheduler.IPMSJobSchedulerNotifyImpl)),
            Events(typeof(Pub.Job.Service.IServiceStatusEvents), typeof(Ipms.Job.Service.IPMSServiceStatusNotify), typeof(DN.Job.Service.IServiceStatusEventsImpl), typeof(CW.Job.Service.IPMSServiceStatusNotifyImpl)),
            // fsf
            Row(typeof(Pub.Services.FSF.Controller.IFSPController), typeof(Ipms.FSF.IPMSFSPController), typeof(DN.Services.FSF.Controller.IFSPControllerImpl), null),
            Row(typeof(Pub.Services.FSF.Controller.IConfigureFunction), typeof(Ipms.FSF.IPMSConfigureFunction), typeof(DN.Services.FSF.Controller.IConfigureFunctionImpl), null),
            Row(typeof(Pub.Services.FSF.Controller.IParameterFunction), typeof(Ipms.FSF.IPMSParameterFunction), typeof(DN.Services.FSF.Controller.IParameterFunctionImpl), null),
            Row(typeof(Pub.Services.FSF.Controller.ISurveyEx), typeof(Ipms.FSF.IPMSSurveyEx), typeof(DN.Services.FSF.Controller.ISurveyExImpl), null),
            Row(typeof(Priv.Services.FSF.IParameterFunctionProxy), typeof(Ipms.Services.FSF.IPMSParameterFunctionProxy), null, typeof(CW.Services.FSF.IPMSParameterFunctionProxyImpl)),
            Row(typeof(Priv.Services.FSF.IFSSystemStateMachine), typeof(Ipms.Services.FSF.IPMSFSSystemStateMachine), null, typeof(CW.Services.FSF.IPMSFSSystemStateMachineImpl)),
            Row(typeof(Pub.Services.ObjectBroker.IObjectBroker), typeof(Ipms.Services.ObjectBroker.IPMSObjectBroker), typeof(DN.Services.ObjectBroker.IObjectBrokerImpl), typeof(CW.Services.ObjectBroker.IPMSObjectBroker)),
            Row(typeof(Pub.Services.IDataControl), typeof(Ipms.Services.IPMSDataControl), null, typeof(CW.Services.IPMSDataControlImpl)),
            Events(typeof(Pub.Services.FSF.Controller.IFSPControllerEvents), typeof(Ipms.FSF.IPMSFSPControllerNotify), typeof(DN.Services.FSF.Controller.IFSPControllerEventsImpl), null),
            Events(typeof(Pub.Services.FSF.Controller.IConfigureFunctionEvents), typeof(Ipms.Services.FSF.Controller.IPMSConfigureFunctionNotify), typeof(DN.Services.FSF.Controller.IConfigureFunctionEventsImpl), null),
            Events(typeof(Pub.Services.FSF.Controller.IParameterFunctionEvents), typeof(Ipms.FSF.IPMSParameterFunctionNotify), typeof(DN.Services.FSF.Controller.IParameterFunctionEventsImpl), null),
            Events(typeof(Priv.Services.FSF.IParameterFunctionProxyEvents), typeof(Ipms.FSF.IPMSParameterFunctionNotify), null, typeof(CW.Services.FSF.IPMSParameterFunctionProxyNotifyImpl)),
            Events(typeof(Pub.Services.FSF.Controller.ISurveyExEvents), typeof(Ipms.FSF.IPMSSurveyExNotify), typeof(DN.Services.FSF.Controller.ISurveyExEventsImpl), null),
            Events(typeof(Pub.Services.FSF.SessionManagement.IFieldServiceStateChangedEvent), typeof(Ipms.Services.FSF.IPMSFieldServiceStateChangedNotify), null, typeof(CW.Services.FSF.IPMSFieldServiceStateChangedNotifyImpl)),
            // query
            Row(typeof(Pub.DataAccess.Query.IDataQueryExpressionFactory), typeof(Ipms.DataAccess.Query.IPMSDataQueryExpressionFactory), typeof(DN.DataAccess.Query.IDataQueryExpressionFactoryImpl), typeof(CW.DataAccess.Query.IPMSDataQueryExpressionFactoryImpl)),
            Row(typeof(Pub.DataAccess.Query.IDataQueryExpression), typeof(Ipms.DataAccess.Query.IPMSDataQueryExpression), typeof(DN.DataAccess.Query.IDataQueryExpressionImpl), typeof(CW.DataAccess.Query.IPMSDataQueryExpressionImpl)),
            Row(typeof(Pub.DataAccess.Query.IDataQueryExpressionMatch), typeof(Ipms.DataAccess.Query.IPMSDataQueryExpressionMatch), typeof(DN.DataAccess.Query.IDataQueryExpressionMatchImpl), typeof(CW.DataAccess.Query.IPMSDataQueryExpressionMatchImpl)),
            Row(typeof(Pub.DataAccess.Query.IDataQuery), typeof(Ipms.DataAccess.Query.IPMSDataQuery), typeof(DN.DataAccess.Query.IDataQueryImpl), typeof(CW.DataAccess.Query.IPMSDataQueryImpl)),
            Row(typeof(Pub.DataAccess.Query.IDataQueryItemsFactory), typeof(Ipms.DataAccess.Query.IPMSDataQueryItemsFactory), typeof(DN.DataAccess.Query.IDataQueryItemsFactoryImpl), typeof(CW.DataAccess.Query.IPMSDataQueryItemsFactoryImpl)),
            Row(typeof(Pub.DataAccess.Query.IDataSortAttribute), typeof(Ipms.DataAccess.Query.IPMSDataSortAttribute), typeof(DN.DataAccess.Query.IDataSortAttributeImpl), typeof(CW.DataAccess.Query.IPMSDataSortAttributeImpl)),
            Row(typeof(Pub.DataAccess.Query.IGetDataQueryExpressionFactory), typeof(Ipms.DataAccess.Query.IPMSGetDataQueryExpressionFactory), typeof(DN.DataAccess.Query.IGetDataQueryExpressionFactoryImpl), typeof(CW.DataAccess.Query.IPMSGetDataQueryExpressionFactoryImpl)),
            Row(typeof(Pub.DataAccess.Query.IDataQueryEvaluate), typeof(Ipms.DataAccess.Query.IPMSDataQueryEvaluate), typeof(DN.DataAccess.Query.IDataQueryEvaluateImpl), typeof(CW.DataAccess.Query.IPMSDataQueryEvaluateImpl)),
            Row(typeof(Pub.DataAccess.Query.IAsynchronousDataQueryEvaluate), typeof(Ipms.DataAccess.Query.IPMSAsynchronousDataQueryEvaluate), typeof(DN.DataAccess.Query.IAsynchronousDataQueryEvaluateImpl), typeof(CW.DataAccess.Query.IPMSAsynchronousDataQueryEvaluateImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataAccess), typeof(Ipms.DataAccess.Repository.IPMSDataAccess), typeof(DN.DataAccess.Repository.IDataAccessImpl), typeof(CW.DataAccess.Repository.IPMSDataAccessImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataAnnotateConstruction), typeof(Ipms.DataAccess.Repository.IPMSDataAnnotateConstruction), typeof(DN.DataAccess.Repository.IDataAnnotateConstructionImpl), typeof(CW.DataAccess.Repository.IPMSDataAnnotateConstructionImpl)),
            // misc
            Row(typeof(Pub.Log.ILogging), typeof(Ipms.log.IPMSLogging), typeof(DN.Log.ILoggingImpl), typeof(CW.log.IPMSLoggingImpl)),
            Row(typeof(Pub.Miscellaneous.IAuditTrail), typeof(Ipms.Audit.IPMSAuditTrail), typeof(DN.Miscellaneous.IAuditTrailImpl), typeof(CW.Audit.IPMSAuditTrailImpl)),
            Row(typeof(Pub.Miscellaneous.IConversion), typeof(Ipms.Convert.IPMSDataObjectConversion), typeof(DN.Miscellaneous.IConversionImpl), typeof(CW.Convert.IPMSDataObjectConversionImpl)),
            Row(typeof(Priv.Dicom.IDICOMConverter), typeof(Ipms.Convert.IPMSDICOMConverter), null, typeof(CW.Convert.IPMSDICOMConverterImpl)),
            Row(typeof(Priv.Dicom.IPIIMToDICOMTransform), typeof(Ipms.Convert.IPMSPIIMToDICOMTransform), null, typeof(CW.Convert.IPMSPIIMToDICOMTransformImpl)),
            Row(typeof(Pub.Miscellaneous.IProcessSFImage), typeof(Ipms.Process.IPMSProcessSFImage), typeof(DN.Miscellaneous.IProcessSFImageImpl), typeof(CW.Process.IPMSProcessSFImageImpl)),
            Row(typeof(Pub.Miscellaneous.IProcessMFImage), typeof(Ipms.Process.IPMSProcessMFImage), typeof(DN.Miscellaneous.IProcessMFImageImpl), typeof(CW.Process.IPMSProcessMFImageImpl)),
            Row(typeof(Pub.Miscellaneous.IPrintPreviewProcessor), typeof(Ipms.Process.IPMSPrintPreviewProcessor), typeof(DN.Miscellaneous.IPrintPreviewProcessorImpl), typeof(CW.Process.IPMSPrintPreviewProcessorImpl)),
            Row(typeof(Pub.Miscellaneous.IContextData), typeof(Ipms.Utilities.IPMSContextData), typeof(DN.Miscellaneous.IContextDataImpl), typeof(CW.Utilities.IPMSContextDataImpl)),
            Row(typeof(Priv.Utilities.IFactory), typeof(Ipms.Utilities.IPMSComponentFactory), null, typeof(CW.Utilities.IPMSComponentFactoryImpl)),
            Row(typeof(Pub.Viewing.IPDC.IInitialize), typeof(Ipms.Viewing.IPDC.IPMSInitialize), typeof(DN.Viewing.IPDC.IInitializeImpl), typeof(CW.Viewing.IPDC.IPMSInitializeImpl)),
            Row(typeof(Pub.Applications.WorkflowManager.IPatientSessionManager), typeof(Ipms.Applications.WorkflowManager.IPMSSessionManager), typeof(DN.Applications.WorkflowManager.IPatientSessionManagerImpl), typeof(CW.Applications.WorkflowManager.IPMSSessionManagerImpl)),
            // bulk
            Row(typeof(Pub.DataAccess.Bulk.IBulkData), typeof(Ipms.DataAccess.Bulk.IPMSBulkData), typeof(DN.DataAccess.Bulk.IBulkDataImpl), typeof(CW.DataAccess.Bulk.IPMSBulkDataImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IBulkDataAccess), typeof(Ipms.DataAccess.Bulk.IPMSBulkDataAccess), typeof(DN.DataAccess.Bulk.IBulkDataAccessImpl), typeof(CW.DataAccess.Bulk.IPMSBulkDataAccessImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IBulkDataStreamAccess), typeof(Ipms.DataAccess.Bulk.IPMSBulkDataStreamAccess), typeof(DN.DataAccess.Bulk.IBulkDataStreamAccessImpl), typeof(CW.DataAccess.Bulk.IPMSBulkDataStreamAccessImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IBulkDataRandomAccess), typeof(Ipms.DataAccess.Bulk.IPMSBulkDataRandomAccess), typeof(DN.DataAccess.Bulk.IBulkDataRandomAccessImpl), typeof(CW.DataAccess.Bulk.IPMSBulkDataRandomAccessImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IBulkDataStreamPut), typeof(Ipms.DataAccess.Bulk.IPMSBulkDataStreamPut), typeof(DN.DataAccess.Bulk.IBulkDataStreamPutImpl), typeof(CW.DataAccess.Bulk.IPMSBulkDataStreamPutImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IBulkDataIdent), typeof(Ipms.DataAccess.Bulk.IPMSBulkDataIdent), typeof(DN.DataAccess.Bulk.IBulkDataIdentImpl), typeof(CW.DataAccess.Bulk.IPMSBulkDataIdentImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IBulkDataFormatNegotiate), typeof(Ipms.DataAccess.Bulk.IPMSBulkDataFormatNegotiate), typeof(DN.DataAccess.Bulk.IBulkDataFormatNegotiateImpl), typeof(CW.DataAccess.Bulk.IPMSBulkDataFormatNegotiateImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IBulkDataCluster), typeof(Ipms.DataAccess.Bulk.IPMSBulkDataCluster), typeof(DN.DataAccess.Bulk.IBulkDataClusterImpl), typeof(CW.DataAccess.Bulk.IPMSBulkDataClusterImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IBulkClusterFactory), typeof(Ipms.DataAccess.Bulk.IPMSBulkClusterFactory), typeof(DN.DataAccess.Bulk.IBulkClusterFactoryImpl), typeof(CW.DataAccess.Bulk.IPMSBulkClusterFactoryImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IContextualBulkClusterFactory), typeof(Ipms.DataAccess.Bulk.IPMSContextualBulkClusterFactory), typeof(DN.DataAccess.Bulk.IContextualBulkClusterFactoryImpl), typeof(CW.DataAccess.Bulk.IPMSContextualBulkClusterFactoryImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IBulkDataSystemSharedAccessUnsafe), typeof(Ipms.DataAccess.Bulk.IPMSBulkDataSharedAccess), null, typeof(CW.DataAccess.Bulk.IPMSBulkDataSharedAccessImpl)),
            Row(typeof(Pub.DataAccess.Bulk.IBulkDataSystemSharedPutUnsafe), typeof(Ipms.DataAccess.Bulk.IPMSBulkDataSharedPut), null, typeof(CW.DataAccess.Bulk.IPMSBulkDataSharedPutImpl)),
            // start
            Row(typeof(Pub.DataAccess.DataObject.IDataObjectFactory), typeof(Ipms.DataAccess.DataObject.IPMSDataObjectFactory), typeof(DN.DataAccess.DataObject.IDataObjectFactoryImpl), typeof(CW.DataAccess.DataObject.IPMSDataObjectFactoryImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataAttributeFactory), typeof(Ipms.DataAccess.DataObject.IPMSDataAttributeFactory), typeof(DN.DataAccess.DataObject.IDataAttributeFactoryImpl), typeof(CW.DataAccess.DataObject.IPMSDataAttributeFactoryImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataAttributeValueFactory), typeof(Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory), typeof(DN.DataAccess.DataObject.IDataAttributeValueFactoryImpl), typeof(CW.DataAccess.DataObject.IPMSDataAttributeValueFactoryImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataRepository), typeof(Ipms.DataAccess.Repository.IPMSDataRepository), typeof(DN.DataAccess.Repository.IDataRepositoryImpl), typeof(CW.DataAccess.Repository.IPMSDataRepositoryImpl)),
            Row(typeof(Pub.DataAccess.InformationModels.IGetDataDictionary), typeof(Ipms.DataAccess.InformationModels.IPMSGetDataDictionary), typeof(DN.DataAccess.InformationModels.IGetDataDictionaryImpl), typeof(CW.DataAccess.InformationModels.IPMSGetDataDictionaryImpl)),
            // core pairs the start returns (snippets of the areas dataobject, attributes, values, repository, infomodels)
            Row(typeof(Pub.DataAccess.DataObject.IDataObject), typeof(Ipms.DataAccess.DataObject.IPMSDataObject), typeof(DN.DataAccess.DataObject.IDataObjectImpl), typeof(CW.DataAccess.DataObject.IPMSDataObjectImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataAttribute), typeof(Ipms.DataAccess.DataObject.IPMSDataAttribute), typeof(DN.DataAccess.DataObject.IDataAttributeImpl), typeof(CW.DataAccess.DataObject.IPMSDataAttributeImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataAttributeValue), typeof(Ipms.DataAccess.DataObject.IPMSDataAttributeValue), typeof(DN.DataAccess.DataObject.IDataAttributeValueImpl), typeof(CW.DataAccess.DataObject.IPMSDataAttributeValueImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataRepositoryConnection), typeof(Ipms.DataAccess.Repository.IPMSDataRepositoryConnection), typeof(DN.DataAccess.Repository.IDataRepositoryConnectionImpl), typeof(CW.DataAccess.Repository.IPMSDataRepositoryConnectionImpl)),
            Row(typeof(Pub.DataAccess.InformationModels.IDataDictionary), typeof(Ipms.DataAccess.InformationModels.IPMSDataDictionary), typeof(DN.DataAccess.InformationModels.IDataDictionaryImpl), typeof(CW.DataAccess.InformationModels.IPMSDataDictionaryImpl)),
            // dataobject
            Row(typeof(Pub.DataAccess.DataObject.IDataObjectReadAccess), typeof(Ipms.DataAccess.DataObject.IPMSDataObjectReadAccess), typeof(DN.DataAccess.DataObject.IDataObjectReadAccessImpl), typeof(CW.DataAccess.DataObject.IPMSDataObjectReadAccessImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataObjectWriteAccess), typeof(Ipms.DataAccess.DataObject.IPMSDataObjectWriteAccess), typeof(DN.DataAccess.DataObject.IDataObjectWriteAccessImpl), typeof(CW.DataAccess.DataObject.IPMSDataObjectWriteAccessImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataObjectModify), typeof(Ipms.DataAccess.DataObject.IPMSDataObjectModify), typeof(DN.DataAccess.DataObject.IDataObjectModifyImpl), typeof(CW.DataAccess.DataObject.IPMSDataObjectModifyImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataObjectAttributeModify), typeof(Ipms.DataAccess.DataObject.IPMSDataObjectAttributeModify), typeof(DN.DataAccess.DataObject.IDataObjectAttributeModifyImpl), typeof(CW.DataAccess.DataObject.IPMSDataObjectAttributeModifyImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataObjectDictionaryAccess), typeof(Ipms.DataAccess.DataObject.IPMSDataObjectDictionaryAccess), typeof(DN.DataAccess.DataObject.IDataObjectDictionaryAccessImpl), typeof(CW.DataAccess.DataObject.IPMSDataObjectDictionaryAccessImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataObjectFactoryCtl), typeof(Ipms.DataAccess.DataObject.IPMSDataObjectFactoryCtl), typeof(DN.DataAccess.DataObject.IDataObjectFactoryCtlImpl), typeof(CW.DataAccess.DataObject.IPMSDataObjectFactoryCtlImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IHierarchicalDataObject), typeof(Ipms.DataAccess.DataObject.IPMSHierarchicalDataObject), typeof(DN.DataAccess.DataObject.IHierarchicalDataObjectImpl), typeof(CW.DataAccess.DataObject.IPMSHierarchicalDataObjectImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IPersistentDataObject), typeof(Ipms.DataAccess.DataObject.IPMSPersistentDataObject), typeof(DN.DataAccess.DataObject.IPersistentDataObjectImpl), typeof(CW.DataAccess.DataObject.IPMSPersistentDataObjectImpl)),
            Row(typeof(Pub.DataAccess.DataObject.ITransientState), typeof(Ipms.DataAccess.DataObject.IPMSTransientState), typeof(DN.DataAccess.DataObject.ITransientStateImpl), typeof(CW.DataAccess.DataObject.IPMSTransientStateImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataObjectArray), typeof(Ipms.DataAccess.DataObject.IPMSDataObjectArray), typeof(DN.DataAccess.DataObject.IDataObjectArrayImpl), typeof(CW.DataAccess.DataObject.IPMSDataObjectArrayImpl)),
            // infomodels
            Row(typeof(Pub.DataAccess.InformationModels.IDataDictionaryFactory), typeof(Ipms.DataAccess.InformationModels.IPMSDataDictionaryFactory), typeof(DN.DataAccess.InformationModels.IDataDictionaryFactoryImpl), typeof(CW.DataAccess.InformationModels.IPMSDataDictionaryFactoryImpl)),
            Row(typeof(Pub.DataAccess.InformationModels.IDataObjectTypeDefinition), typeof(Ipms.DataAccess.InformationModels.IPMSDataObjectTypeDefinition), typeof(DN.DataAccess.InformationModels.IDataObjectTypeDefinitionImpl), typeof(CW.DataAccess.InformationModels.IPMSDataObjectTypeDefinitionImpl)),
            Row(typeof(Pub.DataAccess.InformationModels.IDataAttributeDefinition), typeof(Ipms.DataAccess.InformationModels.IPMSDataAttributeDefinition), typeof(DN.DataAccess.InformationModels.IDataAttributeDefinitionImpl), typeof(CW.DataAccess.InformationModels.IPMSDataAttributeDefinitionImpl)),
            Row(typeof(Priv.DataAccess.InformationModels.IGetNestedObjectTypeDefinition), typeof(Ipms.DataAccess.InformationModels.IPMSGetNestedObjectTypeDefinition), typeof(DN.DataAccess.InformationModels.IGetNestedObjectTypeDefinitionImpl), typeof(CW.DataAccess.InformationModels.IPMSGetNestedObjectTypeDefinitionImpl)),
            // streams
            Row(typeof(Pub.DataAccess.Streamer.IDataObjectOutputStream), typeof(Ipms.DataAccess.Streamer.IPMSDataObjectOutputStream), typeof(DN.DataAccess.Streamer.IDataObjectOutputStreamImpl), typeof(CW.DataAccess.Streamer.IPMSDataObjectOutputStreamImpl)),
            Row(typeof(Pub.DataAccess.Streamer.IDataObjectOutputStreamSettings), typeof(Ipms.DataAccess.Streamer.IPMSDataObjectOutputStreamSettings), typeof(DN.DataAccess.Streamer.IDataObjectOutputStreamSettingsImpl), typeof(CW.DataAccess.Streamer.IPMSDataObjectOutputStreamSettingsImpl)),
            Row(typeof(Pub.DataAccess.Streamer.IDataObjectOutputStreamCtl), typeof(Ipms.DataAccess.Streamer.IPMSDataObjectOutputStreamCtl), typeof(DN.DataAccess.Streamer.IDataObjectOutputStreamCtlImpl), typeof(CW.DataAccess.Streamer.IPMSDataObjectOutputStreamCtlImpl)),
            Row(typeof(Pub.DataAccess.Streamer.IDataObjectInputStream), typeof(Ipms.DataAccess.Streamer.IPMSDataObjectInputStream), typeof(DN.DataAccess.Streamer.IDataObjectInputStreamImpl), typeof(CW.DataAccess.Streamer.IPMSDataObjectInputStreamImpl)),
            Row(typeof(Pub.DataAccess.Streamer.IDataObjectInputStreamCtl), typeof(Ipms.DataAccess.Streamer.IPMSDataObjectInputStreamCtl), typeof(DN.DataAccess.Streamer.IDataObjectInputStreamCtlImpl), typeof(CW.DataAccess.Streamer.IPMSDataObjectInputStreamCtlImpl)),
            Row(typeof(Pub.DataAccess.Streamer.IStreamSettings), typeof(Ipms.DataAccess.Streamer.IPMSStreamSettings), typeof(DN.DataAccess.Streamer.IStreamSettingsImpl), typeof(CW.DataAccess.Streamer.IPMSStreamSettingsImpl)),
            Row(typeof(Pub.DataAccess.Streamer.IXmlStreamable), typeof(Ipms.DataAccess.Streamer.IPMSXmlStreamable), typeof(DN.DataAccess.Streamer.IXmlStreamableImpl), typeof(CW.DataAccess.Streamer.IPMSXmlStreamableImpl)),
            Row(typeof(Pub.DataAccess.Streamer.IBinaryStreamable), typeof(Ipms.DataAccess.Streamer.IPMSBinaryStreamable), typeof(DN.DataAccess.Streamer.IBinaryStreamableImpl), typeof(CW.DataAccess.Streamer.IPMSBinaryStreamableImpl)),
            Row(typeof(Priv.Utilities.IO.IByteInputStream), typeof(Ipms.Utilities.IPMSSequentialStream), typeof(DN.Utilities.IO.IByteInputStreamImpl), typeof(CW.Utilities.IPMSSequentialStreamImpl)),
            Row(typeof(Priv.Utilities.IO.IByteOutputStream), typeof(Ipms.Utilities.IPMSSequentialStream), typeof(DN.Utilities.IO.IByteOutputStreamImpl), typeof(CW.Utilities.IPMSSequentialStreamImpl)),
            Row(typeof(System.IO.Stream), typeof(Ipms.Utilities.IPMSSequentialStream), null, typeof(CW.Utilities.IPMSSequentialStreamImpl)),
            Row(typeof(System.Collections.IList), typeof(Ipms.Utilities.IPMSOrderedCollection), typeof(DN.Utilities.IListImpl), typeof(CW.Utilities.IPMSOrderedCollectionImpl)),
            Row(typeof(System.Collections.IEnumerator), typeof(Ipms.Utilities.IPMSEnumerator), typeof(DN.Utilities.IEnumeratorImpl), typeof(CW.Utilities.IPMSEnumeratorImpl)),
            Row(typeof(Priv.Dicom.IDICOMTagExtractor), typeof(Ipms.Utilities.IPMSDICOMTagExtractor), null, typeof(CW.Utilities.IPMSDICOMTagExtractorImpl)),
            // components
            Row(typeof(Pub.Services.ComponentControl.IComponentControl), typeof(Ipms.Services.ComponentControl.IPMSComponentControl), typeof(DN.Services.ComponentControl.IComponentControlImpl), typeof(CW.Services.ComponentControl.IPMSComponentControlImpl)),
            Row(typeof(Pub.Services.ComponentControl.IComponentConfig), typeof(Ipms.Services.ComponentControl.IPMSComponentConfig), typeof(DN.Services.ComponentControl.IComponentConfigImpl), typeof(CW.Services.ComponentControl.IPMSComponentConfigImpl)),
            Row(typeof(Pub.Services.ComponentControl.IComponentConfig), typeof(Ipms.Services.ComponentControl.IPMSComponentConfigEx), typeof(DN.Services.ComponentControl.IComponentConfigImpl), typeof(CW.Services.ComponentControl.IPMSComponentConfigExImpl)),
            Row(typeof(Pub.Services.ComponentControl.IComponentControlAsync), typeof(Ipms.Services.ComponentControl.IPMSComponentControlAsync), typeof(DN.Services.ComponentControl.IComponentControlAsyncImpl), typeof(CW.Services.ComponentControl.IPMSComponentControlAsyncImpl)),
            Row(typeof(Pub.Services.ComponentControl.ITaskControl), typeof(Ipms.Services.ComponentControl.IPMSTaskControl), typeof(DN.Services.ComponentControl.ITaskControlImpl), typeof(CW.Services.ComponentControl.IPMSTaskControlImpl)),
            Row(typeof(Pub.Services.ComponentControl.ITaskConfig), typeof(Ipms.Services.ComponentControl.IPMSTaskConfig), typeof(DN.Services.ComponentControl.ITaskConfigImpl), typeof(CW.Services.ComponentControl.IPMSTaskConfigImpl)),
            Row(typeof(Pub.Services.ComponentControl.ITaskControlAsync), typeof(Ipms.Services.ComponentControl.IPMSTaskControlAsync), typeof(DN.Services.ComponentControl.ITaskControlAsyncImpl), typeof(CW.Services.ComponentControl.IPMSTaskControlAsyncImpl)),
            Events(typeof(Pub.Services.ComponentControl.IComponentControlEvents), typeof(Ipms.Services.ComponentControl.IPMSComponentControlNotify), typeof(DN.Services.ComponentControl.IComponentControlEventsImpl), typeof(CW.Services.ComponentControl.IPMSComponentControlNotifyImpl)),
            Events(typeof(Pub.Services.ComponentControl.IComponentControlEvents), typeof(Ipms.Services.ComponentControl.IPMSComponentControlNotifyEx), typeof(DN.Services.ComponentControl.IComponentControlEventsImpl), typeof(CW.Services.ComponentControl.IPMSComponentControlNotifyExImpl)),
            Events(typeof(Pub.Services.ComponentControl.ITaskControlEvents), typeof(Ipms.Services.ComponentControl.IPMSTaskControlNotify), typeof(DN.Services.ComponentControl.ITaskControlEventsImpl), typeof(CW.Services.ComponentControl.IPMSTaskControlNotifyImpl)),
            // performer
            Row(typeof(Pub.Job.Performer.IPerformer), typeof(Ipms.Job.Performer.IPMSPerformer), typeof(DN.Job.Performer.IPerformerImpl), typeof(CW.Job.Performer.IPMSPerformerImpl)),
            Row(typeof(Pub.Job.Performer.IPerformerFactory), typeof(Ipms.Job.Performer.IPMSPerformerFactory), typeof(DN.Job.Performer.IPerformerFactoryImpl), typeof(CW.Job.Performer.IPMSPerformerFactoryImpl)),
            Events(typeof(Pub.Job.Performer.IPerformerEvents), typeof(Ipms.Job.Performer.IPMSPerformerNotify), typeof(DN.Job.Performer.IPerformerEventsImpl), typeof(CW.Job.Performer.IPMSPerformerNotifyImpl)),
            Events(typeof(Pub.Job.Performer.IPerformerProgressEvents), typeof(Ipms.Job.Performer.IPMSPerformerProgressNotify), typeof(DN.Job.Performer.IPerformerProgressEventsImpl), typeof(CW.Job.Performer.IPMSPerformerProgressNotifyImpl)),
            Events(typeof(Pub.Job.IUserProgressEvents), typeof(Ipms.Job.IPMSUserProgressNotify), typeof(DN.Job.IUserProgressEventsImpl), typeof(CW.Job.IPMSUserProgressNotifyImpl)),
            // persistence
            Row(typeof(Pub.DataAccess.Repository.IDataCreate), typeof(Ipms.DataAccess.Repository.IPMSDataCreate), typeof(DN.DataAccess.Repository.IDataCreateImpl), typeof(CW.DataAccess.Repository.IPMSDataCreateImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataDelete), typeof(Ipms.DataAccess.Repository.IPMSDataDelete), typeof(DN.DataAccess.Repository.IDataDeleteImpl), typeof(CW.DataAccess.Repository.IPMSDataDeleteImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataDeleteProtect), typeof(Ipms.DataAccess.Repository.IPMSDataDeleteProtect), typeof(DN.DataAccess.Repository.IDataDeleteProtectImpl), typeof(CW.DataAccess.Repository.IPMSDataDeleteProtectImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataStore), typeof(Ipms.DataAccess.Repository.IPMSDataStore), typeof(DN.DataAccess.Repository.IDataStoreImpl), typeof(CW.DataAccess.Repository.IPMSDataStoreImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataLoadSave), typeof(Ipms.DataAccess.Repository.IPMSDataLoadSave), typeof(DN.DataAccess.Repository.IDataLoadSaveImpl), typeof(CW.DataAccess.Repository.IPMSDataLoadSaveImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataHierarchyMove), typeof(Ipms.DataAccess.Repository.IPMSDataHierarchyMove), typeof(DN.DataAccess.Repository.IDataHierarchyMoveImpl), typeof(CW.DataAccess.Repository.IPMSDataHierarchyMoveImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataCreateAnnotateConstruction), typeof(Ipms.DataAccess.Repository.IPMSDataCreateAnnotateConstruction), typeof(DN.DataAccess.Repository.IDataCreateAnnotateConstructionImpl), typeof(CW.DataAccess.Repository.IPMSDataCreateAnnotateConstructionImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataStoreAnnotateConstruction), typeof(Ipms.DataAccess.Repository.IPMSDataStoreAnnotateConstruction), typeof(DN.DataAccess.Repository.IDataStoreAnnotateConstructionImpl), typeof(CW.DataAccess.Repository.IPMSDataStoreAnnotateConstructionImpl)),
            // attributes (IDataAttribute/IPMSDataAttribute: in the core pairs above)
            Row(typeof(Pub.DataAccess.DataObject.IDataAttributeReadAccess), typeof(Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess), typeof(DN.DataAccess.DataObject.IDataAttributeReadAccessImpl), typeof(CW.DataAccess.DataObject.IPMSDataAttributeReadAccessImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataAttributeWriteAccess), typeof(Ipms.DataAccess.DataObject.IPMSDataAttributeWriteAccess), typeof(DN.DataAccess.DataObject.IDataAttributeWriteAccessImpl), typeof(CW.DataAccess.DataObject.IPMSDataAttributeWriteAccessImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataAttributeModifyValue), typeof(Ipms.DataAccess.DataObject.IPMSDataAttributeModifyValue), typeof(DN.DataAccess.DataObject.IDataAttributeModifyValueImpl), typeof(CW.DataAccess.DataObject.IPMSDataAttributeModifyValueImpl)),
            Events(typeof(Pub.DataAccess.DataObject.IDataObjectEvents), typeof(Ipms.DataAccess.DataObject.IPMSDataObjectNotify), typeof(DN.DataAccess.DataObject.IDataObjectEventsImpl), typeof(CW.DataAccess.DataObject.IPMSDataObjectNotifyImpl)),
            Events(typeof(Pub.DataAccess.DataObject.IActiveDataObjectEvents), typeof(Ipms.DataAccess.DataObject.IPMSDataAttributeNotify), typeof(DN.DataAccess.DataObject.IActiveDataObjectEventsImpl), typeof(CW.DataAccess.DataObject.IPMSDataAttributeNotifyImpl)),
            Events(typeof(Pub.DataAccess.DataObject.IActiveDataObjectEvents), typeof(Ipms.DataAccess.DataObject.IPMSDataAttributeTransientNotify), typeof(DN.DataAccess.DataObject.IActiveDataObjectEventsImpl), typeof(CW.DataAccess.DataObject.IPMSDataAttributeTransientNotifyImpl)),
            Events(typeof(Pub.DataAccess.DataObject.IActiveDataObjectEvents), typeof(Ipms.DataAccess.DataObject.IPMSNestedDataObjectNotify), typeof(DN.DataAccess.DataObject.IActiveDataObjectEventsImpl), typeof(CW.DataAccess.DataObject.IPMSNestedDataObjectNotifyImpl)),
            Events(typeof(Pub.DataAccess.DataObject.IActiveDataObjectEvents), typeof(Ipms.DataAccess.DataObject.IPMSNestedDataObjectTransientNotify), typeof(DN.DataAccess.DataObject.IActiveDataObjectEventsImpl), typeof(CW.DataAccess.DataObject.IPMSNestedDataObjectTransientNotifyImpl)),
            Events(typeof(Pub.DataAccess.Repository.IDataChildrenEvents), typeof(Ipms.DataAccess.Repository.IPMSDataChildrenNotify), typeof(DN.DataAccess.Repository.IDataChildrenEventsImpl), typeof(CW.DataAccess.Repository.IPMSDataChildrenNotifyImpl)),
            // repository
            Row(typeof(Pub.DataAccess.Repository.IDataRepositoryFactory), typeof(Ipms.DataAccess.Repository.IPMSDataRepositoryFactory), typeof(DN.DataAccess.Repository.IDataRepositoryFactoryImpl), typeof(CW.DataAccess.Repository.IPMSDataRepositoryFactoryImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataRepositoryAdmin), typeof(Ipms.DataAccess.Repository.IPMSDataRepositoryAdmin), typeof(DN.DataAccess.Repository.IDataRepositoryAdminImpl), typeof(CW.DataAccess.Repository.IPMSDataRepositoryAdminImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataRepositoryObjectTypeEvents), typeof(Ipms.DataAccess.Repository.IPMSDataRepositoryObjectTypeEvents), typeof(DN.DataAccess.Repository.IDataRepositoryObjectTypeEventsImpl), typeof(CW.DataAccess.Repository.IPMSDataRepositoryObjectTypeEventsImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataRepositoryObjectTypeNotify), typeof(Ipms.DataAccess.Repository.IPMSDataRepositoryObjectTypeNotify), typeof(DN.DataAccess.Repository.IDataRepositoryObjectTypeNotifyImpl), typeof(CW.DataAccess.Repository.IPMSDataRepositoryObjectTypeNotifyImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataSourceFactory), typeof(Ipms.DataAccess.Repository.IPMSDataSourceFactory), typeof(DN.DataAccess.Repository.IDataSourceFactoryImpl), typeof(CW.DataAccess.Repository.IPMSDataSourceFactoryImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataSource), typeof(Ipms.DataAccess.Repository.IPMSDataSource), typeof(DN.DataAccess.Repository.IDataSourceImpl), typeof(CW.DataAccess.Repository.IPMSDataSourceImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataSourceConnection), typeof(Ipms.DataAccess.Repository.IPMSDataSourceConnection), typeof(DN.DataAccess.Repository.IDataSourceConnectionImpl), typeof(CW.DataAccess.Repository.IPMSDataSourceConnectionImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataSinkFactory), typeof(Ipms.DataAccess.Repository.IPMSDataSinkFactory), typeof(DN.DataAccess.Repository.IDataSinkFactoryImpl), typeof(CW.DataAccess.Repository.IPMSDataSinkFactoryImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataSink), typeof(Ipms.DataAccess.Repository.IPMSDataSink), typeof(DN.DataAccess.Repository.IDataSinkImpl), typeof(CW.DataAccess.Repository.IPMSDataSinkImpl)),
            Row(typeof(Pub.DataAccess.Repository.IDataSinkConnection), typeof(Ipms.DataAccess.Repository.IPMSDataSinkConnection), typeof(DN.DataAccess.Repository.IDataSinkConnectionImpl), typeof(CW.DataAccess.Repository.IPMSDataSinkConnectionImpl)),
            Row(typeof(Pub.Viewing.DataSelection.IDataSelection), typeof(Ipms.DataAccess.Repository.IPMSDataSelection), null, typeof(CW.DataAccess.Repository.IPMSDataSelectionImpl)),
            Events(typeof(Pub.DataAccess.Repository.IDataRepositoryEvents), typeof(Ipms.DataAccess.Repository.IPMSDataRepositoryNotify), typeof(DN.DataAccess.Repository.IDataRepositoryEventsImpl), typeof(CW.DataAccess.Repository.IPMSDataRepositoryNotifyImpl)),
            // values (the pair IDataAttributeValue/IPMSDataAttributeValue is among the core pairs above)
            Row(typeof(Pub.DataAccess.DataObject.IInt16), typeof(Ipms.DataAccess.DataObject.IPMSShort), typeof(DN.DataAccess.DataObject.IInt16Impl), typeof(CW.DataAccess.DataObject.IPMSShortImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IInt16Array), typeof(Ipms.DataAccess.DataObject.IPMSShortArray), typeof(DN.DataAccess.DataObject.IInt16ArrayImpl), typeof(CW.DataAccess.DataObject.IPMSShortArrayImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IInt32), typeof(Ipms.DataAccess.DataObject.IPMSLong), typeof(DN.DataAccess.DataObject.IInt32Impl), typeof(CW.DataAccess.DataObject.IPMSLongImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IInt32Array), typeof(Ipms.DataAccess.DataObject.IPMSLongArray), typeof(DN.DataAccess.DataObject.IInt32ArrayImpl), typeof(CW.DataAccess.DataObject.IPMSLongArrayImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IInt64), typeof(Ipms.DataAccess.DataObject.IPMSHyper), typeof(DN.DataAccess.DataObject.IInt64Impl), typeof(CW.DataAccess.DataObject.IPMSHyperImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IInt64Array), typeof(Ipms.DataAccess.DataObject.IPMSHyperArray), typeof(DN.DataAccess.DataObject.IInt64ArrayImpl), typeof(CW.DataAccess.DataObject.IPMSHyperArrayImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IUInt16), typeof(Ipms.DataAccess.DataObject.IPMSUnsignedShort), typeof(DN.DataAccess.DataObject.IUInt16Impl), typeof(CW.DataAccess.DataObject.IPMSUnsignedShortImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IUInt16Array), typeof(Ipms.DataAccess.DataObject.IPMSUnsignedShortArray), typeof(DN.DataAccess.DataObject.IUInt16ArrayImpl), typeof(CW.DataAccess.DataObject.IPMSUnsignedShortArrayImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IUInt32), typeof(Ipms.DataAccess.DataObject.IPMSUnsignedLong), typeof(DN.DataAccess.DataObject.IUInt32Impl), typeof(CW.DataAccess.DataObject.IPMSUnsignedLongImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IUInt32Array), typeof(Ipms.DataAccess.DataObject.IPMSUnsignedLongArray), typeof(DN.DataAccess.DataObject.IUInt32ArrayImpl), typeof(CW.DataAccess.DataObject.IPMSUnsignedLongArrayImpl)),
            Row(typeof(Pub.DataAccess.DataObject.ISingle), typeof(Ipms.DataAccess.DataObject.IPMSFloat), typeof(DN.DataAccess.DataObject.ISingleImpl), typeof(CW.DataAccess.DataObject.IPMSFloatImpl)),
            Row(typeof(Pub.DataAccess.DataObject.ISingleArray), typeof(Ipms.DataAccess.DataObject.IPMSFloatArray), typeof(DN.DataAccess.DataObject.ISingleArrayImpl), typeof(CW.DataAccess.DataObject.IPMSFloatArrayImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDouble), typeof(Ipms.DataAccess.DataObject.IPMSDouble), typeof(DN.DataAccess.DataObject.IDoubleImpl), typeof(CW.DataAccess.DataObject.IPMSDoubleImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDoubleArray), typeof(Ipms.DataAccess.DataObject.IPMSDoubleArray), typeof(DN.DataAccess.DataObject.IDoubleArrayImpl), typeof(CW.DataAccess.DataObject.IPMSDoubleArrayImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IString), typeof(Ipms.DataAccess.DataObject.IPMSString), typeof(DN.DataAccess.DataObject.IStringImpl), typeof(CW.DataAccess.DataObject.IPMSStringImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IStringArray), typeof(Ipms.DataAccess.DataObject.IPMSStringArray), typeof(DN.DataAccess.DataObject.IStringArrayImpl), typeof(CW.DataAccess.DataObject.IPMSStringArrayImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IByteArray), typeof(Ipms.DataAccess.DataObject.IPMSByteArray), typeof(DN.DataAccess.DataObject.IByteArrayImpl), typeof(CW.DataAccess.DataObject.IPMSByteArrayImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataROID), typeof(Ipms.DataAccess.DataObject.IPMSDataROID), typeof(DN.DataAccess.DataObject.IDataROIDImpl), typeof(CW.DataAccess.DataObject.IPMSDataROIDImpl)),
            Row(typeof(Pub.DataAccess.DataObject.IDataROIDArray), typeof(Ipms.DataAccess.DataObject.IPMSDataROIDArray), typeof(DN.DataAccess.DataObject.IDataROIDArrayImpl), typeof(CW.DataAccess.DataObject.IPMSDataROIDArrayImpl)),
        };

        /// <summary>
        /// Makes an ordinary row: the four arguments go into the Pair fields in the same order,
        /// with IsEvents false.
        /// </summary>
        private static Pair Row(Type publicInterface, Type comInterface, Type dotNetWrapper, Type comWrapper)
        {
            // Row and Events read no static field, so they can run while the Rows initializer is
            // still building the array.
            return new Pair(publicInterface, comInterface, dotNetWrapper, comWrapper, false);
        }

        /// <summary>
        /// Makes an events row: eventsInterface goes to PublicInterface, sinkInterface to
        /// ComInterface, dotNetWrapper to DotNetWrapper and notifyWrapper to ComWrapper. Apart from
        /// IsEvents being true, the Pair is the same one Row would make from the same four types.
        /// </summary>
        private static Pair Events(Type eventsInterface, Type sinkInterface, Type dotNetWrapper, Type notifyWrapper)
        {
            return new Pair(eventsInterface, sinkInterface, dotNetWrapper, notifyWrapper, true);
        }
    }
}
