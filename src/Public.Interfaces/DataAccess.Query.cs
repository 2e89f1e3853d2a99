/*
 * Declares how queries are built and run. IDataQueryExpressionFactory, reached through
 * IGetDataQueryExpressionFactory, gives tests on a uint tag, and And, Or and Not combine them. An
 * expression goes into an IDataQuery from IDataQueryItemsFactory, along with an object type name
 * and sort attributes. IDataQueryEvaluate runs a query in one call, while
 * IAsynchronousDataQueryEvaluate starts a query, hands results back in polls bounded by a
 * millisecond timeout, and can be stopped.
 */
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query
{
    public interface IDataQueryExpressionFactory
    {
        IDataQueryExpression Contains(uint tag, IDataQueryExpression subquery);
        IDataQueryExpression Matches(uint tag, string wildcard);
        IDataQueryExpression GreaterEqual(uint tag, IDataAttributeValue val);
        IDataQueryExpression Greater(uint tag, IDataAttributeValue val);
        IDataQueryExpression LessEqual(uint tag, IDataAttributeValue val);
        IDataQueryExpression Less(uint tag, IDataAttributeValue val);
        /// <summary>
        /// This method has two parameters, so on an implementing class it is an overload next to
        /// object.Equals(object), not a replacement for it.
        /// </summary>
        IDataQueryExpression Equals(uint tag, IDataAttributeValue val);
        IDataQueryExpression Exists(uint tag);
        IDataQueryExpression Not(IDataQueryExpression expression);
        IDataQueryExpression Or(IDataQueryExpression firstExpression, IDataQueryExpression secondExpression);
        IDataQueryExpression And(IDataQueryExpression firstExpression, IDataQueryExpression secondExpression);
        IDataQueryExpression AlwaysTrue();
    }

    /// <summary>
    /// The interface is empty, so code holding an expression can only pass it to the factory's
    /// combinators or set it as IDataQuery.Expression; testing one object goes through
    /// IDataQueryExpressionMatch.
    /// </summary>
    public interface IDataQueryExpression
    {
    }

    public interface IDataQueryExpressionMatch
    {
        bool Matches(IHierarchicalDataObject dataObject);
    }

    public interface IDataQuery
    {
        string ObjectType { get; set; }
        IDataQueryExpression Expression { get; set; }
        /// <summary>
        /// A non-generic IList, so the compiler does not stop elements that are not
        /// IDataSortAttribute; readers cast each element.
        /// </summary>
        IList SortAttributes { get; set; }
    }

    public interface IDataQueryItemsFactory
    {
        IDataSortAttribute CreateDataSortAttribute();
        IDataQuery CreateDataQuery();
    }

    public interface IDataSortAttribute
    {
        uint Tag { get; set; }
        int SortOrder { get; set; }
    }

    public interface IGetDataQueryExpressionFactory
    {
        IDataQueryExpressionFactory DataQueryExpressionFactory { get; }
    }

    public interface IDataQueryEvaluate
    {
        IList Evaluate(IDataQuery dataQuery);
        IList EvaluateRestrictedDomain(IDataQuery dataQuery, IList domain);
    }

    public interface IAsynchronousDataQueryEvaluate
    {
        bool GetTimedOutQueryResult(int milliseconds, out IList resultsSincePreviousCall);
        void StopEvaluate();
        void StartEvaluate(IDataQuery dataQuery);
        void StartEvaluateRestrictedDomain(IDataQuery dataQuery, IList domain);
    }
}
