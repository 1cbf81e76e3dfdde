/*
 * Builds Elasticsearch queries through static factory methods, each wrapping one NEST query (term,
 * terms, match, multi-match, range or bool) in an ElasticSearchQuery whose QueryDescriptor hands
 * the built query to callers. Leaf queries are made first and then combined with And, which nests
 * them as must clauses of a bool query. Queries are typed against object, so field names are plain
 * strings. DateTime bounds use a fixed second-precision pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nest;
using Elasticsearch.Net.Connection;
using Elasticsearch.Net;

namespace TALTELIO.Framework.ElasticSearch
{
    public class ElasticSearchQuery
    {
        /// <summary>
        /// Set only by the private constructor and never changed afterwards.
        /// </summary>
        BaseQuery _queryDescriptor;

        private ElasticSearchQuery(BaseQuery queryDescriptor)
        {
            _queryDescriptor = queryDescriptor;
        }

        public BaseQuery QueryDescriptor
        {
            get
            {
                return _queryDescriptor;
            }
        }

        public static ElasticSearchQuery Eq(string fieldName, object value)
        {
            // ToString is called on value, so a null value throws NullReferenceException; the term
            // always goes out as a string, e.g. 42 becomes "42".
            return new ElasticSearchQuery(Query<object>.Term(fieldName, value.ToString()));
        }

        public static ElasticSearchQuery NotEq(string fieldName, object value)
        {
            // Unlike Eq, value is passed as-is without ToString, inside a bool must_not clause, so
            // documents match when the field does not hold that term.
            return new ElasticSearchQuery(Query<object>.Bool(t2 => t2.MustNot(t3 => t3.Term(fieldName, value))));
        }

        public static ElasticSearchQuery Lk(string fieldName, string value)
        {
            return ElasticSearchQuery.Lk(fieldName, value, "ik");
        }

        public static ElasticSearchQuery Lk(string fieldName, string value, string analyzer)
        {
            // A match query, so value is run through the given analyzer before matching rather
            // than compared as one exact term.
            return new ElasticSearchQuery(Query<object>.Match(t2 => t2.OnField(fieldName).Query(value).Analyzer(analyzer)));
        }

        public static ElasticSearchQuery And(params ElasticSearchQuery[] esQueries)
        {
            // Null entries are dropped so callers can pass optional sub-queries; a null array
            // itself makes Where throw.
            IEnumerable<ElasticSearchQuery> validQueries = esQueries.Where(item => item != null);
            if (validQueries.Count() == 0)
            {
                // With no non-null input the result is null rather than an empty bool query, and a
                // later And call drops it in turn.
                return null;
            }

            List<Func<QueryDescriptor<object>, BaseQuery>> funcList = new List<Func<QueryDescriptor<object>, BaseQuery>>();
            foreach (ElasticSearchQuery item in validQueries)
            {
                // Each lambda captures its own local copy and ignores the descriptor it is given,
                // returning the sub-query that was already built.
                ElasticSearchQuery current = item;
                funcList.Add(tt => current.QueryDescriptor);
            }
            return new ElasticSearchQuery(Query<object>.Bool(t1 => t1.Must(funcList.ToArray())));
        }

        public static ElasticSearchQuery In(string fieldName, IEnumerable<string> values)
        {
            // A terms query: the field matches if it holds any one of the values.
            return new ElasticSearchQuery(Query<object>.Terms(fieldName, values.ToArray<string>()));
        }

        public static ElasticSearchQuery Between(string fieldName, int? from, int? to)
        {
            // Lifted comparison is false when either bound is null, so this throws only when both
            // are set and from is not below to; from 5, to 5 throws, while from null, to 5 does
            // not.
            if (from >= to && from.HasValue && to.HasValue)
            {
                throw new ArgumentException("the value of argument from must less than argument to");
            }
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).From(from).To(to)));
        }

        public static ElasticSearchQuery Between(string fieldName, double? from, double? to)
        {
            if (from >= to && from.HasValue && to.HasValue)
            {
                throw new ArgumentException("the value of argument from must less than argument to");
            }
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).From(from).To(to)));
        }

        public static ElasticSearchQuery Between(string fieldName, DateTime? from, DateTime? to)
        {
            if (from >= to && from.HasValue && to.HasValue)
            {
                throw new ArgumentException("the value of argument from must less than argument to");
            }
            // Both bounds use the same pattern, which keeps whole seconds and carries no
            // fractional seconds or time-zone offset.
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).From(from, "yyyy-MM-dd'T'HH:mm:ss").To(to, "yyyy-MM-dd'T'HH:mm:ss")));
        }

        public static ElasticSearchQuery Gt(string fieldName, int value)
        {
            // FromExclusive makes the lower bound strict, so Gt(f, 10) matches 11 but not 10.
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).From(value).FromExclusive()));
        }

        public static ElasticSearchQuery Gt(string fieldName, double value)
        {
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).From(value).FromExclusive()));
        }

        public static ElasticSearchQuery Gt(string fieldName, DateTime value)
        {
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).From(value,"yyyy-MM-dd'T'HH:mm:ss").FromExclusive()));
        }

        public static ElasticSearchQuery Gte(string fieldName, int value)
        {
            // Same as Gt except that no exclusive flag is set.
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).From(value)));
        }

        public static ElasticSearchQuery Gte(string fieldName, double value)
        {
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).From(value)));
        }

        public static ElasticSearchQuery Gte(string fieldName, DateTime value)
        {
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).From(value,"yyyy-MM-dd'T'HH:mm:ss")));
        }

        public static ElasticSearchQuery Lt(string fieldName, int value)
        {
            // ToExclusive makes the upper bound strict, the mirror of Gt.
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).To(value).ToExclusive()));
        }

        public static ElasticSearchQuery Lt(string fieldName, double value)
        {
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).To(value).ToExclusive()));
        }

        public static ElasticSearchQuery Lt(string fieldName, DateTime value)
        {
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).To(value,"yyyy-MM-dd'T'HH:mm:ss").ToExclusive()));
        }
        public static ElasticSearchQuery Lte(string fieldName, int value)
        {
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).To(value)));
        }

        public static ElasticSearchQuery Lte(string fieldName, double value)
        {
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).To(value)));
        }

        public static ElasticSearchQuery Lte(string fieldName, DateTime value)
        {
            return new ElasticSearchQuery(Query<object>.Range(t1 => t1.OnField(fieldName).To(value,"yyyy-MM-dd'T'HH:mm:ss")));
        }

        public static ElasticSearchQuery MultiMatch(IEnumerable<string> fieldNames, string value)
        {
            return ElasticSearchQuery.MultiMatch(fieldNames, value, "ik");
        }

        public static ElasticSearchQuery MultiMatch(IEnumerable<string> fieldNames, string value, string analyzer)
        {
            // best_fields with the and operator requires every term of the analyzed value to
            // appear in a single field; the shorter overload supplies "ik" as the analyzer.
            return new ElasticSearchQuery(Query<object>.MultiMatch(t1 => t1.OnFields(fieldNames).Type(TextQueryType.best_fields).Operator(Operator.and).Query(value).Analyzer(analyzer)));
        }
    }
}
