/*
 * Declares the interfaces for building and running queries over hierarchical data objects.
 * IPMSGetDataQueryExpressionFactory supplies an IPMSDataQueryExpressionFactory, which builds
 * expressions by combining per-tag comparisons with not, or and and. An IPMSDataQuery then holds
 * an object type, one expression and a collection of sort attributes made by
 * IPMSDataQueryItemsFactory. The query runs either at once through IPMSDataQueryEvaluate or in the
 * background through IPMSAsynchronousDataQueryEvaluate. Each object crosses as an IntPtr paired
 * with a riid naming its interface.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query
{
    [Guid("78c35222-4c80-4c85-b336-6852583fac31")]
    public interface IPMSDataQueryExpressionFactory
    {
        /// <summary>
        /// Every comparison pairs the attribute tag with a value or sub-expression pointer, each
        /// preceded by the riid that names its interface, and the last riid names the interface
        /// wanted for the result.
        /// </summary>
        void contains(int dataAttributeTag, ref Guid riid1, IntPtr pIDataQueryExpression1, ref Guid riid2, out IntPtr ppIDataQueryExpressionOut);
        void matches(int dataAttributeTag, string wildCardExpression, ref Guid riid, out IntPtr ppIDataQueryExpression);
        void greaterEqual(int dataAttributeTag, ref Guid riid1, IntPtr pIDataAttributeValue, ref Guid riid2, out IntPtr ppIDataQueryExpression);
        void lessEqual(int dataAttributeTag, ref Guid riid1, IntPtr pIDataAttributeValue, ref Guid riid2, out IntPtr ppIDataQueryExpression);
        void greater(int dataAttributeTag, ref Guid riid1, IntPtr pIDataAttributeValue, ref Guid riid2, out IntPtr ppIDataQueryExpression);
        void less(int dataAttributeTag, ref Guid riid1, IntPtr pIDataAttributeValue, ref Guid riid2, out IntPtr ppIDataQueryExpression);
        void equals(int dataAttributeTag, ref Guid riid1, IntPtr pIDataAttributeValue, ref Guid riid2, out IntPtr ppIDataQueryExpression);
        void exists(int dataAttributeTag, ref Guid riid, out IntPtr ppIDataQueryExpression);
        /// <summary>
        /// The combinators take existing expressions and return a new one, so larger expressions
        /// are built bottom-up; alwaysTrue needs no input at all.
        /// </summary>
        void not(ref Guid riid1, IntPtr pIDataQueryExpression, ref Guid riid2, out IntPtr ppIDataQueryExpression);
        void or(ref Guid riid1, IntPtr pIDataQueryExpression1, ref Guid riid2, IntPtr pIDataQueryExpression2, ref Guid riid3, out IntPtr ppIDataQueryExpression);
        void and(ref Guid riid1, IntPtr pIDataQueryExpression1, ref Guid riid2, IntPtr pIDataQueryExpression2, ref Guid riid3, out IntPtr ppIDataQueryExpression);
        void alwaysTrue(ref Guid riid, out IntPtr ppIDataQueryExpression);
    }

    /// <summary>
    /// It carries only its Guid and no members, so it can be named as a riid for expression
    /// pointers.
    /// </summary>
    [Guid("d69162b7-3590-4d1c-9748-526a82cd87cc")]
    public interface IPMSDataQueryExpression
    {
    }

    [Guid("0c08a3db-e311-4bb2-8b82-c03f8b119b47")]
    public interface IPMSDataQueryExpressionMatch
    {
        void matches(ref Guid riid, IntPtr pIHierarchicalDataObject, out int matches);
    }

    [Guid("4225258b-844d-46fb-bda7-c574088d9906")]
    public interface IPMSDataQuery
    {
        void setSortAttributes(ref Guid riid, IntPtr pIOrderedCollection);
        void getSortAttributes(ref Guid riid, out IntPtr ppIOrderedCollection);
        void setExpression(ref Guid riid, IntPtr pIDataQueryExpression);
        void getExpression(ref Guid riid, out IntPtr ppIDataQueryExpression);
        void setObjectType(string dataObjectType);
        void getObjectType(out string pDataObjectType);
    }

    [Guid("d713ab6c-59ef-4559-a6b0-d2431be2e17a")]
    public interface IPMSDataQueryItemsFactory
    {
        void createDataSortAttribute(ref Guid riid, out IntPtr ppIDataSortAttribute);
        void createDataQuery(ref Guid riid, out IntPtr ppIDataQuery);
    }

    [Guid("d8dabde7-7239-4380-8b32-07bd341870d6")]
    public interface IPMSDataSortAttribute
    {
        void setSortOrder(int sortOrder);
        void getSortOrder(out int sortOrder);
        void setTag(int dataAttributeTag);
        void getTag(out int pDataAttributeTag);
    }

    [Guid("a3b56962-1da2-4534-b503-9166cf36406a")]
    public interface IPMSGetDataQueryExpressionFactory
    {
        void getDataQueryExpressionFactory(ref Guid riid, out IntPtr ppIDataQueryExpressionFactory);
    }

    [Guid("4f45a5c4-d09c-4efc-b420-68370ebb8f9d")]
    public interface IPMSDataQueryEvaluate
    {
        void evaluate(ref Guid riid1, IntPtr pIDataQuery, ref Guid riid2, out IntPtr ppIOrderedCollection);
        /// <summary>
        /// The restricted variant passes an ordered collection with the query, so three riids
        /// describe the query, the input collection and the result.
        /// </summary>
        void evaluateRestrictedDomain(ref Guid riid1, IntPtr pIDataQuery, ref Guid riid2, IntPtr pIOrderedCollection, ref Guid riid3, out IntPtr ppIOrderedCollection);
    }

    [Guid("28ffe2ab-f48f-47bb-80fd-588003793cd5")]
    public interface IPMSAsynchronousDataQueryEvaluate
    {
        /// <summary>
        /// Collects the result of a query begun by startEvaluate or startEvaluateRestrictedDomain,
        /// given a timeout value, and reports completion through pCompleted; the start methods
        /// return nothing, so results arrive only through this call.
        /// </summary>
        void getTimedOutQueryResult(int timeout, ref Guid riid, out IntPtr ppIOrderedCollection, out int pCompleted);
        void stopEvaluate();
        void startEvaluate(ref Guid riid, IntPtr pIDataQuery);
        void startEvaluateRestrictedDomain(ref Guid riid1, IntPtr pIDataQuery, ref Guid riid2, IntPtr pIOrderedCollection);
    }
}
