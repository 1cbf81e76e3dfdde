/*
 * Describes one database command: its text, its command type (a stored procedure unless given),
 * its parameters and a stored affected-row count. After execution it can report return and output
 * parameter values by name. Those values are gathered once into a case-insensitive dictionary on
 * the first lookup and served from that dictionary afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TALTELIO.Utils;

namespace TALTELIO.Framework.DataAccess
{
    /// <summary>
    /// DbCmdInfo
    /// </summary>
    public class DbCmdInfo
    {
        /// <summary>
        /// 私有构造函数，防止默认实例化
        /// </summary>
        private DbCmdInfo()
        {
            // Params starts as an empty list, so the public constructors can AddRange into it, and
            // GetReturnOrOutParamValues can count it.
            Params = new List<IDbDataParameter>();
        }

        /// <summary>
        /// 默认方式：CommandType.StoredProcedure
        /// </summary>
        /// <param name="sqlText">sql执行命令</param>
        /// <param name="dbParams">参数</param>
        public DbCmdInfo(string sqlText, params IDbDataParameter[] dbParams)
            : this(sqlText, CommandType.StoredProcedure, dbParams) { }

        /// <summary>
        /// 有参构造器
        /// </summary>
        /// <param name="sqlText">sql执行命令</param>
        /// <param name="commandType">CommandType</param>
        /// <param name="dbParams">参数</param>
        public DbCmdInfo(string sqlText, CommandType commandType, params IDbDataParameter[] dbParams)
            : this()
        {
            SqlText = sqlText;
            CommandType = commandType;
            // Passing an explicit null array leaves Params empty instead of throwing.
            if (dbParams != null)
                Params.AddRange(dbParams);
        }

        /// <summary>
        /// sql执行命令
        /// </summary>
        private string _sqlText;
        /// <summary>
        /// sql执行命令
        /// </summary>
        public string SqlText
        {
            get { return _sqlText; }
            set { _sqlText = value; }
        }

        /// <summary>
        /// CommandType
        /// </summary>
        private CommandType _commandType;
        /// <summary>
        /// CommandType
        /// </summary>
        public CommandType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }

        /// <summary>
        /// 存放完整信息的参数
        /// </summary>
        private List<IDbDataParameter> _params;
        /// <summary>
        /// 存放完整信息的参数
        /// </summary>
        public List<IDbDataParameter> Params
        {
            get { return _params; }
            set { _params = value; }
        }

        /// <summary>
        /// This value is only stored here; nothing in this class sets it.
        /// </summary>
        private int _executeNonQuery;
        public int ExecuteNonQuery
        {
            get { return _executeNonQuery; }
            set { _executeNonQuery = value; }
        }

        /// <summary>
        /// The cache is built on the first lookup and never refreshed. Lookups must therefore come
        /// after execution, otherwise stale values stay cached.
        /// </summary>
        private Dictionary<string, object> ReturnOrOutParamValues = null;
        public object GetReturnOrOutParamValue(DbProvider dbProvider,string param)
        {
            if (ReturnOrOutParamValues == null)
                ReturnOrOutParamValues = GetReturnOrOutParamValues();
            // The caller passes a bare name, and the provider's prefix is added. For example, with
            // the Oracle provider's "p_", "total" looks up "p_total", and "P_TOTAL" also matches
            // because the comparer ignores case.
            if (ReturnOrOutParamValues.ContainsKey(dbProvider.ParamPrefix + param))
                return ReturnOrOutParamValues[dbProvider.ParamPrefix + param];
            else
                return null;
        }
        /// <summary>
        /// 获得返回值或output参数值
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> GetReturnOrOutParamValues()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>(new DictKeyEqual());
            if (Params.Count == 0)
                return dict;
            foreach (IDbDataParameter param in Params)
            {
                // Output, InputOutput and ReturnValue parameters are all kept; only pure inputs
                // are skipped.
                if (param.Direction != System.Data.ParameterDirection.Input)
                {
                    // Assigning through the indexer means two parameters whose names differ only
                    // in case keep the later value.
                    dict[param.ParameterName] = param.Value;
                }
            }
            return dict;
        }


        /// <summary>
        /// Both equality and hashing use the current culture, so keys that compare equal ignoring
        /// case also get the same hash.
        /// </summary>
        private class DictKeyEqual : IEqualityComparer<string>
        {

            public bool Equals(string x, string y)
            {
                return string.Equals(x, y, StringComparison.CurrentCultureIgnoreCase);
            }

            public int GetHashCode(string obj)
            {
                return obj.ToUpper().GetHashCode();
            }
        }
    }

    /// <summary>
    /// 获得dbparams的委托
    /// </summary>
    /// <returns></returns>
    public delegate IDbDataParameter[] GetDbParamsFun();
}
