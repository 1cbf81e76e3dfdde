/*
 * Reads the sync job's settings once into static read-only fields: a database provider, a supplier
 * ID and three directory paths. Each string setting is looked up by key and passed a literal
 * default. Other classes read the fields directly, for example to open the database.
 */
using TALTELIO.Framework.DataAccess;
using TALTELIO.Framework.Config;
using TALTELIO.Utils;

namespace TALTELIO.Belraro.DataSync.Biz
{
    public class DataSyncConfig
    {
        /// <summary>
        /// 唐懂数据库
        /// </summary>
        public static readonly DbProvider BelraroDbProvider;
        /// <summary>
        /// 供应商ID
        /// </summary>
        public static readonly string SupplierId;
        /// <summary>
        /// 根目录
        /// </summary>
        public static readonly string RootDirectoryPath;
        /// <summary>
        /// 查找xmk文件索引目录 
        /// </summary>
        public static readonly string TALTELIOFileIndexPath;
        /// <summary>
        /// 查找团队文件索引目录
        /// </summary>
        public static readonly string TeamFileIndexPath;

        /// <summary>
        /// Runs once, before the first use of any field. If a lookup throws here, every later
        /// access to the class fails with a TypeInitializationException.
        /// </summary>
        static DataSyncConfig()
        {
            // Unlike the string settings, this lookup is given no literal default.
            BelraroDbProvider = TALTELIO.Framework.Config.ConfigHelper.GetDbProvider("BelraroDbConn");

            SupplierId = TALTELIO.Utils.ConfigHelper.GetAppSettingValue("SupplierId", "[TALTELIO-]");

            RootDirectoryPath = TALTELIO.Utils.ConfigHelper.GetAppSettingValue("rootDirectory", @"D:\BelraRoDoc\");
            TALTELIOFileIndexPath = TALTELIO.Utils.ConfigHelper.GetAppSettingValue("xmkfileindexPath", @"d:\belraro\xmkfileindex_tmp");
            TeamFileIndexPath = TALTELIO.Utils.ConfigHelper.GetAppSettingValue("teamfileindexPath", @"d:\belraro\teamfileindex");
            
        }

    }
}
