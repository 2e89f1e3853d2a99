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
        internal readonly Type PublicInterface, ComInterface, DotNetWrapper, ComWrapper;
        internal readonly bool IsEvents;

        internal Pair(Type publicInterface, Type comInterface, Type dotNetWrapper, Type comWrapper, bool isEvents)
        {
            PublicInterface = publicInterface;
            ComInterface = comInterface;
            DotNetWrapper = dotNetWrapper;
            ComWrapper = comWrapper;
            IsEvents = isEvents;
        }
    }

    /// <summary>The pair table: a row per bridged pair, read by both wrapper factories.</summary>
    internal static class PairTable
    {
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
            Row(typeof(Priv.DataAccess.Repository.IDICOMROIDToFileName), typeof(Ipms.Utilities.IPMSDICOMROIDToFileName), typeof(DN.DataAccess.Repository.IDICOMROIDToFileNameImpl), null),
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
            Row(typeof(Pub.Viewing.IPDC.IInitialize), typeof(Ipms.Viewing.IPDC.IPMSInitialize), typeof(DN.Viewing.IPDC.IInitializeImpl), null),
            Row(typeof(Pub.Applications.WorkflowManager.IPatientSessionManager), typeof(Ipms.Applications.WorkflowManager.IPMSSessionManager), typeof(DN.Applications.WorkflowManager.IPatientSessionManagerImpl), typeof(CW.Applications.WorkflowManager.IPMSSessionManagerImpl)),
        };

        private static Pair Row(Type publicInterface, Type comInterface, Type dotNetWrapper, Type comWrapper)
        {
            return new Pair(publicInterface, comInterface, dotNetWrapper, comWrapper, false);
        }

        private static Pair Events(Type eventsInterface, Type sinkInterface, Type dotNetWrapper, Type notifyWrapper)
        {
            return new Pair(eventsInterface, sinkInterface, dotNetWrapper, notifyWrapper, true);
        }
    }
}
