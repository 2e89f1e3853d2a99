// Stand-in for the platform's query engine: its expression factory (each operator an expression that matches
// data objects by their attributes), its items factory (queries and sort attributes), and synchronous and
// asynchronous evaluation of a query over an in-memory store of data objects, sorted as the query asks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;

namespace Zentevik.EvvaVex.Stubs
{
    public class QueryEngine : IGetDataQueryExpressionFactory, IDataQueryExpressionFactory, IDataQueryItemsFactory, IDataQueryEvaluate,
        IAsynchronousDataQueryEvaluate
    {
        /// <summary>Sort orders of IDataSortAttribute.SortOrder: 0 leaves the order as it is.</summary>
        public const int Ascending = 1, Descending = -1;

        /// <summary>The object type of a query that names none: every stored object is one.</summary>
        public const string AnyType = "PMSDataObject";

        private readonly IDataDictionary dictionary;
        private readonly List<object> store = new List<object>();
        private Task<IList> running;
        private int delivered;

        /// <summary>An engine whose queries name object types of the dictionary.</summary>
        public QueryEngine(IDataDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        public void Store(params object[] dataObjects)
        {
            store.AddRange(dataObjects);
        }

        public IDataQueryExpressionFactory DataQueryExpressionFactory { get { return this; } }

        #region expressions

        private static IDataAttributeValue ValueOf(object dataObject, uint tag)
        {
            IDataObject data = dataObject as IDataObject;
            return data != null && data.HasAttribute(tag) ? data.GetAttributeValue(tag) : null;
        }

        private static QueryExpression Compared(uint tag, IDataAttributeValue val, Func<CompareResult, bool> accepts)
        {
            return new QueryExpression(o =>
            {
                IDataAttributeValue value = ValueOf(o, tag);
                return value != null && accepts(value.Compare(val));
            });
        }

        private static IDataQueryExpressionMatch Present(IDataQueryExpression expression)
        {
            if (expression == null)
                throw new NotPresentException("No expression");
            return (IDataQueryExpressionMatch)expression;
        }

        private static bool Holds(IDataQueryExpressionMatch expression, object dataObject)
        {
            return expression.Matches(dataObject as IHierarchicalDataObject);
        }

        /// <summary>The attribute is a sequence whose elements are data objects, one of which satisfies the subquery.</summary>
        public IDataQueryExpression Contains(uint tag, IDataQueryExpression subquery)
        {
            IDataQueryExpressionMatch sub = Present(subquery);
            return new QueryExpression(o =>
            {
                DataAttributeValue value = ValueOf(o, tag) as DataAttributeValue;
                return value != null && value.Elements.Any(item => Holds(sub, item));
            });
        }

        /// <summary>The attribute's text matches the wildcard: * any run of characters, ? any one.</summary>
        public IDataQueryExpression Matches(uint tag, string wildcard)
        {
            Regex pattern = new Regex("^" + Regex.Escape(wildcard).Replace("\\*", ".*").Replace("\\?", ".") + "$");
            return new QueryExpression(o =>
            {
                DataAttributeValue value = ValueOf(o, tag) as DataAttributeValue;
                return value != null && pattern.IsMatch(string.Join("\\", value.Elements));
            });
        }

        public IDataQueryExpression GreaterEqual(uint tag, IDataAttributeValue val) { return Compared(tag, val, r => r != CompareResult.Less); }
        public IDataQueryExpression Greater(uint tag, IDataAttributeValue val) { return Compared(tag, val, r => r == CompareResult.Greater); }
        public IDataQueryExpression LessEqual(uint tag, IDataAttributeValue val) { return Compared(tag, val, r => r != CompareResult.Greater); }
        public IDataQueryExpression Less(uint tag, IDataAttributeValue val) { return Compared(tag, val, r => r == CompareResult.Less); }
        public IDataQueryExpression Equals(uint tag, IDataAttributeValue val) { return Compared(tag, val, r => r == CompareResult.Equal); }

        public IDataQueryExpression Exists(uint tag)
        {
            return new QueryExpression(o => o is IDataObject && ((IDataObject)o).HasAttribute(tag));
        }

        public IDataQueryExpression Not(IDataQueryExpression expression)
        {
            IDataQueryExpressionMatch operand = Present(expression);
            return new QueryExpression(o => !Holds(operand, o));
        }

        public IDataQueryExpression Or(IDataQueryExpression firstExpression, IDataQueryExpression secondExpression)
        {
            IDataQueryExpressionMatch first = Present(firstExpression), second = Present(secondExpression);
            return new QueryExpression(o => Holds(first, o) || Holds(second, o));
        }

        public IDataQueryExpression And(IDataQueryExpression firstExpression, IDataQueryExpression secondExpression)
        {
            IDataQueryExpressionMatch first = Present(firstExpression), second = Present(secondExpression);
            return new QueryExpression(o => Holds(first, o) && Holds(second, o));
        }

        public IDataQueryExpression AlwaysTrue()
        {
            return new QueryExpression(o => true);
        }

        #endregion

        #region items

        public IDataSortAttribute CreateDataSortAttribute()
        {
            return new DataSortAttribute();
        }

        public IDataQuery CreateDataQuery()
        {
            return new DataQuery(dictionary);
        }

        #endregion

        #region evaluation

        private static IList Run(IDataQuery query, IEnumerable domain)
        {
            if (query == null)
                throw new NotPresentException();
            string type = string.IsNullOrEmpty(query.ObjectType) ? AnyType : query.ObjectType;
            IEnumerable<object> sorted = domain.Cast<object>()
                .Where(o => type == AnyType || (o is IDataObject && ((IDataObject)o).IsKindOfType(type)))
                .Where(o => query.Expression == null || Holds(Present(query.Expression), o)).ToList();
            foreach (IDataSortAttribute sort in (query.SortAttributes ?? new ArrayList()).Cast<IDataSortAttribute>().Reverse())
                sorted = Sorted(sorted, sort.Tag, Math.Sign(sort.SortOrder));
            return new ArrayList(sorted.ToList());
        }

        /// <summary>A stable sort on one attribute; objects without it go last.</summary>
        private static IEnumerable<object> Sorted(IEnumerable<object> objects, uint tag, int direction)
        {
            if (direction == 0)
                return objects;
            return objects.OrderBy(o => o, Comparer<object>.Create((a, b) =>
            {
                IDataAttributeValue va = ValueOf(a, tag), vb = ValueOf(b, tag);
                if (va == null || vb == null)
                    return (va == null ? 1 : 0) - (vb == null ? 1 : 0);
                return direction * (int)va.Compare(vb);
            }));
        }

        public IList Evaluate(IDataQuery dataQuery)
        {
            return Run(dataQuery, store);
        }

        public IList EvaluateRestrictedDomain(IDataQuery dataQuery, IList domain)
        {
            return Run(dataQuery, domain);
        }

        public void StartEvaluate(IDataQuery dataQuery)
        {
            StartEvaluateRestrictedDomain(dataQuery, store);
        }

        public void StartEvaluateRestrictedDomain(IDataQuery dataQuery, IList domain)
        {
            List<object> snapshot = domain.Cast<object>().ToList();
            running = Task.Run(() => Run(dataQuery, snapshot));
            delivered = 0;
        }

        /// <summary>Waits up to milliseconds for the running evaluation; its results once it has completed, each result once.</summary>
        public bool GetTimedOutQueryResult(int milliseconds, out IList resultsSincePreviousCall)
        {
            if (running == null)
                throw new NotPresentException();
            resultsSincePreviousCall = new ArrayList();
            if (!running.Wait(milliseconds))
                return false;
            IList results = running.Result;
            for (; delivered < results.Count; delivered++)
                resultsSincePreviousCall.Add(results[delivered]);
            return true;
        }

        public void StopEvaluate()
        {
            running = null;
        }

        #endregion
    }

    /// <summary>An expression of the query engine: a test on one data object.</summary>
    public class QueryExpression : IDataQueryExpression, IDataQueryExpressionMatch
    {
        private readonly Func<object, bool> test;

        public QueryExpression(Func<object, bool> test)
        {
            this.test = test;
        }

        public bool Matches(IHierarchicalDataObject dataObject)
        {
            return test(dataObject);
        }
    }

    /// <summary>A query of the engine: an object type of its dictionary, an expression, sort attributes.</summary>
    public class DataQuery : IDataQuery
    {
        private readonly IDataDictionary dictionary;
        private string objectType;

        public DataQuery(IDataDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        public string ObjectType
        {
            get { return objectType; }
            set
            {
                if (value != QueryEngine.AnyType && !dictionary.HasObjectTypeDefinition(value))
                    throw new NotPresentException("No object type " + value + " in dictionary " + dictionary.DataDictionaryIdVersion);
                objectType = value;
            }
        }

        public IDataQueryExpression Expression { get; set; }
        public IList SortAttributes { get; set; }
    }

    public class DataSortAttribute : IDataSortAttribute
    {
        public uint Tag { get; set; }
        public int SortOrder { get; set; }
    }
}
