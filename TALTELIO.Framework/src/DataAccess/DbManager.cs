/*
 * Runs DbCmdHelper commands and maps their results. Every call opens its own connection through
 * Exec and builds the command with CreateCommand, which lets the provider attach parameters. Both
 * are disposed when the call ends, so results (a filled DataSet, a count, a scalar) are fully read
 * before returning. The row-mapping methods all go through ExecDataSet and read only the first
 * table, while ExecTrans runs several DbCmdInfo objects on one connection in a single transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TALTELIO.Framework.Model;
using TALTELIO.Utils;

namespace TALTELIO.Framework.DataAccess
{
    /// <summary>
    /// 数据库执行管理类
    /// </summary>
    public static class DbManager
    {
        /// <summary>
        /// 创建命令并取得参数
        /// </summary>
        private static IDbCommand CreateCommand(DbProvider provider, IDbConnection conn, IDbTransaction tran, DbCmdInfo info)
        {
            IDbCommand cmd = provider.CreateCommand();
            cmd.Connection = conn;
            cmd.Transaction = tran;
            cmd.CommandText = info.SqlText;
            cmd.CommandType = info.CommandType;
            cmd.CommandTimeout = provider.CommandTimeout;
            // Parameters are attached last, after the connection and command type are set;
            // SqlDbProvider queries the server here for stored procedures, so the connection must
            // already be open.
            provider.DeriveParameters(cmd, info);
            return cmd;
        }

        /// <summary>
        /// 打开连接执行
        /// </summary>
        private static R Exec<R>(DbCmdHelper helper, Func<IDbCommand, R> fun)
        {
            using (IDbConnection conn = helper.Provider.CreateConnection())
            {
                conn.ConnectionString = helper.Provider.ConnString;
                conn.Open();
                using (IDbCommand cmd = CreateCommand(helper.Provider, conn, null, helper.DbCmdInfo))
                {
                    return fun(cmd);
                }
            }
        }

        /// <summary>
        /// 执行并返回影响行数
        /// </summary>
        public static int ExecNonQuery(DbCmdHelper helper)
        {
            int re = Exec(helper, cmd => cmd.ExecuteNonQuery());
            helper.DbCmdInfo.ExecuteNonQuery = re;
            return re;
        }

        /// <summary>
        /// 执行并返回第一行第一列
        /// </summary>
        public static object ExecScalar(DbCmdHelper helper)
        {
            return Exec(helper, cmd => cmd.ExecuteScalar());
        }

        /// <summary>
        /// 执行并返回DataSet
        /// </summary>
        public static DataSet ExecDataSet(DbCmdHelper helper)
        {
            return Exec(helper, cmd =>
            {
                IDbDataAdapter adapter = helper.Provider.CreateDataAdapter();
                adapter.SelectCommand = cmd;
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            });
        }

        /// <summary>
        /// 取第一张表的第一条数据，没有数据时返回默认值
        /// </summary>
        public static T GetInfo<T>(DbCmdHelper helper, DataRowFullInfoFun<T> fun)
        {
            return GetInfo<T>(helper, (out T model, DataRow row, DataSet dataSet) => fun(out model, row));
        }

        /// <summary>
        /// 取第一张表的第一条数据，委托可使用整个DataSet，没有数据时返回默认值
        /// </summary>
        public static T GetInfo<T>(DbCmdHelper helper, DataSetRowFullInfoFun<T> fun)
        {
            DataSet ds = ExecDataSet(helper);
            T model = default(T);
            // Only the first row of the first table is mapped; with no table or no rows the
            // delegate is not called and default(T) is returned, which is null for classes.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                fun(out model, ds.Tables[0].Rows[0], ds);
            return model;
        }

        /// <summary>
        /// 取第一张表的全部数据
        /// </summary>
        public static List<T> GetInfoList<T>(DbCmdHelper helper, DataRowFullInfoFun<T> fun)
        {
            DataSet ds = ExecDataSet(helper);
            // No table gives an empty list, not null.
            return ds.Tables.Count > 0 ? DataTableFullInfos(ds.Tables[0], fun) : new List<T>();
        }

        /// <summary>
        /// 分页取数据
        /// </summary>
        public static List<T> GetPageInfos<T>(DbCmdHelper helper, PageInfo page, DataRowFullInfoFun<T> fun)
        {
            // 命令还没有分页参数时（如按映射调用的存储过程），在前面加上分页参数并填入page
            if (!helper.DbCmdInfo.Params.Exists(p => p.ParameterName == helper.Provider.ParamPrefix + DbCmdHelper.RecordsParam))
            {
                // The check compares names against ParamPrefix plus records, so it matches the
                // name as the provider creates it. The five paging parameters go in front in the
                // order SetParamValues expects: a fresh OrderInfo fills sortfield and sortrule,
                // page fills curpage and pagesize, and records is skipped. The command's own
                // parameters keep their values.
                helper.DbCmdInfo.Params.InsertRange(0, DbCmdHelper.CreateParameters(helper.Provider, true));
                helper.SetParamValues(new OrderInfo(), page);
            }
            return DataTableFullInfos(ExecutePageDataTable(helper, page), fun);
        }

        /// <summary>
        /// 分页取数据，由输出参数records填写总记录数和总页数
        /// </summary>
        public static DataTable ExecutePageDataTable(DbCmdHelper helper, PageInfo page)
        {
            DataSet ds = ExecDataSet(helper);
            // records is read after execution; SqlDbProvider replaces non-input parameters in
            // DbCmdInfo with the command's own ones, which is where the value is found.
            page.Records = ParseHelper.Parse<int>(helper.DbCmdInfo.GetReturnOrOutParamValue(helper.Provider, DbCmdHelper.RecordsParam));
            // Rounds up: 23 records at 10 per page give (23 + 9) / 10 = 3 pages, and a page size
            // of 0 or less gives 0 pages.
            page.TotalPage = page.PageSize > 0 ? (page.Records + page.PageSize - 1) / page.PageSize : 0;
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// DataTable转为实体列表
        /// </summary>
        public static List<T> DataTableFullInfos<T>(DataTable dt, DataRowFullInfoFun<T> fun)
        {
            var list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                T model;
                fun(out model, row);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 在一个事务中执行多个命令，全部成功返回true，否则回滚返回false
        /// </summary>
        public static bool ExecTrans(DbProvider provider, params DbCmdInfo[] cmdInfos)
        {
            using (IDbConnection conn = provider.CreateConnection())
            {
                conn.ConnectionString = provider.ConnString;
                conn.Open();
                // Opening the connection happens outside the try, so its failures propagate
                // instead of returning false.
                IDbTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (DbCmdInfo info in cmdInfos)
                    {
                        using (IDbCommand cmd = CreateCommand(provider, conn, tran, info))
                        {
                            // Each count is stored on its DbCmdInfo as soon as the command runs,
                            // so after a rollback the earlier infos still hold counts for work
                            // that was undone.
                            info.ExecuteNonQuery = cmd.ExecuteNonQuery();
                        }
                    }
                    tran.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    // Any failure rolls back all commands, logs the exception and returns false
                    // instead of throwing; an empty cmdInfos commits nothing and returns true.
                    tran.Rollback();
                    LogHelper.WriteLog(LogType.ErrorLog, "DbManager.ExecTrans 事务回滚：" + ex);
                    return false;
                }
            }
        }
    }
}
