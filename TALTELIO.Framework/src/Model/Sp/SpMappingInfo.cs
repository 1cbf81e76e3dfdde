using System.Collections.Generic;

namespace TALTELIO.Framework.Model.Sp
{
    /// <summary>
    /// 静态方法配置：类型名（"类全名, 程序集名"） → wsId → 方法名
    /// </summary>
    public class SpMappingInfo
    {
        /// <summary>
        /// 配置的类及其方法
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Classes { get; } = new Dictionary<string, Dictionary<string, string>>();
    }
}
