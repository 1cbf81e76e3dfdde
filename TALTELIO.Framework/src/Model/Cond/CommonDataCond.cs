using System.Collections.Generic;
using Newtonsoft.Json;
using TALTELIO.Utils;

namespace TALTELIO.Framework.Model.Cond
{
    /// <summary>
    /// 通用请求条件
    /// </summary>
    public class CommonDataCond
    {
        /// <summary>
        /// 请求信息
        /// </summary>
        public WsCond ws { get; set; }

        /// <summary>
        /// 请求参数，Json对象读为Dictionary&lt;string, object&gt;，没有时为空字典
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DictionaryObjectConverter))]
        public object cond { get; set; } = new Dictionary<string, object>();
    }

    /// <summary>
    /// 请求信息
    /// </summary>
    public class WsCond
    {
        /// <summary>
        /// 服务ID
        /// </summary>
        public string wsId { get; set; }
        /// <summary>
        /// 日志ID
        /// </summary>
        public string logId { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public string userId { get; set; }
        /// <summary>
        /// 排序列
        /// </summary>
        public string sortField { get; set; }
        /// <summary>
        /// 排序方式
        /// </summary>
        public int sortRule { get; set; }
        /// <summary>
        /// 当前页
        /// </summary>
        public int curPage { get; set; }
        /// <summary>
        /// 每页条数
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 调用时间
        /// </summary>
        public string callDatetime { get; set; }
        /// <summary>
        /// 调用方IP
        /// </summary>
        public string ipAddr { get; set; }
        /// <summary>
        /// 供应商ID
        /// </summary>
        public string supplierId { get; set; }
    }
}
