// Stand-in for the NEST 1.x search members TALTELIO.Framework's ElasticSearchDataAccess calls: SearchDescriptor<T>
// (query, filter, fields, sort, from/size, index/type, highlight, terms facet; a term suggest is taken and not run),
// DeleteByQueryDescriptor<T>, QueryResponse<T>, FacetItem and TermItem. A search runs over the in-process store
// (see ElasticClient.cs). With no sort, hits come by score, best first; with no type, the descriptor's class
// lower-cased names it, and a search over object reads every type of the index.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elasticsearch.Net;
using Newtonsoft.Json.Linq;

namespace Nest
{
    public class SearchDescriptor<T> where T : class
    {
        private BaseQuery _query;
        private BaseFilter _filter;
        private string[] _fields;
        private readonly List<KeyValuePair<string, bool>> _sort = new List<KeyValuePair<string, bool>>();
        private int _from, _size = 10;
        private string _index, _type;
        private readonly List<HighlightFieldDescriptor<T>> _highlights = new List<HighlightFieldDescriptor<T>>();
        private readonly List<KeyValuePair<string, string>> _facets = new List<KeyValuePair<string, string>>();

        public SearchDescriptor<T> Query(Func<QueryDescriptor<T>, BaseQuery> query) { _query = query(new QueryDescriptor<T>()); return this; }

        public SearchDescriptor<T> Query(BaseQuery query) { _query = query; return this; }

        /// <summary>Filters the hits; the facets still count every document the query matches.</summary>
        public SearchDescriptor<T> Filter(Func<FilterDescriptor<T>, BaseFilter> filter) { _filter = filter(new FilterDescriptor<T>()); return this; }

        public SearchDescriptor<T> Filter(BaseFilter filter) { _filter = filter; return this; }

        /// <summary>Each document comes back with only these fields.</summary>
        public SearchDescriptor<T> Fields(params string[] fields) { _fields = fields; return this; }

        public SearchDescriptor<T> SortAscending(string field) { _sort.Add(new KeyValuePair<string, bool>(field, false)); return this; }

        public SearchDescriptor<T> SortDescending(string field) { _sort.Add(new KeyValuePair<string, bool>(field, true)); return this; }

        public SearchDescriptor<T> From(int from) { _from = from; return this; }

        public SearchDescriptor<T> Size(int size) { _size = size; return this; }

        public SearchDescriptor<T> Take(int size) { return Size(size); }

        public SearchDescriptor<T> Index(string index) { _index = index; return this; }

        public SearchDescriptor<T> Type(string type) { _type = type; return this; }

        public SearchDescriptor<T> Highlight(Func<HighlightDescriptor<T>, HighlightDescriptor<T>> highlight)
        {
            _highlights.AddRange(highlight(new HighlightDescriptor<T>()).Fields);
            return this;
        }

        /// <summary>A term suggestion is taken and not computed: nothing reads one.</summary>
        public SearchDescriptor<T> SuggestTerm(string name, Func<TermSuggestDescriptor<T>, TermSuggestDescriptor<T>> suggest)
        {
            suggest(new TermSuggestDescriptor<T>());
            return this;
        }

        /// <summary>A terms facet; a null name names it after its field.</summary>
        public SearchDescriptor<T> FacetTerm(Func<TermFacetDescriptor<T>, TermFacetDescriptor<T>> facet, string name)
        {
            string field = facet(new TermFacetDescriptor<T>()).Field;
            _facets.Add(new KeyValuePair<string, string>(name ?? field, field));
            return this;
        }

        internal QueryResponse<TResult> Run<TResult>(string defaultIndex)
        {
            List<Store.Doc> docs = Store.Find(_index ?? defaultIndex, _type ?? (typeof(T) == typeof(object) ? null : Store.TypeName(typeof(T))));
            BaseQuery query = _query ?? new QueryDescriptor<T>().MatchAll();
            var matched = docs.Select(d => new { Doc = d, Score = query.Score(d.Source) }).Where(x => x.Score > 0).ToList();
            var response = new QueryResponse<TResult>();

            foreach (var facet in _facets)
            {
                response.Facets[facet.Key] = matched
                    .SelectMany(x => Store.Values(x.Doc.Source, facet.Value).Select(Store.Text).Distinct())
                    .GroupBy(t => t).Select(g => new TermItem { Term = g.Key, Count = g.Count() })
                    .OrderByDescending(t => t.Count).ThenBy(t => t.Term, StringComparer.Ordinal).Take(10).ToList<FacetItem>();
            }

            var hits = matched.Where(x => _filter == null || _filter.Query.Score(x.Doc.Source) > 0).OrderBy(x => 0);
            foreach (var sort in _sort)
            {
                // A field with several values sorts by its first value in both directions, whereas
                // Elasticsearch sorts by the smallest value ascending and the largest descending.
                string field = sort.Key;
                int sign = sort.Value ? -1 : 1;
                // A document without the field comes last either way.
                hits = hits.ThenBy(x => Store.Values(x.Doc.Source, field).FirstOrDefault(), Comparer<JToken>.Create((a, b) =>
                    a == null || b == null ? (a == null).CompareTo(b == null) : sign * Store.Compare(a, b)));
            }
            if (_sort.Count == 0)
            {
                hits = hits.ThenByDescending(x => x.Score);
            }
            var all = hits.ToList();
            var page = all.Skip(_from).Take(_size).Select(x => x.Doc).ToList();

            response.Total = all.Count;
            // With Fields set, each document is its source cut to those top-level property names,
            // so a dotted path such as a.b picks no nested value; in Elasticsearch a fields
            // request leaves out _source and puts the values in each hit's fields, so NEST's
            // Documents would not carry them.
            response.Documents = page.Select(d => (_fields == null ? d.Source
                : new JObject(d.Source.Properties().Where(p => _fields.Contains(p.Name)))).ToObject<TResult>(Store.Serializer)).ToList();
            var words = new HashSet<string>(query.Words);
            foreach (Store.Doc doc in page)
            {
                var fragments = new Dictionary<string, List<string>>();
                foreach (var h in _highlights)
                {
                    List<string> marked = Store.Values(doc.Source, h.Field).Select(v => Mark(Store.Text(v), words, h.Pre, h.Post)).Where(m => m != null).ToList();
                    if (marked.Count > 0) fragments[h.Field] = marked;
                }
                if (fragments.Count > 0) response.Highlights[doc.Id] = fragments;
            }
            return response;
        }

        /// <summary>The text with each token the query looks for between the tags, or null when none is there.</summary>
        private static string Mark(string text, HashSet<string> words, string pre, string post)
        {
            var sb = new StringBuilder();
            int pos = 0;
            foreach (int[] span in Store.Spans(text).Where(s => words.Contains(text.Substring(s[0], s[1]).ToLowerInvariant())))
            {
                sb.Append(text, pos, span[0] - pos).Append(pre).Append(text, span[0], span[1]).Append(post);
                pos = span[0] + span[1];
            }
            return pos == 0 ? null : sb.Append(text.Substring(pos)).ToString();
        }
    }

    public class HighlightDescriptor<T> where T : class
    {
        internal List<HighlightFieldDescriptor<T>> Fields = new List<HighlightFieldDescriptor<T>>();

        public HighlightDescriptor<T> OnFields(params Action<HighlightFieldDescriptor<T>>[] fields)
        {
            foreach (var field in fields)
            {
                var d = new HighlightFieldDescriptor<T>();
                field(d);
                Fields.Add(d);
            }
            return this;
        }
    }

    /// <summary>A fragment is one whole value of the field, so there is no boundary to scan for.</summary>
    public class HighlightFieldDescriptor<T> where T : class
    {
        internal string Field, Pre = "<em>", Post = "</em>";

        public HighlightFieldDescriptor<T> PreTags(string tag) { Pre = tag; return this; }

        public HighlightFieldDescriptor<T> PostTags(string tag) { Post = tag; return this; }

        public HighlightFieldDescriptor<T> OnField(string field) { Field = field; return this; }

        public HighlightFieldDescriptor<T> BoundaryMaxSize(int size) { return this; }
    }

    public class TermSuggestDescriptor<T> where T : class
    {
        public TermSuggestDescriptor<T> SuggestMode(SuggestMode mode) { return this; }

        public TermSuggestDescriptor<T> Text(string text) { return this; }

        public TermSuggestDescriptor<T> Size(int size) { return this; }

        public TermSuggestDescriptor<T> OnField(string field) { return this; }
    }

    public class TermFacetDescriptor<T> where T : class
    {
        internal string Field;

        public TermFacetDescriptor<T> OnField(string field) { Field = field; return this; }
    }

    public class DeleteByQueryDescriptor<T> where T : class
    {
        internal BaseQuery QueryValue;
        internal string TypeName;

        public DeleteByQueryDescriptor<T> Query(Func<QueryDescriptor<T>, BaseQuery> query) { QueryValue = query(new QueryDescriptor<T>()); return this; }

        public DeleteByQueryDescriptor<T> Type(string type) { TypeName = type; return this; }
    }

    public class QueryResponse<T>
    {
        internal readonly Dictionary<string, List<FacetItem>> Facets = new Dictionary<string, List<FacetItem>>();

        /// <summary>All hits across pages.</summary>
        public long Total { get; internal set; }

        /// <summary>The hits of the requested page.</summary>
        public IEnumerable<T> Documents { get; internal set; }

        /// <summary>Document id, then field, then its marked fragments.</summary>
        public Dictionary<string, Dictionary<string, List<string>>> Highlights { get; } = new Dictionary<string, Dictionary<string, List<string>>>();

        public IEnumerable<F> FacetItems<F>(string name) where F : FacetItem
        {
            return Facets.ContainsKey(name) ? Facets[name].OfType<F>() : Enumerable.Empty<F>();
        }
    }

    public class FacetItem
    {
        public long Count { get; internal set; }
    }

    public class TermItem : FacetItem
    {
        public string Term { get; internal set; }
    }
}
