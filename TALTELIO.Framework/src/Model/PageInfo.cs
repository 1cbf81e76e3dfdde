namespace TALTELIO.Framework.Model
{
    /// <summary>
    /// 分页信息
    /// </summary>
    public class PageInfo
    {
        /// <summary>
        /// 当前页
        /// </summary>
        public int CurrentPage { get; set; }
        /// <summary>
        /// 每页条数
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int Records { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public int TotalPage { get; set; }
    }

    /// <summary>
    /// 排序信息
    /// </summary>
    public class OrderInfo
    {
        /// <summary>
        /// 排序列
        /// </summary>
        public string ColName { get; set; }
        /// <summary>
        /// 排序方式
        /// </summary>
        public string Sort { get; set; }
    }
}
