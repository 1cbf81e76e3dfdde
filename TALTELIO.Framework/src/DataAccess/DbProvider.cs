using System.Data;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Data.OleDb;
using Oracle.DataAccess.Client;

namespace TALTELIO.Framework.DataAccess
{
    /// <summary>
    /// Db数据访问抽象类
    /// </summary>
    public abstract class DbProvider
    {
        /// <summary>
        /// Get a data adapter
        /// </summary>
        /// <returns>Data adapter</returns>
        public abstract IDbDataAdapter CreateDataAdapter();

        /// <summary>
        /// Get a connection
        /// </summary>
        /// <returns>A connection for the database</returns>
        public abstract IDbConnection CreateConnection();

        /// <summary>
        /// Get a Command object
        /// </summary>
        /// <returns></returns>
        public abstract IDbCommand CreateCommand();

        /// <summary>
        /// Creates a database specific DbParameter
        /// </summary>
        public abstract IDbDataParameter CreateParameter();

        /// <summary>
        /// 参数前缀
        /// </summary>
        public abstract string ParamPrefix { get;}

        /// <summary>
        /// 当前的数据库连接
        /// </summary>
        private string _connString;

        /// <summary>
        /// 当前的数据库连接
        /// </summary>
        public string ConnString
        {
            get { return _connString; }
            set { _connString = value; }
        }

        /// <summary>
        /// The default command timeout is 600 seconds; subclasses may override the property.
        /// </summary>
        protected int commandTimeout = 600;
        public virtual int CommandTimeout
        {
            get { return commandTimeout; }
            set { commandTimeout = value; }
        }

        /// <summary>
        /// Get an IDataParameter database with value
        /// </summary>
        /// <param name="paramName">Param name</param>
        /// <param name="paramValue">Param value</param>
        /// <returns>IDataParameter</returns>
        internal IDbDataParameter CreateParameter(string paramName, object paramValue)
        {
            IDbDataParameter parameter = CreateParameter(paramName);
            parameter.Value = paramValue;
            return parameter;
        }

        /// <summary>
        /// Create a database specific IDataParameter
        /// </summary>
        /// <param name="paramName">Param name</param>
        /// <returns>Command parameter</returns>
        internal IDbDataParameter CreateParameter(string paramName)
        {
            IDbDataParameter parameter = CreateParameter();
            // The provider prefix is always added, so callers pass bare names; for example "id"
            // becomes "p_id" on ODP.
            parameter.ParameterName = ParamPrefix + paramName;
            return parameter;
        }

        /// <summary>
        /// Create a database specific IDataParameter
        /// </summary>
        /// <param name="paramName">Param name</param>
        /// <param name="direction">Param Direction</param>
        /// <param name="dbType">Param DbDataType</param>
        /// <returns>Command parameter</returns>
        internal IDbDataParameter CreateParameter(string paramName, ParameterDirection direction, DbType dbType)
        {
            IDbDataParameter parameter = CreateParameter(paramName);
            parameter.Direction = direction;
            parameter.DbType = dbType;
            return parameter;
        }

        /// <summary>
        /// Create a database specific IDataParameter
        /// </summary>
        /// <param name="paramName">Param name</param>
        /// <param name="paramValue">Param value</param>
        /// <param name="direction">Param Direction</param>
        /// <param name="dbType">Param DbDataType</param>
        /// <param name="size">Param size</param>
        /// <returns>Command parameter</returns>
        internal IDbDataParameter CreateParameter(string paramName, object paramValue, ParameterDirection direction, DbType dbType, int size)
        {
            // The value is set first, then the type, size and direction.
            IDbDataParameter parameter = CreateParameter(paramName, paramValue);
            parameter.DbType = dbType;
            parameter.Size = size;
            parameter.Direction = direction;
            return parameter;
        }

        /// <summary>
        /// Get parameters set for a sql command
        /// </summary>
        /// <param name="cmd"> cmd</param>
        /// <param name="dbCmdInfo"> dbCmdInfo</param>
        internal abstract void DeriveParameters(IDbCommand cmd, DbCmdInfo dbCmdInfo);

        /// <summary>
        /// DbDependency启动
        /// </summary>
        public abstract void DbDependencyStart();
        /// <summary>
        /// DbDependency停止
        /// </summary>
        public abstract void DbDependencyStop();
        /// <summary>
        /// DbDependency对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sqlText">sql语句</param>
        /// <param name="fun">fun</param>
        /// <returns></returns>
        public abstract DbDependency<T> CreateDbDependency<T>(string sqlText, DataRowFullInfoFun<T> fun) where T : new();
    }

    /// <summary>
    /// DbDependency抽象类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class DbDependency<T> where T : new()
    {
        /// <summary>
        /// 缓存key
        /// </summary>
        protected string CacheKey;
        /// <summary>
        /// 连接串
        /// </summary>
        protected string ConnString;
        /// <summary>
        /// sql语句
        /// </summary>
        protected string SqlText;
        /// <summary>
        /// DataRowFullInfoFun
        /// </summary>
        protected DataRowFullInfoFun<T> Fun;
        /// <summary>
        /// 获得缓存数据
        /// </summary>
        /// <returns></returns>
        public abstract List<T> GetCacheData();
    }

    /// <summary>
    /// 基于sqlserver的依赖关系
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SqlDbDependency<T> : DbDependency<T> where T : new()
    {
        /// <summary>
        /// 实例化SqlDbDependency
        /// </summary>
        /// <param name="connString">connString</param>
        /// <param name="sqlText">sql语句</param>
        /// <param name="fun">fun</param>
        public SqlDbDependency(string connString, string sqlText, DataRowFullInfoFun<T> fun)
        {
            SqlText = sqlText;
            // The cache key is the SQL text itself, so two dependencies with the same SQL share a
            // single cache entry.
            CacheKey = "SqlDbDependency_" + SqlText;
            ConnString = connString;
            Fun = fun;
        }

        /// <summary>
        /// 获得缓存数据
        /// </summary>
        /// <returns></returns>
        public override List<T> GetCacheData()
        {
            // Read-through cache; when the entry is missing or null, the data is reloaded and a
            // new change notification is registered.
            List<T> dataList = System.Web.HttpRuntime.Cache[CacheKey] as List<T>;
            if (dataList == null)
            {
                dataList = GetData();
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
            using (SqlConnection conn = new SqlConnection(ConnString))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(SqlText, conn);
                // The SqlDependency must be attached before the command runs, or no change
                // notification is registered.
                cmd.Notification = null;

                SqlDependency dependency = new SqlDependency(cmd);
                dependency.OnChange += new OnChangeEventHandler(DataOnChange);

                DataTable dt = new DataTable();
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    try
                    {
                        // The connection was already opened above, so this reopen only matters if
                        // it dropped in between.
                        if (conn.State != ConnectionState.Open)
                        {
                            conn.Open();
                        }

                        adapter.Fill(dt);
                        return DbManager.DataTableFullInfos(dt, Fun);
                    }
                    finally
                    {
                        adapter.Dispose();
                        cmd.Dispose();
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// sql事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataOnChange(object sender, SqlNotificationEventArgs e)
        {
            SqlDependency dependency = (SqlDependency)sender;
            // A SqlDependency fires only once; unhooking here and calling GetData again registers
            // a new dependency for the next change.
            dependency.OnChange -= DataOnChange;
            System.Web.HttpRuntime.Cache.Remove(CacheKey);
            // Reloaded at once after a change so that readers seldom find the cache empty. A rejected
            // subscription would notify again at once, and a failed reload must not end this
            // background thread: both leave the cache empty, and the next GetCacheData reads again.
            if (e.Type == SqlNotificationType.Change)
            {
                try
                {
                    System.Web.HttpRuntime.Cache[CacheKey] = GetData();
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// ODP数据访问类
    /// </summary>
    public class OdpDbProvider : DbProvider
    {
        /// <summary>
        /// Create a new OdpDataAccess object
        /// </summary>
        /// <param name="connString">connString</param>
        public OdpDbProvider(string connString)
        {
            ConnString = connString;
        }

        /// <summary>
        /// Get a new Command
        /// </summary>
        /// <returns></returns>
        public override IDbCommand CreateCommand()
        {
            return new OracleCommand();
        }

        /// <summary>
        /// Get a new connection
        /// </summary>
        /// <returns></returns>
        public override IDbConnection CreateConnection()
        {
            return new OracleConnection();
        }

        /// <summary>
        /// Get a new data adapter
        /// </summary>
        /// <returns></returns>
        public override IDbDataAdapter CreateDataAdapter()
        {
            return new OracleDataAdapter();
        }

        /// <summary>
        /// Get a parameter
        /// </summary>
        /// <returns></returns>
        public override IDbDataParameter CreateParameter()
        {
            return new OracleParameter();
        }

        /// <summary>
        /// 参数前缀
        /// </summary>
        public override string ParamPrefix
        {
            // Oracle parameter names get the "p_" prefix, so procedure arguments must be declared
            // with that prefix.
            get { return "p_"; }
        }

        /// <summary>
        /// DbDependency启动
        /// </summary>
        public override void DbDependencyStart()
        {
        }
        /// <summary>
        /// DbDependency停止
        /// </summary>
        public override void DbDependencyStop()
        {
        }
        /// <summary>
        /// DbDependency对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sqlText">sql语句</param>
        /// <param name="fun">fun</param>
        /// <returns></returns>
        public override DbDependency<T> CreateDbDependency<T>(string sqlText, DataRowFullInfoFun<T> fun)
        {
            return new OdpDbDependency<T>(ConnString, sqlText, fun);
        }

        /// <summary>
        /// Get parameters set for a sql command
        /// </summary>
        internal override void DeriveParameters(IDbCommand cmd, DbCmdInfo dbCmdInfo)
        {
            if (cmd.CommandType == CommandType.Text)
            {
                // Rewrites '@' placeholders into Oracle ':' binds in the SQL and in parameter
                // names alike; any literal '@' in the SQL is changed too.
                cmd.CommandText = cmd.CommandText.Replace("@", ":");
                for (int i = 0; i < dbCmdInfo.Params.Count; i++)
                {
                    dbCmdInfo.Params[i].ParameterName = dbCmdInfo.Params[i].ParameterName.Replace("@", ":");
                    cmd.Parameters.Add(dbCmdInfo.Params[i]);
                }
            }
            else if (cmd.CommandType == CommandType.StoredProcedure)
            {
                // Parameters are fetched from the database, and supplied values are matched by
                // name, so each name must exist in the procedure or the indexer fails.
                OracleCommandBuilder.DeriveParameters(cmd as OracleCommand);
                for (int i = 0; i < dbCmdInfo.Params.Count; i++)
                {
                    ((IDbDataParameter)cmd.Parameters[dbCmdInfo.Params[i].ParameterName]).Value = dbCmdInfo.Params[i].Value;

                    // Non-input parameters are swapped for the command's own objects, so the
                    // output values can be read from dbCmdInfo after execution.
                    if (dbCmdInfo.Params[i].Direction != ParameterDirection.Input)
                    {
                        //output参数放值到dbCmdInfo.Params中
                        dbCmdInfo.Params[i] = ((IDbDataParameter)cmd.Parameters[dbCmdInfo.Params[i].ParameterName]);
                    }
                }
            }
        }
    }
}
