/*
 * Serves the rows of one Oracle query as a list mapped with a DataRowFullInfoFun, and caches the
 * list in HttpRuntime.Cache. GetCacheData returns the cached list if present; otherwise it queries
 * through GetData and stores the result. Nothing here ever invalidates the entry.
 */
using System.Collections.Generic;
using System.Data;
using Oracle.DataAccess.Client;

namespace TALTELIO.Framework.DataAccess
{
    /// <summary>
    /// 基于ODP的依赖关系：缓存查询映射后的数据，没有变更通知
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class OdpDbDependency<T> : DbDependency<T> where T : new()
    {
        /// <summary>
        /// 实例化OdpDbDependency
        /// </summary>
        /// <param name="connString">connString</param>
        /// <param name="sqlText">sql语句</param>
        /// <param name="fun">fun</param>
        public OdpDbDependency(string connString, string sqlText, DataRowFullInfoFun<T> fun)
        {
            SqlText = sqlText;
            // The key is fixed here, so every GetCacheData call on this instance reads and writes
            // the same entry.
            CacheKey = "OdpDbDependency_" + SqlText;
            ConnString = connString;
            Fun = fun;
        }

        /// <summary>
        /// 获得缓存数据
        /// </summary>
        /// <returns></returns>
        public override List<T> GetCacheData()
        {
            List<T> dataList = System.Web.HttpRuntime.Cache[CacheKey] as List<T>;
            if (dataList == null)
            {
                dataList = GetData();
                // The indexer stores the list without expiry or dependency; the cache may still
                // evict it, which only causes a reload on the next call.
                System.Web.HttpRuntime.Cache[CacheKey] = dataList;
            }
            return dataList;
        }

        /// <summary>
        /// 获得数据
        /// </summary>
        /// <returns></returns>
        private List<T> GetData()
        {
            using (OracleConnection conn = new OracleConnection(ConnString))
            using (OracleDataAdapter adapter = new OracleDataAdapter(new OracleCommand(SqlText, conn)))
            {
                DataTable dt = new DataTable();
                // Fill opens and closes the connection itself when it is not already open.
                adapter.Fill(dt);
                return DbManager.DataTableFullInfos(dt, Fun);
            }
        }
    }
}
