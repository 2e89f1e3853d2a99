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
