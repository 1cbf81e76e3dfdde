using System.Collections.Generic;

namespace TALTELIO.Framework.ElasticSearch
{
    /// <summary>
    /// 查询字段集合
    /// </summary>
    public class ElasticSearchFields
    {
        /// <summary>
        /// 实例化
        /// </summary>
        public ElasticSearchFields()
        {
            Fields = new List<string>();
        }

        /// <summary>
        /// 字段名称
        /// </summary>
        public List<string> Fields { get; private set; }
    }
}
