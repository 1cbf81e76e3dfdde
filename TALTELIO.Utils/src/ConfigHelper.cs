/*
 * Reads appSettings values, with an overload that substitutes a default for a missing key.
 */
using System.Configuration;

namespace TALTELIO.Utils
{
    /// <summary>
    /// 配置辅助类
    /// </summary>
    public static class ConfigHelper
    {
        /// <summary>
        /// 读取appSettings配置，不存在时返回null
        /// </summary>
        public static string GetAppSettingValue(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }

        /// <summary>
        /// 读取appSettings配置，不存在时返回默认值
        /// </summary>
        public static string GetAppSettingValue(string name, string defaultValue)
        {
            // Only a missing key falls back; a key present with an empty value is returned as is.
            return GetAppSettingValue(name) ?? defaultValue;
        }
    }
}
