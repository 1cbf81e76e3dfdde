/*
 * Supplies SQL Server objects to the provider-neutral DbManager: commands, connections, adapters
 * and parameters from System.Data.SqlClient, the @ prefix, SqlDependency start and stop, and
 * SqlDbDependency creation. DeriveParameters is where DbManager's CreateCommand hands over the
 * DbCmdInfo parameters.
 */
using System.Data;
using System.Data.SqlClient;

namespace TALTELIO.Framework.DataAccess
{
    /// <summary>
    /// SqlServer数据访问类
    /// </summary>
    public class SqlDbProvider : DbProvider
    {
        /// <summary>
        /// 实例化SqlDbProvider
        /// </summary>
        /// <param name="connString">connString</param>
        public SqlDbProvider(string connString)
        {
            ConnString = connString;
        }

        public override IDbCommand CreateCommand()
        {
            return new SqlCommand();
        }

        public override IDbConnection CreateConnection()
        {
            // Returned without a connection string, because DbManager sets ConnString before
            // opening it.
            return new SqlConnection();
        }

        public override IDbDataAdapter CreateDataAdapter()
        {
            return new SqlDataAdapter();
        }

        public override IDbDataParameter CreateParameter()
        {
            return new SqlParameter();
        }

        /// <summary>
        /// 参数前缀
        /// </summary>
        public override string ParamPrefix
        {
            get { return "@"; }
        }

        /// <summary>
        /// DbDependency启动
        /// </summary>
        public override void DbDependencyStart()
        {
            // Starts the SqlDependency listener for this connection string; it must run before
            // query notifications can arrive, and it pairs with DbDependencyStop.
            SqlDependency.Start(ConnString);
        }

        /// <summary>
        /// DbDependency停止
        /// </summary>
        public override void DbDependencyStop()
        {
            SqlDependency.Stop(ConnString);
        }

        /// <summary>
        /// DbDependency对象
        /// </summary>
        public override DbDependency<T> CreateDbDependency<T>(string sqlText, DataRowFullInfoFun<T> fun)
        {
            return new SqlDbDependency<T>(ConnString, sqlText, fun);
        }

        /// <summary>
        /// Get parameters set for a sql command
        /// </summary>
        internal override void DeriveParameters(IDbCommand cmd, DbCmdInfo dbCmdInfo)
        {
            if (cmd.CommandType == CommandType.StoredProcedure)
            {
                // 从数据库取得参数，按名称赋值，非输入参数换成命令自己的对象以便执行后读取
                SqlCommandBuilder.DeriveParameters(cmd as SqlCommand);
                // Parameters are matched by name, so each DbCmdInfo name must equal a derived one
                // such as @records, or the collection lookup throws. Derived parameters that are
                // not in DbCmdInfo receive no value from it.
                for (int i = 0; i < dbCmdInfo.Params.Count; i++)
                {
                    IDbDataParameter param = (IDbDataParameter)cmd.Parameters[dbCmdInfo.Params[i].ParameterName];
                    param.Value = dbCmdInfo.Params[i].Value;
                    if (dbCmdInfo.Params[i].Direction != ParameterDirection.Input)
                        dbCmdInfo.Params[i] = param;
                }
            }
            else
            {
                // Text commands get the DbCmdInfo parameter objects themselves, so output values
                // land in them directly.
                foreach (IDbDataParameter param in dbCmdInfo.Params)
                    cmd.Parameters.Add(param);
            }
        }
    }
}
