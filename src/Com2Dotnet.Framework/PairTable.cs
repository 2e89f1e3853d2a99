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
            Row(typeof(Priv.DataAccess.Repository.IDICOMROIDToFileName), typeof(Ipms.Utilities.IPMSDICOMROIDToFileName), typeof(DN.DataAccess.Repository.IDICOMROIDToFileNameImpl), typeof(CW.Utilities.IPMSDICOMROIDToFileNameImpl)),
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
            Row(typeof(Pub.Viewing.IPDC.IInitialize), typeof(Ipms.Viewing.IPDC.IPMSInitialize), null, typeof(CW.Viewing.IPDC.IPMSInitializeImpl)),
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
