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
