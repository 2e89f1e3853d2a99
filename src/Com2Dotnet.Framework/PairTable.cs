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
