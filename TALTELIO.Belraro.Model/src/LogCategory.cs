namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// LogCategory:日志类别
    /// </summary>
    public enum LogCategory
    {
        /// <summary>
        /// 系统级日志
        /// </summary>
        System = 0,
        /// <summary>
        /// 记录查询日志
        /// </summary>
        Search = 1,
        /// <summary>
        /// 数据管理/业务法日志
        /// </summary>
        DataManage = 2
    }
    /// <summary>
    /// Values rise with severity, so a threshold compare such as priority &gt;= Info also keeps
    /// Error.
    /// </summary>
    public enum LogPriority
    {
        /// <summary>
        /// 调试日志
        /// </summary>
        Debug = 0,
        Info = 1,
        Error = 2
    }
    /// <summary>
    /// The numbers may be stored or compared as integers, so keep existing values when adding
    /// members.
    /// </summary>
    public enum TreeType
    {
        Target = 0,
        Business = 1,
        TALTELIO = 2
    }
}
