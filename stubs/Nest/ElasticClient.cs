// Stand-in for the NEST 1.x client members TALTELIO.Framework's ElasticSearch folder calls (ConnectionSettings,
// ElasticClient: Index, IndexAsync, IndexMany, IndexManyAsync, Search, DeleteByQuery). No Elasticsearch server
// can be had, so the work is done in memory inside the process: one store for every client, documents kept
// per index and type. A document is serialised with Newtonsoft.Json, each property name with its first letter
// lower-cased (FILE_ABST -> fILE_ABST); its id is its "id" property when it has one, else a new one.
// Text is split into lower-case tokens (runs of letters and digits; each CJK character on its own) for
// match, multi_match and highlight; term and terms match a number or a boolean by value, a text whole or
// by one of its tokens; range, sort and facets read whole values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elasticsearch.Net.Connection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Nest
{
    public class ConnectionSettings
    {
        /// <summary>The uri names no server here; requests that name no index go to defaultIndex.</summary>
        public ConnectionSettings(Uri uri, string defaultIndex)
        {
            DefaultIndex = defaultIndex;
        }

        internal string DefaultIndex { get; private set; }
    }

    /// <summary>Answer of an index or delete request.</summary>
    public class Response
    {
        public bool OK { get; internal set; }
        public bool IsValid { get; internal set; }
    }

    public class ElasticClient
    {
        private readonly ConnectionSettings _settings;

        public ElasticClient(ConnectionSettings settings) { _settings = settings; }

        public ElasticClient(ConnectionSettings settings, IConnection connection) { _settings = settings; }

        public Response Index<T>(T model, string index, string type) where T : class
        {
            Store.Put(index, type, model);
            return new Response { OK = true, IsValid = true };
        }

        public Task<Response> IndexAsync<T>(T model, string index, string type) where T : class
        {
            return Task.Run(() => Index(model, index, type));
        }

        public Response IndexMany<T>(IEnumerable<T> objects, string index, string type) where T : class
        {
            foreach (T model in objects)
            {
                Store.Put(index, type, model);
            }
            return new Response { OK = true, IsValid = true };
        }

        public Task<Response> IndexManyAsync<T>(IEnumerable<T> objects, string index, string type) where T : class
        {
            return Task.Run(() => IndexMany(objects, index, type));
        }

        public QueryResponse<TResult> Search<T, TResult>(Func<SearchDescriptor<T>, SearchDescriptor<T>> searchSelector)
            where T : class where TResult : class
        {
            return searchSelector(new SearchDescriptor<T>()).Run<TResult>(_settings.DefaultIndex);
        }

        public QueryResponse<T> Search<T>(Func<SearchDescriptor<T>, SearchDescriptor<T>> searchSelector) where T : class
        {
            return Search<T, T>(searchSelector);
        }

        public Response DeleteByQuery<T>(Func<DeleteByQueryDescriptor<T>, DeleteByQueryDescriptor<T>> selector) where T : class
        {
            var d = selector(new DeleteByQueryDescriptor<T>());
            string type = d.TypeName ?? Store.TypeName(typeof(T));
            lock (Store.Docs)
            {
                Store.Docs.RemoveAll(x => x.Index == _settings.DefaultIndex && x.Type == type && d.QueryValue.Score(x.Source) > 0);
            }
            return new Response { OK = true, IsValid = true };
        }
    }

    /// <summary>The in-process store and the text rules every query shares.</summary>
    internal static class Store
    {
        internal class Doc
        {
            public string Index, Type, Id;
            public JObject Source;
        }

        private class LowerFirstResolver : DefaultContractResolver
        {
            protected override string ResolvePropertyName(string name)
            {
                return name.Length == 0 ? name : char.ToLowerInvariant(name[0]) + name.Substring(1);
            }
        }

        internal static readonly List<Doc> Docs = new List<Doc>();

        private static readonly JsonSerializerSettings Settings =
            new JsonSerializerSettings { ContractResolver = new LowerFirstResolver(), DateParseHandling = DateParseHandling.None };

        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

        internal static string TypeName(Type t)
        {
            return t.Name.ToLowerInvariant();
        }

        internal static void Put(string index, string type, object model)
        {
            // Dates stay strings in their ISO form, so they compare and sort as text.
            var source = JsonConvert.DeserializeObject<JObject>(JsonConvert.SerializeObject(model, Settings), Settings);
            JToken id = source["id"];
            string docId = id != null && id.Type != JTokenType.Null ? Text(id) : Guid.NewGuid().ToString("N");
            lock (Docs)
            {
                Doc doc = Docs.FirstOrDefault(x => x.Index == index && x.Type == type && x.Id == docId);
                if (doc == null)
                {
                    Docs.Add(new Doc { Index = index, Type = type, Id = docId, Source = source });
                }
                else
                {
                    doc.Source = source;
                }
            }
        }

        /// <summary>The documents of an index, of one type or (type null) of all.</summary>
        internal static List<Doc> Find(string index, string type)
        {
            lock (Docs)
            {
                return Docs.Where(x => x.Index == index && (type == null || x.Type == type)).ToList();
            }
        }

        /// <summary>The field's non-null values; an array gives each of its items.</summary>
        internal static IEnumerable<JToken> Values(JObject source, string field)
        {
            JToken v = source[field];
            if (v == null)
            {
                return Enumerable.Empty<JToken>();
            }
            return (v is JArray ? v.Children().ToList() : new List<JToken> { v }).Where(x => x.Type != JTokenType.Null);
        }

        internal static string Text(JToken v)
        {
            return v.Type == JTokenType.String ? (string)v : v.ToString(Formatting.None);
        }

        /// <summary>Numbers compare as numbers, everything else as ordinal text.</summary>
        internal static int Compare(JToken a, JToken b)
        {
            if ((a.Type == JTokenType.Integer || a.Type == JTokenType.Float) && (b.Type == JTokenType.Integer || b.Type == JTokenType.Float))
            {
                return ((double)a).CompareTo((double)b);
            }
            return string.CompareOrdinal(Text(a), Text(b));
        }

        private static bool Cjk(char c)
        {
            return c >= '\u2E80' && c <= '\u9FFF' || c >= '\uF900' && c <= '\uFAFF';
        }

        /// <summary>Token positions: start and length of each run of letters and digits, and of each CJK character.</summary>
        internal static List<int[]> Spans(string text)
        {
            var spans = new List<int[]>();
            int start = -1;
            for (int i = 0; i <= text.Length; i++)
            {
                if (i < text.Length && char.IsLetterOrDigit(text[i]) && !Cjk(text[i]))
                {
                    if (start < 0) start = i;
                    continue;
                }
                if (start >= 0)
                {
                    spans.Add(new[] { start, i - start });
                    start = -1;
                }
                if (i < text.Length && Cjk(text[i]))
                {
                    spans.Add(new[] { i, 1 });
                }
            }
            return spans;
        }

        internal static List<string> Tokens(string text)
        {
            return Spans(text ?? "").Select(s => text.Substring(s[0], s[1]).ToLowerInvariant()).ToList();
        }

        internal static HashSet<string> FieldTokens(JObject source, string field)
        {
            return new HashSet<string>(Values(source, field).SelectMany(v => Tokens(Text(v))));
        }
    }
}
