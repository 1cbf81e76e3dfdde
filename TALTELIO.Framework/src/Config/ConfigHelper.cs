/*
 * Builds framework settings from the application configuration: a DbProvider chosen by a
 * connection string's provider name, and the absolute path of the SpMapping file.
 */
using System;
using System.Configuration;
using System.IO;
using TALTELIO.Framework.DataAccess;

namespace TALTELIO.Framework.Config
{
    /// <summary>
    /// 框架配置
    /// </summary>
    public static class ConfigHelper
    {
        /// <summary>
        /// 按连接串名称获得数据访问对象，providerName为System.Data.SqlClient时用SqlServer，否则用ODP
        /// </summary>
        public static DbProvider GetDbProvider(string connName)
        {
            // An unknown name gives a null setting and the property access throws; only the exact
            // text System.Data.SqlClient picks SqlDbProvider, and any other provider name falls to
            // OdpDbProvider.
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[connName];
            if (setting.ProviderName == "System.Data.SqlClient")
                return new SqlDbProvider(setting.ConnectionString);
            return new OdpDbProvider(setting.ConnectionString);
        }

        /// <summary>
        /// 静态方法配置文件路径（appSettings的SpMappingFile，相对路径以程序目录为根）
        /// </summary>
        public static string SpMappingFilePath
        {
            get
            {
                // Path.Combine returns an absolute setting unchanged, while the default
                // SpMapping.xml lands in the application base directory.
                string path = TALTELIO.Utils.ConfigHelper.GetAppSettingValue("SpMappingFile", "SpMapping.xml");
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            }
        }
    }
}
