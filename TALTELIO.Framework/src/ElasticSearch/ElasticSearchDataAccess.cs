/*
 * Wraps a NEST ElasticClient so callers can page through search hits, read terms-facet counts,
 * index documents and delete by query against the index named by Connection.Database. Every public
 * method builds its own client from Connection. It switches to a Thrift transport when the
 * connection type asks for it. It then fills a fresh request descriptor. Fields, Order and
 * HighLightList are instance state that the query methods read. Set them before calling a query
 * method, because they apply to every later query on the same object until changed.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using Nest;
using Elasticsearch.Net.Connection.Thrift;
using Elasticsearch.Net;
using Elasticsearch.Net.Connection;

namespace TALTELIO.Framework.ElasticSearch
{
    /// <summary>
    /// ElasticSearch数据访问对象
    /// </summary>
    public class ElasticSearchDataAccess
    {
        /// <summary>
        /// ElasticSearch连接
        /// </summary>
        public ElasticSearchConnection Connection { get; private set; }

        /// <summary>
        /// ElasticSearch字段集合
        /// </summary>
        private ElasticSearchFields fields;

        /// <summary>
        /// ElasticSearch排序设置
        /// </summary>
        private ElasticSearchOrder order;

        /// <summary>
        /// Highlight settings that the response and filter methods turn into one highlight field
        /// each. The list starts empty, so no highlight block is sent until items are added. Those
        /// methods check for null, so it may also be set to null.
        /// </summary>
        private List<ElasticSearchHighlight> _highlightList = new List<ElasticSearchHighlight>();

        /// <summary>
        /// ElasticSearch数据访问对象
        /// </summary>
        /// <param name="conn">ElasticSearch连接</param>
        public ElasticSearchDataAccess(ElasticSearchConnection conn)
        {
            // A null connection is rejected here so the later calls to Connection.GetUri() and
            // Connection.ConnType can go ahead without a null check.
            if (conn == null)
            {
                throw new ArgumentNullException("conn 参数不能为空");
            }
            Connection = conn;
        }

        /// <summary>
        /// 查询字段集合
        /// </summary>
        public ElasticSearchFields Fields
        {
            // When this is null or its Fields list is empty, the query methods send no field
            // restriction and the server returns its default document content.
            get
            {
                return fields;
            }
            set
            {
                fields = value;
            }
        }

        /// <summary>
        /// 查询排序设置
        /// </summary>
        public ElasticSearchOrder Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole list, so items added to the old list no longer affect
        /// later queries.
        /// </summary>
        public List<ElasticSearchHighlight> HighLightList
        {
            get
            {
                return _highlightList;
            }
            set
            {
                _highlightList = value;
            }
        }

        /// <summary>
        /// 执行查询
        /// </summary>
        /// <typeparam name="T">返回实体对象类型（默认为：Object类型）</typeparam>
        /// <param name="esQuery">ElasticSearch查询参数</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="pageSize">页面大小</param>
        /// <returns>查询后返回泛型实体对象集合（IEnumerable【T】）</returns>
        public IEnumerable<T> ExecuteQuery<T>(ElasticSearchQuery esQuery, string typeName ,int pageIndex, int pageSize,ref long recordTotal) where T : class
        {
            // typeName is checked first so that a blank type fails before any client or request is
            // built.
            if (string.IsNullOrWhiteSpace(typeName))
            {
                throw new ArgumentNullException("参数 typeName 不能为空");
            }

            // Connection.Database is passed as the client's default index. The search below also
            // names it explicitly through Index(...).
            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            // For Thrift connections the HTTP client just built is replaced with one that uses a
            // ThriftConnection over the same settings. Uri and default index stay unchanged.
            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            // The descriptor is typed as object so that the query, field list and sort can be
            // built without knowing T. T is only used to deserialize the hits.
            var descriptor = new SearchDescriptor<object>();

            if (esQuery == null || esQuery.QueryDescriptor == null)
            {
                descriptor.Query(t => t.MatchAll());
            }
            else
            {
                descriptor.Query(esQuery.QueryDescriptor);
            }

            // Fields.Fields is materialised with ToArray so that the descriptor gets a fixed list
            // of field names.
            if (Fields != null && Fields.Fields.Count() > 0)
            {
                descriptor.Fields(Fields.Fields.ToArray());
            }

            // Sorts are appended in the order SortDict enumerates them, and earlier entries take
            // precedence in the request. Any mode other than Asc, not only an explicit descending
            // one, results in a descending sort.
            if (Order != null && Order.SortDict.Count() > 0)
            {
                foreach (var item in Order.SortDict)
                {
                    if (item.Value == ElasticSearchSortMode.Asc)
                    {
                        descriptor.SortAscending(item.Key);
                    }
                    else
                    {
                        descriptor.SortDescending(item.Key);
                    }
                }
            }
            // pageIndex counts from 1. For example, pageIndex 3 with pageSize 20 gives from = (3 -
            // 1) * 20 = 40, so hits 41 to 60 are returned.
            int from = ((pageIndex - 1) * pageSize);
            // The lambda ignores the descriptor NEST passes in and returns the one prepared above,
            // with paging, index and type added. The first generic argument types the request and
            // the second, T, is what Documents is deserialized into.
            var result = cClient.Search<object, T>(d => descriptor.From(from).Take(pageSize).Index(Connection.Database).Type(typeName));

            // recordTotal receives the server's total hit count for the whole query, not the
            // number of documents on this page. Callers can use it to work out the page count.
            recordTotal = result.Total;
            // Only the deserialized documents are returned. Scores, highlights and other response
            // metadata are dropped.
            return result.Documents;
        }


        /// <summary>
        /// 执行悬浮提示
        /// </summary>
        /// <typeparam name="T">返回实体对象类型（默认为：Object类型）</typeparam>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="pageSize">页面大小</param>
        /// <returns>查询后返回泛型实体对象集合（IEnumerable【T】）</returns>
        public IEnumerable<T> ExecuteSuggest<T>(int pageIndex, int pageSize, ref long recordTotal) where T : class
        {
            // The client is set up the same way as in ExecuteQuery, including the Thrift switch.
            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            var descriptor = new SearchDescriptor<object>();
            // No caller query is accepted, so the hits are always match_all, narrowed only by the
            // Fields and Order set on this object.
            descriptor.Query(t => t.MatchAll());

            if (Fields != null && Fields.Fields.Count() > 0)
            {
                descriptor.Fields(Fields.Fields.ToArray());
            }

            if (Order != null && Order.SortDict.Count() > 0)
            {
                foreach (var item in Order.SortDict)
                {
                    if (item.Value == ElasticSearchSortMode.Asc)
                    {
                        descriptor.SortAscending(item.Key);
                    }
                    else
                    {
                        descriptor.SortDescending(item.Key);
                    }
                }
            }
            int from = ((pageIndex - 1) * pageSize);
            // The request descriptor NEST supplies is replaced with the prepared one, so the
            // suggester and paging below are added to the query, field list and sort already
            // built.
            var result = cClient.Search<object, T>(d =>
            {
                d = descriptor;
                // Adds a term suggester with popular suggest mode, at most 2 suggestions, and
                // fixed text, suggester name and field. The suggestions come back in the
                // response's suggest section, which this method does not read.
                d.SuggestTerm("fILE_NAME_SUGGEST", m =>
                    m.SuggestMode(SuggestMode.Popular)
                    .Text("eth")
                    .Size(2)
                    .OnField("uSER_ID"));
                // No Index or Type is set on this request, unlike ExecuteQuery. Paging uses the
                // same from = (pageIndex - 1) * pageSize rule.
                return d.From(from).Take(pageSize);
            });
            // As in ExecuteQuery, only the hit total and documents are passed back, so callers do
            // not see the suggestion results.
            recordTotal = result.Total;
            return result.Documents;
        }

        /// <summary>
        /// 执行查询分析
        /// </summary>
        /// <typeparam name="T">返回实体对象类型（默认为：Object类型）</typeparam>
        /// <param name="esQuery">ElasticSearch查询参数</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="pageSize">页面大小</param>
        /// <returns>查询后返回泛型实体对象集合（IEnumerable【T】）</returns>
        public Dictionary<string, Dictionary<string, long>> ExecuteQueryFacet<T>(int pageIndex, int pageSize, ElasticSearchQuery esQuery,
            List<string> facetFieldList)
            where T : class
        {
            // Maps each requested facet field to a dictionary of term to document count, for
            // example {"status": {"open": 12, "closed": 3}}.
            Dictionary<string, Dictionary<string, long>> retDict = new Dictionary<string, Dictionary<string, long>>();

            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            var descriptor = new SearchDescriptor<object>();
            if (Fields != null && Fields.Fields.Count() > 0)
            {
                descriptor.Fields(Fields.Fields.ToArray());
            }
            // This search uses the single-type Search<T> overload and builds its request inside
            // the lambda. Its hit window is fixed at from 0 and size 10, whatever paging values
            // are passed in.
            var result = cClient.Search<T>(x =>
            {
                SearchDescriptor<T> serd = x;
                // A missing query falls back to match_all, so every document of the type is counted.
                if (esQuery == null || esQuery.QueryDescriptor == null)
                {
                    serd.From(0).Size(10).Query(t => t.MatchAll());
                }
                else
                {
                    serd.From(0).Size(10).Query(esQuery.QueryDescriptor);
                }
                // One terms facet is added per field name, and the facet is named after its field
                // so it can be looked up by that name below. A null facetFieldList throws here.
                foreach (string item in facetFieldList)
                {
                    // Each facet lambda captures the loop variable item. Its value is the field
                    // name for that pass of the loop.
                    serd.FacetTerm(t => t.OnField(item), null);
                }
                return serd;
            });

            // Reading results in the same order as facetFieldList gives the returned dictionary
            // the same keys as the list. If a field name appears twice, retDict.Add throws
            // ArgumentException.
            foreach (string item in facetFieldList)
            {
                // The facet is read back by the same name it was registered under, which is the
                // field name.
                System.Collections.Generic.IEnumerable<Nest.FacetItem> facet = result.FacetItems<FacetItem>(item);
                Dictionary<string, long> itemDict = new Dictionary<string, long>();
                foreach (var f in facet)
                {
                    // The as cast yields null for a facet item that is not a TermItem. The next
                    // line then dereferences it.
                    var term = f as TermItem;
                    // Terms within one facet are added with Add, so a term repeated in a facet's
                    // entries would throw ArgumentException.
                    itemDict.Add(term.Term, term.Count);                    
                }
                // Every field in the list gets an entry, even when its facet returned no terms, in
                // which case the inner dictionary is empty.
                retDict.Add(item, itemDict);
            }
            return retDict;
        }

        /// <summary>
        /// 执行查询响应编辑
        /// </summary>
        /// <typeparam name="T">返回实体对象类型（默认为：Object类型）</typeparam>
        /// <param name="esQuery">ElasticSearch查询参数</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="pageSize">页面大小</param>
        /// <returns>查询后返回响应编辑对象（QueryResponse【T】）</returns>
        public QueryResponse<T> ExecuteQueryResponse<T>(ElasticSearchQuery esQuery, string typeName, int pageIndex, int pageSize, ref long recordTotal) where T : class
        {
            // Apart from adding highlighting and returning the full response, this method builds
            // its request the same way as ExecuteQuery.
            if (string.IsNullOrWhiteSpace(typeName))
            {
                throw new ArgumentNullException("参数 typeName 不能为空");
            }

            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            var descriptor = new SearchDescriptor<object>();

            if (esQuery == null || esQuery.QueryDescriptor == null)
            {
                descriptor.Query(t => t.MatchAll());
            }
            else
            {
                descriptor.Query(esQuery.QueryDescriptor);
            }

            if(Fields != null && Fields.Fields.Count() >0)
            {
                descriptor.Fields(Fields.Fields.ToArray());
            }

            if (Order != null && Order.SortDict.Count() > 0)
            {
                foreach (var item in Order.SortDict)
                {
                    if (item.Value == ElasticSearchSortMode.Asc)
                    {
                        descriptor.SortAscending(item.Key);
                    }
                    else
                    {
                        descriptor.SortDescending(item.Key);
                    }
                }
            }

            int from = ((pageIndex - 1) * pageSize);
            // The prepared descriptor replaces the one NEST supplies, so the highlight block is
            // added to the query, field and sort settings already set.
            var result = cClient.Search<object, T>(d =>
                {
                    d = descriptor;
                    // The highlight block is sent only when at least one ElasticSearchHighlight is
                    // present. Otherwise the request has no highlight section.
                    if (_highlightList != null && _highlightList.Count() > 0)
                    {
                        // One field action is built per highlight item, and all of them are passed
                        // together to OnFields.
                        List<Action<HighlightFieldDescriptor<object>>> highLights =
                        new List<Action<HighlightFieldDescriptor<object>>>();
                        foreach (var newHigh in _highlightList)
                        {
                            // Each action copies one item's pre and post tags, field name and
                            // MaxSize. MaxSize becomes the highlighter's boundary max size.
                            highLights.Add(h => h.PreTags(newHigh.PreTags)
                                .PostTags(newHigh.PostTags)
                                .OnField(newHigh.FieldName)
                                .BoundaryMaxSize(newHigh.MaxSize));
                        }
                        d.Highlight(h => h.OnFields(highLights.ToArray()));
                    }
                    // Paging is the same as in ExecuteQuery: pageIndex 2 with pageSize 10 gives
                    // from 10, returning hits 11 to 20.
                    return d.From(from).Take(pageSize).Index(Connection.Database).Type(typeName);
                });
            recordTotal = result.Total;
            // The full response is returned rather than just the documents, so callers can read
            // highlights and other metadata. The cast assumes the response NEST returns is a
            // QueryResponse<T> at runtime; any other concrete type would throw
            // InvalidCastException.
            return (QueryResponse<T>)result;
        }

        /// <summary>
        /// 执行查询响应编辑
        /// </summary>
        /// <typeparam name="T">返回实体对象类型（默认为：Object类型）</typeparam>
        /// <param name="esFilter">ElasticSearchFilter过滤器参数</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="pageSize">页面大小</param>
        /// <returns>查询后返回响应编辑对象（QueryResponse【T】）</returns>
        public QueryResponse<T> ExecuteFilterResponse<T>(ElasticSearchFilter esFilter, string typeName, int pageIndex, int pageSize, ref long recordTotal)
            where T : class, new()
        {
            if (string.IsNullOrWhiteSpace(typeName))
            {
                throw new ArgumentNullException("参数 typeName 不能为空");
            }

            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            var descriptor = new SearchDescriptor<object>();

            // This variant sets the request's filter instead of its query. Without a filter
            // descriptor it falls back to a match_all filter, so every document of typeName
            // qualifies.
            if (esFilter == null || esFilter.FilterDescriptor == null)
            {
                descriptor.Filter(t => t.MatchAll());
            }
            else
            {
                descriptor.Filter(esFilter.FilterDescriptor);
            }

            if (Fields != null && Fields.Fields.Count() > 0)
            {
                descriptor.Fields(Fields.Fields.ToArray());
            }

            if (Order != null && Order.SortDict.Count() > 0)
            {
                foreach (var item in Order.SortDict)
                {
                    if (item.Value == ElasticSearchSortMode.Asc)
                    {
                        descriptor.SortAscending(item.Key);
                    }
                    else
                    {
                        descriptor.SortDescending(item.Key);
                    }
                }
            }

            int from = ((pageIndex - 1) * pageSize);
            // From here on the request is built as in ExecuteQueryResponse: highlights when
            // present, then paging, index and type.
            var result = cClient.Search<object, T>(d =>
            {
                d = descriptor;
                if (_highlightList != null && _highlightList.Count() > 0)
                {
                    List<Action<HighlightFieldDescriptor<object>>> highLights =
                    new List<Action<HighlightFieldDescriptor<object>>>();
                    foreach (var newHigh in _highlightList)
                    {
                        highLights.Add(h => h.PreTags(newHigh.PreTags)
                            .PostTags(newHigh.PostTags)
                            .OnField(newHigh.FieldName)
                            .BoundaryMaxSize(newHigh.MaxSize));
                    }
                    d.Highlight(h => h.OnFields(highLights.ToArray()));
                }
                return d.From(from).Take(pageSize).Index(Connection.Database).Type(typeName);
            });
            recordTotal = result.Total;
            // As in ExecuteQueryResponse, the result is cast to QueryResponse<T>, so the concrete
            // response type must match.
            return (QueryResponse<T>)result;
        }

        /// <summary>
        /// 执行过滤器查询响应编辑
        /// </summary>
        /// <typeparam name="T">返回实体对象类型（默认为：Object类型）</typeparam>
        /// <param name="esFilter">ElasticSearchFilter过滤器参数</param>
        /// <param name="typeName">类型名称</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="pageSize">页面大小</param>
        /// <returns>查询后返回泛型实体对象集合（IEnumerable【T】）</returns>
        public IEnumerable<T> ExecuteFilter<T>(ElasticSearchFilter esFilter, string typeName, int pageIndex, int pageSize, ref long recordTotal)
            where T : class, new()
        {
            if (string.IsNullOrWhiteSpace(typeName))
            {
                throw new ArgumentNullException("参数 typeName 不能为空");
            }

            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            var descriptor = new SearchDescriptor<object>();

            // The filter and match_all fallback follow ExecuteFilterResponse. This method differs
            // only in what it returns.
            if (esFilter == null || esFilter.FilterDescriptor == null)
            {
                descriptor.Filter(t => t.MatchAll());
            }
            else
            {
                descriptor.Filter(esFilter.FilterDescriptor);
            }

            if (Fields != null && Fields.Fields.Count() > 0)
            {
                descriptor.Fields(Fields.Fields.ToArray());
            }

            if (Order != null && Order.SortDict.Count() > 0)
            {
                foreach (var item in Order.SortDict)
                {
                    if (item.Value == ElasticSearchSortMode.Asc)
                    {
                        descriptor.SortAscending(item.Key);
                    }
                    else
                    {
                        descriptor.SortDescending(item.Key);
                    }
                }
            }

            int from = ((pageIndex - 1) * pageSize);
            // The prepared descriptor replaces the one NEST supplies. Highlights are still added
            // to the request, but only Documents is returned below, so callers do not see them.
            var result = cClient.Search<object, T>(d =>
            {
                d = descriptor;
                if (_highlightList != null && _highlightList.Count() > 0)
                {
                    List<Action<HighlightFieldDescriptor<object>>> highLights =
                    new List<Action<HighlightFieldDescriptor<object>>>();
                    foreach (var high in _highlightList)
                    {
                        highLights.Add(h => h.PreTags(high.PreTags)
                            .PostTags(high.PostTags)
                            .OnField(high.FieldName)
                            .BoundaryMaxSize(high.MaxSize));
                    }
                    d.Highlight(h => h.OnFields(highLights.ToArray()));
                }
                return d.From(from).Take(pageSize).Index(Connection.Database).Type(typeName);
            });
            recordTotal = result.Total;
            // recordTotal is the total number of matching documents, while the returned sequence
            // holds at most pageSize of them.
            return result.Documents;
        }

        /// <summary>
        /// 创建索引（一次性创建多条，并指定类型）
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="indexItemList">集合</param>
        /// <param name="index">索引</param>
        /// <param name="type">类型</param>
        public void IndexMany<T>(IEnumerable<T> indexItemList, string index, string type) where T : class, new()
        {
            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            // The bulk response is assigned but never read, so callers get no signal of per-item
            // success or failure from this method.
            var response = cClient.IndexMany<T>(indexItemList, index, type);        
        }

        /// <summary>
        /// 创建索引异步（一次性创建多条，并指定类型）
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="indexItemList">集合</param>
        /// <param name="index">索引</param>
        /// <param name="type">类型</param>
        public System.Threading.Tasks.Task IndexManyAsync<T>(IEnumerable<T> indexItemList,string index ,string type) where T : class ,new()
        {
            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            // The task is returned without being awaited, so any bulk errors surface only to a
            // caller that awaits or inspects it.
            return cClient.IndexManyAsync<T>(indexItemList, index, type);            
        }

        /// <summary>
        /// 创建索引异步（自动对应类型数据和对应的索引）
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="model">实体</param>
        /// <param name="index">索引</param>
        /// <param name="type">类型</param>
        public System.Threading.Tasks.Task IndexAsync<T>(T model, string index ,string type) where T : class, new()
        {
            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            // As with IndexManyAsync, the task is handed back unobserved. The response is only
            // available to callers that await it.
            return cClient.IndexAsync<T>(model, index, type);
        }

        /// <summary>
        /// 创建索引（自动对应类型数据和对应的索引）
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="model">实体</param>
        /// <param name="index">索引</param>
        /// <param name="type">类型</param>
        public bool Index<T>(T model, string index, string type) where T : class, new()
        {
            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            var response = cClient.Index<T>(model, index, type);
            // The result is the response's OK flag, so callers get a single true or false and no
            // error details.
            return response.OK;
        }

        /// <summary>
        /// 删除索引
        /// </summary>
        /// <param name="esQuery"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool Delete(ElasticSearchQuery esQuery, string type)
        {
            if (string.IsNullOrWhiteSpace(type))
            {
                throw new ArgumentNullException("参数 type 不能为空");
            }

            var settings = new ConnectionSettings(new Uri(Connection.GetUri()), Connection.Database);
            var cClient = new ElasticClient(settings);

            if (Connection.ConnType == TALTELIO.Framework.ElasticSearch.ConnectionType.Thrift)
            {
                cClient = new ElasticClient(settings, new ThriftConnection(settings));
            }
            var descriptor = new DeleteByQueryDescriptor<object>();
            // A delete needs an explicit query. With a null query or descriptor, false is returned
            // without contacting the server, so an unconditional delete of the whole type cannot
            // happen through this path.
            if (esQuery == null || esQuery.QueryDescriptor == null)
            {
                return false;
            }
            else
            {
                // The lambda ignores its argument and returns the caller's query descriptor, so
                // the caller's query is used unchanged as the delete condition.
                descriptor.Query(f => esQuery.QueryDescriptor);
                // Only the document type is set on this request. No index is named here, unlike
                // the search methods.
                var response = cClient.DeleteByQuery<object>(f => descriptor.Type(type));
                // IsValid reports whether the delete request succeeded. It does not say how many
                // documents were removed.
                return response.IsValid;
            }
        }
    }
}
