// Stand-in for the NEST 1.x query and filter members TALTELIO.Framework's ElasticSearchQuery and
// ElasticSearchDataAccess call: Query<T> (term, terms, match, multi_match, range, bool must/must_not),
// QueryDescriptor<T>, FilterDescriptor<T> (match_all, term), BaseQuery, BaseFilter, TextQueryType, Operator.
// A query is kept as a scoring function over a stored document (0 = no match) together with the lower-case
// words it looks for, which highlighting marks. Analyzer names are accepted; the stand-in has one analyzer
// (see ElasticClient.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Nest
{
    public enum TextQueryType { best_fields }

    public enum Operator { and }

    public class BaseQuery
    {
        internal BaseQuery(Func<JObject, double> score, IEnumerable<string> words)
        {
            Score = score;
            Words = words.ToList();
        }

        internal Func<JObject, double> Score { get; private set; }
        internal List<string> Words { get; private set; }
    }

    /// <summary>A filter matches or not; it never scores and is never highlighted.</summary>
    public class BaseFilter
    {
        internal BaseFilter(BaseQuery query) { Query = query; }

        internal BaseQuery Query { get; private set; }
    }

    public class QueryDescriptor<T> where T : class
    {
        public BaseQuery MatchAll()
        {
            return new BaseQuery(s => 1, new string[0]);
        }

        public BaseQuery Term(string field, object value)
        {
            return Query<T>.Term(field, value);
        }
    }

    public class FilterDescriptor<T> where T : class
    {
        public BaseFilter MatchAll()
        {
            return new BaseFilter(new QueryDescriptor<T>().MatchAll());
        }

        public BaseFilter Term(string field, object value)
        {
            return new BaseFilter(Query<T>.Term(field, value));
        }
    }

    public static class Query<T> where T : class
    {
        public static BaseQuery Term(string field, object value)
        {
            return Terms(field, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public static BaseQuery Terms(string field, params string[] terms)
        {
            return new BaseQuery(s => Store.Values(s, field).Any(v => terms.Any(t => Equal(v, t))) ? 1 : 0,
                terms.SelectMany(Store.Tokens));
        }

        /// <summary>A number or a boolean equals the term by value; a text equals it whole or as one of its tokens.</summary>
        private static bool Equal(JToken v, string term)
        {
            double number;
            bool boolean;
            if (v.Type == JTokenType.Integer || v.Type == JTokenType.Float)
                return double.TryParse(term, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number == (double)v;
            if (v.Type == JTokenType.Boolean)
                return bool.TryParse(term, out boolean) && boolean == (bool)v;
            return Store.Text(v) == term || Store.Tokens(Store.Text(v)).Contains(term);
        }

        public static BaseQuery Match(Func<MatchQueryDescriptor<T>, MatchQueryDescriptor<T>> selector)
        {
            var d = selector(new MatchQueryDescriptor<T>());
            // The score here is only the count of distinct query words the field holds, unlike
            // Elasticsearch, which scores matches by relevance, so result order can differ.
            List<string> words = Store.Tokens(d.QueryText).Distinct().ToList();
            // Operator or: any word matches; the score is how many of them the field holds.
            return new BaseQuery(s => Store.FieldTokens(s, d.Field).Intersect(words).Count(), words);
        }

        public static BaseQuery MultiMatch(Func<MultiMatchQueryDescriptor<T>, MultiMatchQueryDescriptor<T>> selector)
        {
            var d = selector(new MultiMatchQueryDescriptor<T>());
            List<string> words = Store.Tokens(d.QueryText).Distinct().ToList();
            // best_fields: the best single field counts; with operator and that field must hold every word.
            return new BaseQuery(s => d.Fields.Select(f => Store.FieldTokens(s, f).Intersect(words).Count())
                .Where(n => !d.AllWords || n == words.Count).DefaultIfEmpty(0).Max(), words);
        }

        public static BaseQuery Range(Func<RangeQueryDescriptor<T>, RangeQueryDescriptor<T>> selector)
        {
            var d = selector(new RangeQueryDescriptor<T>());
            return new BaseQuery(s => Store.Values(s, d.Field).Any(v =>
                (d.Low == null || Store.Compare(v, d.Low) > (d.LowIncluded ? -1 : 0)) &&
                (d.High == null || Store.Compare(v, d.High) < (d.HighIncluded ? 1 : 0))) ? 1 : 0, new string[0]);
        }

        public static BaseQuery Bool(Func<BoolQueryDescriptor<T>, BoolQueryDescriptor<T>> selector)
        {
            var d = selector(new BoolQueryDescriptor<T>());
            return new BaseQuery(s =>
            {
                if (d.MustNotQueries.Any(q => q.Score(s) > 0)) return 0;
                double[] scores = d.MustQueries.Select(q => q.Score(s)).ToArray();
                return scores.Length == 0 ? 1 : scores.Any(x => x <= 0) ? 0 : scores.Sum();
            }, d.MustQueries.SelectMany(q => q.Words));
        }
    }

    public class BoolQueryDescriptor<T> where T : class
    {
        internal List<BaseQuery> MustQueries = new List<BaseQuery>();
        internal List<BaseQuery> MustNotQueries = new List<BaseQuery>();

        public BoolQueryDescriptor<T> Must(params Func<QueryDescriptor<T>, BaseQuery>[] queries)
        {
            MustQueries.AddRange(queries.Select(q => q(new QueryDescriptor<T>())));
            return this;
        }

        public BoolQueryDescriptor<T> MustNot(params Func<QueryDescriptor<T>, BaseQuery>[] queries)
        {
            MustNotQueries.AddRange(queries.Select(q => q(new QueryDescriptor<T>())));
            return this;
        }
    }

    public class MatchQueryDescriptor<T> where T : class
    {
        internal string Field, QueryText;

        public MatchQueryDescriptor<T> OnField(string field) { Field = field; return this; }

        public MatchQueryDescriptor<T> Query(string query) { QueryText = query; return this; }

        /// <summary>
        /// The analyzer name is ignored here, unlike Elasticsearch, which analyzes the query text
        /// with the named analyzer; every query is split by Store.Tokens instead.
        /// </summary>
        public MatchQueryDescriptor<T> Analyzer(string analyzer) { return this; }
    }

    public class MultiMatchQueryDescriptor<T> where T : class
    {
        internal List<string> Fields = new List<string>();
        internal string QueryText;
        internal bool AllWords;

        public MultiMatchQueryDescriptor<T> OnFields(IEnumerable<string> fields) { Fields.AddRange(fields); return this; }

        /// <summary>best_fields is the one type there is.</summary>
        public MultiMatchQueryDescriptor<T> Type(TextQueryType type) { return this; }

        public MultiMatchQueryDescriptor<T> Operator(Operator op) { AllWords = op == Nest.Operator.and; return this; }

        public MultiMatchQueryDescriptor<T> Query(string query) { QueryText = query; return this; }

        /// <summary>
        /// The analyzer name is ignored here as well, unlike Elasticsearch, which applies it to the
        /// query text.
        /// </summary>
        public MultiMatchQueryDescriptor<T> Analyzer(string analyzer) { return this; }
    }

    /// <summary>Bounds are inclusive until marked exclusive; a null bound leaves that side open.</summary>
    public class RangeQueryDescriptor<T> where T : class
    {
        internal string Field;
        internal JToken Low, High;
        internal bool LowIncluded = true, HighIncluded = true;

        public RangeQueryDescriptor<T> OnField(string field) { Field = field; return this; }

        public RangeQueryDescriptor<T> From(double? from) { Low = from.HasValue ? new JValue(from.Value) : null; return this; }

        public RangeQueryDescriptor<T> From(DateTime? from, string format) { Low = Date(from, format); return this; }

        public RangeQueryDescriptor<T> To(double? to) { High = to.HasValue ? new JValue(to.Value) : null; return this; }

        public RangeQueryDescriptor<T> To(DateTime? to, string format) { High = Date(to, format); return this; }

        public RangeQueryDescriptor<T> FromExclusive() { LowIncluded = false; return this; }

        public RangeQueryDescriptor<T> ToExclusive() { HighIncluded = false; return this; }

        private static JToken Date(DateTime? value, string format)
        {
            // The date becomes text in the given format, and Range compares it with stored values
            // as ordinal text, unlike Elasticsearch, which parses and compares dates as dates.
            return value.HasValue ? new JValue(value.Value.ToString(format, CultureInfo.InvariantCulture)) : null;
        }
    }
}
