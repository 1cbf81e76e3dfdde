// Stand-in for the ODP.NET members (Oracle.DataAccess.Client) that TALTELIO.Framework calls. ODP.NET and an
// Oracle server can't be had here: every call is handed on to Npgsql and a local PostgreSQL. A stored
// procedure is a PostgreSQL function; its result rows are the data, and an Output parameter takes its value
// from the first row's column of the same name.
using System.Data;
using System.Data.Common;
using System.Linq;
using Npgsql;

namespace Oracle.DataAccess.Client
{
    public class OracleConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public OracleConnection() { }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new OracleTransaction(this, Inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OracleCommand { Connection = this };
        }
    }

    public class OracleTransaction : DbTransaction
    {
        private readonly OracleConnection _conn;
        internal readonly NpgsqlTransaction Inner;

        internal OracleTransaction(OracleConnection conn, NpgsqlTransaction inner)
        {
            _conn = conn;
            Inner = inner;
        }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        protected override DbConnection DbConnection { get { return _conn; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
    }

    /// <summary>
    /// Adds nothing to NpgsqlParameter, so there is no OracleDbType property and types come from
    /// NpgsqlDbType or the value, unlike ODP.NET's OracleParameter.
    /// </summary>
    public class OracleParameter : NpgsqlParameter
    {
    }

    public class OracleCommand : DbCommand
    {
        internal readonly NpgsqlCommand Inner = new NpgsqlCommand();
        private OracleConnection _conn;
        private OracleTransaction _tran;

        public OracleCommand() { }

        public OracleCommand(string commandText, OracleConnection conn)
        {
            CommandText = commandText;
            Connection = conn;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return Inner.CommandTimeout; } set { Inner.CommandTimeout = value; } }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return Inner.Parameters; } }

        protected override DbConnection DbConnection
        {
            get { return _conn; }
            set { _conn = (OracleConnection)value; Inner.Connection = _conn == null ? null : _conn.Inner; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _tran; }
            set { _tran = (OracleTransaction)value; Inner.Transaction = _tran == null ? null : _tran.Inner; }
        }

        public override void Cancel() { Inner.Cancel(); }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new OracleParameter(); }

        public override int ExecuteNonQuery()
        {
            if (CommandType != CommandType.StoredProcedure)
                return Prepared().ExecuteNonQuery();
            // A procedure call returns the number of rows its function gave, where ODP.NET returns
            // -1 for statements other than INSERT, UPDATE and DELETE.
            return RunProcedure().Tables[0].Rows.Count;
        }

        public override object ExecuteScalar()
        {
            if (CommandType != CommandType.StoredProcedure)
                return Prepared().ExecuteScalar();
            DataTable table = RunProcedure().Tables[0];
            return table.Rows.Count == 0 || table.Columns.Count == 0 ? null : table.Rows[0][0];
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (CommandType != CommandType.StoredProcedure)
                return Prepared().ExecuteReader(behavior);
            return RunProcedure().CreateDataReader();
        }

        private NpgsqlCommand Prepared()
        {
            Inner.CommandType = CommandType.Text;
            Inner.CommandText = CommandText;
            return Inner;
        }

        /// <summary>
        /// Calls the function with the inputs that have a value, by name; the others keep their defaults.
        /// A void function gives no rows; a function returning refcursors gives one table per cursor.
        /// </summary>
        private DataSet RunProcedure()
        {
            var inputs = Inner.Parameters.Where(p => p.Direction != ParameterDirection.Output && p.Value != null).ToList();
            // Arguments go by name in PostgreSQL's name => value notation, so their order in
            // Parameters does not matter; ODP.NET binds by position unless BindByName is set.
            var args = inputs.Select(p => p.ParameterName.TrimStart(':', '@') + " => :" + p.ParameterName.TrimStart(':', '@'));
            var data = new DataSet();
            var table = data.Tables.Add();
            // Cursors live only inside a transaction: a command without one runs in its own.
            using (var own = Inner.Transaction == null ? Inner.Connection.BeginTransaction() : null)
            using (var cmd = new NpgsqlCommand("select * from " + CommandText + "(" + string.Join(", ", args) + ")", Inner.Connection, Inner.Transaction ?? own))
            {
                cmd.CommandTimeout = Inner.CommandTimeout;
                foreach (var p in inputs)
                    cmd.Parameters.Add(p.Clone());
                string type;
                using (var reader = cmd.ExecuteReader())
                {
                    type = reader.GetDataTypeName(0);
                    if (type != "void")
                        table.Load(reader);
                }
                if (type == "refcursor")
                {
                    foreach (DataRow row in table.Rows)
                        using (var fetch = new NpgsqlCommand("fetch all in \"" + row[0].ToString().Replace("\"", "\"\"") + "\"", cmd.Connection, cmd.Transaction))
                        using (var reader = fetch.ExecuteReader())
                            data.Tables.Add().Load(reader);
                    if (data.Tables.Count > 1)
                        data.Tables.Remove(table);
                }
                if (own != null)
                    own.Commit();
            }
            table = data.Tables[0];
            foreach (NpgsqlParameter p in Inner.Parameters)
            {
                if (p.Direction == ParameterDirection.Input)
                    continue;
                string column = p.ParameterName.TrimStart(':', '@');
                if (table.Columns.Contains(column))
                    p.Value = table.Rows.Count == 0 ? System.DBNull.Value : table.Rows[0][column];
            }
            return data;
        }
    }

    public class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter() { }

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }

    /// <summary>
    /// A static class holding only DeriveParameters, so it cannot be created or attached to a data
    /// adapter to build insert, update and delete commands as ODP.NET's OracleCommandBuilder, a
    /// DbCommandBuilder, can.
    /// </summary>
    public static class OracleCommandBuilder
    {
        /// <summary>
        /// Fills the command's parameters from the function's arguments; its result columns come as Output.
        /// </summary>
        public static void DeriveParameters(OracleCommand command)
        {
            command.Inner.CommandType = CommandType.StoredProcedure;
            command.Inner.CommandText = command.CommandText;
            NpgsqlCommandBuilder.DeriveParameters(command.Inner);
        }
    }
}
