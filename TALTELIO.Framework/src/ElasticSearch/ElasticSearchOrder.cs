/*
 * Collects sort fields and their directions for a search query through chainable calls. Each field
 * name appears at most once, so adding a field again only changes its direction.
 */
using System.Collections.Generic;
using Elasticsearch.Net;
using TALTELIO.Framework.Config;
using TALTELIO.Utils;
using TALTELIO.Framework.Model;
using Nest;
using Elasticsearch.Net.Connection;

namespace TALTELIO.Framework.ElasticSearch
{
    /// <summary>
    /// 排序方式
    /// </summary>
    public class ElasticSearchOrder
    {
        /// <summary>
        /// 实例化
        /// </summary>
        public ElasticSearchOrder()
        {
            SortDict = new Dictionary<string, ElasticSearchSortMode>();
        }

        /// <summary>
        /// 排序字段
        /// </summary>
        public IDictionary<string, ElasticSearchSortMode> SortDict { get; private set; }

        /// <summary>
        /// 按指定的Field升序排列
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <returns></returns>
        public ElasticSearchOrder AddAscending(string fieldName)
        {
            // Assigning through the indexer replaces any earlier entry. For example,
            // AddAscending("date").AddDescending("date") leaves date sorted descending. Returning
            // this allows the chaining.
            SortDict[fieldName] = ElasticSearchSortMode.Asc;
            return this;
        }
        /// <summary>
        /// 按指定的Field降序排列
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <returns></returns>
        public ElasticSearchOrder AddDescending(string fieldName)
        {
            SortDict[fieldName] = ElasticSearchSortMode.Desc;
            return this;
        }
    }
}
