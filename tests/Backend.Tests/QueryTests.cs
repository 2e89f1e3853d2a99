/*
 * Exercises the query engine: building expressions, matching them against data objects, making
 * queries and sort attributes, and evaluating queries both synchronously and asynchronously. Most
 * calls go through native-container or COM wrappers, so each one crosses the bridge before it
 * reaches the engine. Three fixed patient objects form the data every expectation is checked
 * against, and Matching filters them in array order. Engine builds a fresh engine for each test,
 * so no test sees another's stored objects or pending evaluation.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;
using Zentevik.EvvaVex.Stubs;

namespace Backend.Tests
{
    public class QueryTests
    {
        /// <summary>
        /// These are the attribute tags the fixtures use. Private is set only on Jane, so Exists on
        /// it picks her out alone. Series holds nested Series objects, which Contains looks into.
        /// </summary>
        private const uint Name = 0x00100010, Age = 0x00101010, Modality = 0x00080060, Series = 0x00081115, Private = 0x80091010;

        /// <summary>
        /// Both the engine and every DataQuery here are built on this dictionary. The query test
        /// expects ObjectType "Series" to be accepted and "Invoice" to be refused.
        /// </summary>
        private static readonly DataDictionary Dictionary = new DataDictionary("4.2", "EvvaVex", "CT", new[] { "Patient", "Series" });

        private static DataAttributeValue Value(uint tag, params object[] elements)
        {
            // Elements keeps the given objects in order. Elements[0] is therefore the first one: a
            // name string, an int age or a nested DataObject.
            DataAttributeValue value = new DataAttributeValue(9, tag);
            value.Elements.AddRange(elements);
            return value;
        }

        private static DataObject Object(string type, params DataAttributeValue[] values)
        {
            DataObject dataObject = new DataObject(type);
            foreach (DataAttributeValue value in values)
                dataObject.Add(new DataAttribute(value.Tag, 9, 0, value));
            return dataObject;
        }

        /// <summary>
        /// John is 40 with a CT and an MR series. Jane is 35 with only an MR series and the Private
        /// tag. Richard has a name and nothing else, so every comparison and every Exists on Age
        /// fails for him.
        /// </summary>
        private static readonly DataObject John = Object("Patient", Value(Name, "DOE^JOHN"), Value(Age, 40),
            Value(Series, Object("Series", Value(Modality, "CT")), Object("Series", Value(Modality, "MR"))));
        private static readonly DataObject Jane = Object("Patient", Value(Name, "DOE^JANE"), Value(Age, 35), Value(Private, "x"), Value(Series, Object("Series", Value(Modality, "MR"))));
        private static readonly DataObject Richard = Object("Patient", Value(Name, "ROE^RICHARD"));
        /// <summary>
        /// The order of this array sets the order Matching returns names in, which is why expected
        /// arrays read John, Jane, Richard.
        /// </summary>
        private static readonly DataObject[] Patients = { John, Jane, Richard };

        private static string[] Matching(IDataQueryExpression expression)
        {
            // The expression is cast to IDataQueryExpressionMatch, so every expression the factory
            // hands back must also implement that interface.
            return Patients.Where(p => ((IDataQueryExpressionMatch)expression).Matches(p)).Select(p => (string)((DataAttributeValue)p.GetAttributeValue(Name)).Elements[0]).ToArray();
        }

        private static QueryEngine Engine()
        {
            QueryEngine engine = new QueryEngine(Dictionary);
            // Objects are stored out of order and with a stray Series object. Sorted results
            // therefore show the effect of the sort attributes, not of insertion order.
            engine.Store(Richard, Jane, John, Object("Series", Value(Modality, "CT")));
            return engine;
        }

        [Fact]
        public void EachOperatorOfTheFactoryBuildsAnExpressionThatMatchesDataObjects()
        {
            QueryEngine engine = Engine();
            // Assert.Same shows the bridge hands back the engine itself rather than a wrapper: the
            // engine is its own expression factory.
            IDataQueryExpressionFactory factory = ((IGetDataQueryExpressionFactory)NativeContainer.Wrap<object>(engine, "CPMSQueryEngine")).DataQueryExpressionFactory;
            Assert.Same(engine, factory);
            // The engine is re-wrapped under the factory interface so that every operator call
            // below crosses the bridge.
            factory = NativeContainer.Wrap<IDataQueryExpressionFactory>(engine, "CPMSDataQueryExpressionFactory");

            Assert.Equal(new[] { "DOE^JOHN" }, Matching(factory.Equals(Age, Value(Age, 40))));
            // GreaterEqual 35 keeps Jane, who is exactly 35. Greater 35 on the next line drops
            // her.
            Assert.Equal(new[] { "DOE^JOHN", "DOE^JANE" }, Matching(factory.GreaterEqual(Age, Value(Age, 35))));
            Assert.Equal(new[] { "DOE^JOHN" }, Matching(factory.Greater(Age, Value(Age, 35))));
            Assert.Equal(new[] { "DOE^JOHN", "DOE^JANE" }, Matching(factory.LessEqual(Age, Value(Age, 40))));
            Assert.Equal(new[] { "DOE^JANE" }, Matching(factory.Less(Age, Value(Age, 40))));
            Assert.Equal(new[] { "DOE^JOHN", "DOE^JANE" }, Matching(factory.Exists(Age)));
            Assert.Equal(new[] { "DOE^JANE" }, Matching(factory.Exists(Private)));
            // The wildcard pattern matches both DOE names but not ROE^RICHARD.
            Assert.Equal(new[] { "DOE^JOHN", "DOE^JANE" }, Matching(factory.Matches(Name, "DOE^*")));
            // Contains applies the inner expression to the child objects under Series. John has a
            // CT series; Jane has only MR.
            Assert.Equal(new[] { "DOE^JOHN" }, Matching(factory.Contains(Series, factory.Equals(Modality, Value(Modality, "CT")))));
            Assert.Equal(new[] { "ROE^RICHARD" }, Matching(factory.Not(factory.Exists(Age))));
            Assert.Equal(new[] { "DOE^JANE" }, Matching(factory.And(factory.Matches(Name, "DOE*"), factory.Less(Age, Value(Age, 40)))));
            // John qualifies through his age of 40, and Richard through having no Age at all.
            Assert.Equal(new[] { "DOE^JOHN", "ROE^RICHARD" }, Matching(factory.Or(factory.Equals(Age, Value(Age, 40)), factory.Not(factory.Exists(Age)))));
            Assert.Equal(new[] { "DOE^JOHN", "DOE^JANE", "ROE^RICHARD" }, Matching(factory.AlwaysTrue()));

            // A null operand is refused with NotPresentException instead of producing an
            // expression.
            Assert.Throws<NotPresentException>(() => factory.Not(null));
        }

        [Fact]
        public void AnExpressionMatchesADataObjectAcrossTheBridge()
        {
            IDataQueryExpressionFactory factory = Engine();
            // The expression is built directly and then wrapped, so Matches runs across the
            // bridge. Richard, who has no Age, does not match.
            IDataQueryExpressionMatch lessThan40 = NativeContainer.Wrap<IDataQueryExpressionMatch>(factory.Less(Age, Value(Age, 40)), "CPMSDataQueryExpression");
            Assert.True(lessThan40.Matches(Jane));
            Assert.False(lessThan40.Matches(John));
            Assert.False(lessThan40.Matches(Richard));
        }

        [Fact]
        public void QueriesAndSortAttributesMadeByTheItemsFactoryCarryTheirItems()
        {
            QueryEngine engine = Engine();
            IDataQueryItemsFactory items = NativeContainer.Wrap<IDataQueryItemsFactory>(engine, "CPMSQueryEngine");
            // The items factory returns the concrete DataQuery and DataSortAttribute types.
            DataQuery made = Assert.IsType<DataQuery>(items.CreateDataQuery());
            Assert.IsType<DataSortAttribute>(items.CreateDataSortAttribute());

            // Writes go through the wrapper and are read back both from the wrapped query and from
            // the underlying one, showing they land on the same object.
            IDataQuery query = NativeContainer.Wrap<IDataQuery>(made, "CPMSDataQuery");
            query.ObjectType = "Series";
            Assert.Equal("Series", made.ObjectType);
            Assert.Equal("Series", query.ObjectType);
            IDataQueryExpression ct = engine.Equals(Modality, Value(Modality, "CT"));
            query.Expression = ct;
            // The expression object passes through the bridge unchanged, as the same instance.
            Assert.Same(ct, made.Expression);
            Assert.Same(ct, query.Expression);
            query.Expression = null;
            Assert.Null(made.Expression);
            Assert.Null(query.Expression);
            // A refused object type leaves the previous value in place.
            Assert.Throws<NotPresentException>(() => query.ObjectType = "Invoice");
            Assert.Equal("Series", made.ObjectType);

            DataSortAttribute byAge = new DataSortAttribute();
            IDataSortAttribute ageSort = NativeContainer.Wrap<IDataSortAttribute>(byAge, "CPMSDataSortAttribute");
            ageSort.Tag = Age;
            ageSort.SortOrder = QueryEngine.Descending;
            Assert.Equal(Age, byAge.Tag);
            Assert.Equal(QueryEngine.Descending, byAge.SortOrder);
            Assert.Equal(QueryEngine.Descending, ageSort.SortOrder);
            ArrayList sorts = new ArrayList { byAge };
            query.SortAttributes = sorts;
            // The sort list is handed over by reference; both sides see the same instance.
            Assert.Same(sorts, made.SortAttributes);
            Assert.Same(sorts, query.SortAttributes);
        }

        private static string[] Names(IList found)
        {
            // Objects without a Name show up by their type instead.
            return found.Cast<DataObject>().Select(p => p.HasAttribute(Name) ? (string)((DataAttributeValue)p.GetAttributeValue(Name)).Elements[0] : p.Type).ToArray();
        }

        [Fact]
        public void AQueryEvaluatesSynchronouslyAndAsynchronouslyWithResultsSortedAsAsked()
        {
            QueryEngine engine = Engine();
            object evaluator = NativeContainer.Wrap<object>(engine, "CPMSQueryEngine");
            IDataQuery query = new DataQuery(Dictionary) { ObjectType = "Patient", Expression = engine.Exists(Name) };
            // Sorting by Age descending gives John (40), then Jane (35), then Richard, who has no
            // Age, last.
            query.SortAttributes = new ArrayList { new DataSortAttribute { Tag = Age, SortOrder = QueryEngine.Descending } };

            IDataQueryEvaluate evaluate = (IDataQueryEvaluate)evaluator;
            Assert.Equal(new[] { "DOE^JOHN", "DOE^JANE", "ROE^RICHARD" }, Names(evaluate.Evaluate(query)));
            query.SortAttributes = new ArrayList { new DataSortAttribute { Tag = Name, SortOrder = QueryEngine.Ascending } };
            // Only the two listed objects are evaluated. Sorting by Name ascending puts DOE^JANE
            // first, even though Richard comes first in the list.
            Assert.Equal(new[] { "DOE^JANE", "ROE^RICHARD" }, Names(evaluate.EvaluateRestrictedDomain(query, new ArrayList { Richard, Jane })));

            IAsynchronousDataQueryEvaluate asynchronous = (IAsynchronousDataQueryEvaluate)evaluator;
            IList results;
            // The query is changed after the synchronous runs but keeps its Name-ascending sort,
            // so Jane comes before John.
            query.Expression = engine.Matches(Name, "DOE*");
            asynchronous.StartEvaluate(query);
            // This waits up to the given timeout for the started evaluation and returns true
            // together with its results.
            Assert.True(asynchronous.GetTimedOutQueryResult(5000, out results));
            Assert.Equal(new[] { "DOE^JANE", "DOE^JOHN" }, Names(results));
            // An empty query (no object type, no expression) over a restricted domain returns both
            // given objects in the order given.
            asynchronous.StartEvaluateRestrictedDomain(new DataQuery(Dictionary), new ArrayList { John, Richard });
            Assert.True(asynchronous.GetTimedOutQueryResult(5000, out results));
            Assert.Equal(new[] { "DOE^JOHN", "ROE^RICHARD" }, Names(results));
        }

        [Fact]
        public void EvaluationWithoutAQueryOrAfterStopIsRefusedAsNotPresent()
        {
            QueryEngine engine = Engine();
            object evaluator = NativeContainer.Wrap<object>(engine, "CPMSQueryEngine");
            Assert.Throws<NotPresentException>(() => ((IDataQueryEvaluate)evaluator).Evaluate(null));

            IAsynchronousDataQueryEvaluate asynchronous = (IAsynchronousDataQueryEvaluate)evaluator;
            IList results;
            // A result is refused before any evaluation has started, and again after StopEvaluate,
            // which discards the started one.
            Assert.Throws<NotPresentException>(() => asynchronous.GetTimedOutQueryResult(0, out results));
            asynchronous.StartEvaluate(new DataQuery(Dictionary));
            asynchronous.StopEvaluate();
            Assert.Throws<NotPresentException>(() => asynchronous.GetTimedOutQueryResult(0, out results));
        }

        [Fact]
        public void TheComWrappersRefuseAnInterfaceTheyDoNotHandOrTake()
        {
            QueryEngine engine = Engine();
            // The COM-facing wrapper takes an IID by reference and returns the made object as a
            // raw interface pointer.
            IPMSDataQueryExpressionFactory com = (IPMSDataQueryExpressionFactory)ComWrapperFactory.GetWrapperForObject(engine);
            Guid expressionIid = ComUtils.IPMSDataQueryExpressionGuid, queryIid = ComUtils.IPMSDataQueryGuid;
            IntPtr made;
            // Asking alwaysTrue for the query IID instead of the expression IID fails. The
            // FailException is a COMException carrying the refusal HRESULT.
            COMException refused = Assert.Throws<FailException>(() => com.alwaysTrue(ref queryIid, out made));
            Assert.Equal(unchecked((int)0x80004002), refused.ErrorCode);

            // The operand pointer holds a reference that the finally block releases, even if an
            // assertion fails.
            IntPtr operand = ComUtils.GetIUnknownForObject(ComWrapperFactory.GetWrapperForObject(engine.AlwaysTrue()));
            try
            {
                // The result IID is checked even when the operand is valid.
                refused = Assert.Throws<FailException>(() => com.not(ref queryIid, operand, ref expressionIid, out made));
                Assert.Equal(unchecked((int)0x80004002), refused.ErrorCode);
                com.not(ref expressionIid, operand, ref expressionIid, out made);
                // The returned pointer is wrapped back into .NET. Not of AlwaysTrue matches
                // nothing; the pointer is then released.
                Assert.False(((IDataQueryExpressionMatch)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(made, "CPMSDataQueryExpression")).Matches(John));
                ComUtils.Release(made);
            }
            finally
            {
                ComUtils.Release(operand);
            }
        }
    }
}
