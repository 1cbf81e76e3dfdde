/*
 * Describes one database command: the provider plus a DbCmdInfo holding the SQL text and its
 * parameter list. Static CreateParameters builds the list, optionally led by five paging
 * parameters. SetParamValues then fills the list by position, so the values must be passed in the
 * list's order. DbManager executes the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TALTELIO.Framework.Model;

namespace TALTELIO.Framework.DataAccess
{
    /// <summary>
    /// 由DataRow填充实体的委托
    /// </summary>
    public delegate void DataRowFullInfoFun<T>(out T model, DataRow row);

    /// <summary>
    /// 由DataRow及其所在DataSet填充实体的委托
    /// </summary>
    public delegate void DataSetRowFullInfoFun<T>(out T model, DataRow row, DataSet dataSet);

    /// <summary>
    /// 数据库命令辅助类
    /// </summary>
    public class DbCmdHelper
    {
        /// <summary>
        /// 分页参数名：排序列、排序方式、当前页、每页条数、总记录数（输出）
        /// </summary>
        public const string SortFieldParam = "sortfield", SortRuleParam = "sortrule", CurPageParam = "curpage",
            PageSizeParam = "pagesize", RecordsParam = "records";

        /// <summary>
        /// 实例化DbCmdHelper，默认为存储过程
        /// </summary>
        /// <param name="provider">数据访问对象</param>
        /// <param name="sqlText">sql语句或存储过程名</param>
        /// <param name="getDbParamsFun">获得参数的委托</param>
        public DbCmdHelper(DbProvider provider, string sqlText, GetDbParamsFun getDbParamsFun = null)
        {
            Provider = provider;
            // The parameter delegate runs once, here, so the list is fixed at construction;
            // DbManager.GetPageInfos may still insert into it later.
            DbCmdInfo = new DbCmdInfo(sqlText, getDbParamsFun == null ? null : getDbParamsFun());
        }

        /// <summary>
        /// 数据访问对象
        /// </summary>
        public DbProvider Provider { get; private set; }

        /// <summary>
        /// 命令信息
        /// </summary>
        public DbCmdInfo DbCmdInfo { get; private set; }

        /// <summary>
        /// 按参数顺序赋值；OrderInfo占排序列和排序方式，PageInfo占当前页和每页条数并跳过总记录数
        /// </summary>
        public void SetParamValues(params object[] values)
        {
            // Values map to parameters by position, with j counting the parameters consumed. With
            // the paging list [sortfield, sortrule, curpage, pagesize, records, name], passing
            // (order, page, "x") fills positions 0 and 1 from order and 2 and 3 from page, skips
            // 4, and puts "x" at 5. More values than parameters makes the list indexer throw;
            // fewer values leave the remaining parameters untouched.
            List<IDbDataParameter> ps = DbCmdInfo.Params;
            int j = 0;
            foreach (object value in values)
            {
                if (value is OrderInfo)
                {
                    ps[j++].Value = (object)((OrderInfo)value).ColName ?? DBNull.Value;
                    ps[j++].Value = (object)((OrderInfo)value).Sort ?? DBNull.Value;
                }
                else if (value is PageInfo)
                {
                    ps[j++].Value = ((PageInfo)value).CurrentPage;
                    ps[j++].Value = ((PageInfo)value).PageSize;
                    // records is an output parameter, so no value is written to it.
                    j++;
                }
                else
                {
                    // null becomes DBNull.Value so that the parameter is sent as a database null.
                    ps[j++].Value = value ?? DBNull.Value;
                }
            }
        }

        /// <summary>
        /// 按名称创建输入参数
        /// </summary>
        public static List<IDbDataParameter> CreateParameters(DbProvider provider, params string[] names)
        {
            return CreateParameters(provider, false, names);
        }

        /// <summary>
        /// 按名称创建输入参数，paging为true时在前面加上排序和分页参数
        /// </summary>
        public static List<IDbDataParameter> CreateParameters(DbProvider provider, bool paging, params string[] names)
        {
            var list = new List<IDbDataParameter>();
            if (paging)
            {
                list.Add(provider.CreateParameter(SortFieldParam));
                list.Add(provider.CreateParameter(SortRuleParam));
                list.Add(provider.CreateParameter(CurPageParam));
                list.Add(provider.CreateParameter(PageSizeParam));
                // Only records is an output, typed Int64; DbManager.ExecutePageDataTable reads it
                // after execution.
                list.Add(provider.CreateParameter(RecordsParam, ParameterDirection.Output, DbType.Int64));
            }
            foreach (string name in names)
                list.Add(provider.CreateParameter(name));
            return list;
        }
    }
}
