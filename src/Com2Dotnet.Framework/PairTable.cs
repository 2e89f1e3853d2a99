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
            // performer
            Row(typeof(Pub.Job.Performer.IPerformer), typeof(Ipms.Job.Performer.IPMSPerformer), typeof(DN.Job.Performer.IPerformerImpl), typeof(CW.Job.Performer.IPMSPerformerImpl)),
            Row(typeof(Pub.Job.Performer.IPerformerFactory), typeof(Ipms.Job.Performer.IPMSPerformerFactory), typeof(DN.Job.Performer.IPerformerFactoryImpl), typeof(CW.Job.Performer.IPMSPerformerFactoryImpl)),
            Events(typeof(Pub.Job.Performer.IPerformerEvents), typeof(Ipms.Job.Performer.IPMSPerformerNotify), typeof(DN.Job.Performer.IPerformerEventsImpl), typeof(CW.Job.Performer.IPMSPerformerNotifyImpl)),
            Events(typeof(Pub.Job.Performer.IPerformerProgressEvents), typeof(Ipms.Job.Performer.IPMSPerformerProgressNotify), typeof(DN.Job.Performer.IPerformerProgressEventsImpl), typeof(CW.Job.Performer.IPMSPerformerProgressNotifyImpl)),
            Events(typeof(Pub.Job.IUserProgressEvents), typeof(Ipms.Job.IPMSUserProgressNotify), typeof(DN.Job.IUserProgressEventsImpl), typeof(CW.Job.IPMSUserProgressNotifyImpl)),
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
