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
            Row(typeof(Pub.DataAccess.Repository.IDataAccess), typeof(Ipms.DataAccess.Repository.IPMSDataAccess), typeof(DN.DataAccess.Repository.IDataAccessImpl), null),
            Row(typeof(Pub.DataAccess.Repository.IDataAnnotateConstruction), typeof(Ipms.DataAccess.Repository.IPMSDataAnnotateConstruction), typeof(DN.DataAccess.Repository.IDataAnnotateConstructionImpl), null),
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
