namespace TALTELIO.Framework.Model
{
    /// <summary>
    /// 通用返回数据
    /// </summary>
    public class CommonDataInfo
    {
        /// <summary>
        /// 返回信息
        /// </summary>
        public MsInfo ms { get; set; }
        /// <summary>
        /// 返回数据
        /// </summary>
        public object list { get; set; }
    }

    /// <summary>
    /// 返回信息
    /// </summary>
    public class MsInfo
    {
        /// <summary>
        /// 返回码：0成功，1失败
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 返回消息
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public int pageCount { get; set; }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int totalCount { get; set; }
        /// <summary>
        /// 当前页
        /// </summary>
        public int curPage { get; set; }
        /// <summary>
        /// 每页条数
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 日志ID
        /// </summary>
        public string logId { get; set; }
        /// <summary>
        /// 执行的方法名
        /// </summary>
        public string methodName { get; set; }
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public string differTime { get; set; }
    }

    /// <summary>
    /// 方法自带状态、消息和分页的返回数据
    /// </summary>
    public class ResponseInfo
    {
        /// <summary>
        /// 状态，即返回码
        /// </summary>
        public int State { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrMsg { get; set; }
        /// <summary>
        /// 数据
        /// </summary>
        public object Data { get; set; }
        /// <summary>
        /// 分页信息
        /// </summary>
        public PageInfo Page { get; set; }
    }
}
