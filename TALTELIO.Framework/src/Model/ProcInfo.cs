using System.Collections.Generic;

namespace TALTELIO.Framework.Model
{
    /// <summary>
    /// wsId对应的存储过程
    /// </summary>
    public class ProcInfo
    {
        /// <summary>
        /// 存储过程名
        /// </summary>
        public string ProcName { get; set; }
        /// <summary>
        /// 返回类型
        /// </summary>
        public ProcType ProcType { get; set; }
        /// <summary>
        /// 多个存储过程时，取请求参数中该键下的字典作为参数
        /// </summary>
        public string ParaKey { get; set; }
        /// <summary>
        /// 数据库连接名
        /// </summary>
        public string DbConn { get; set; }
        /// <summary>
        /// Model类型时各结果表的名称，以逗号分隔
        /// </summary>
        public string ListName { get; set; }
        /// <summary>
        /// 参数值
        /// </summary>
        public Dictionary<string, object> ParaValueDict { get; set; }
    }

    /// <summary>
    /// 存储过程返回类型
    /// </summary>
    public enum ProcType
    {
        /// <summary>
        /// 单条数据
        /// </summary>
        Model,
        /// <summary>
        /// 分页列表
        /// </summary>
        PageList,
        /// <summary>
        /// 列表
        /// </summary>
        List,
        /// <summary>
        /// 影响行数
        /// </summary>
        NonQuery
    }
}
