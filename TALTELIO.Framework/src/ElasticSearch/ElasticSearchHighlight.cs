namespace TALTELIO.Framework.ElasticSearch
{
    /// <summary>
    /// 高亮设置类
    /// </summary>
    public class ElasticSearchHighlight
    {
        /// <summary>
        /// 字段名称
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 开始标签
        /// </summary>
        public string PreTags { get; set; }

        /// <summary>
        /// 结束标签
        /// </summary>
        public string PostTags { get; set; }

        /// <summary>
        /// 最大长度
        /// </summary>
        public int MaxSize { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ElasticSearchHighlight() { }
    }
}
