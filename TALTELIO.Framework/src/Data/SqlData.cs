/*
 * Reads SQL Server catalog views to list stored procedures and their parameters as ProcInfo and
 * ProcParaInfo objects. Both run text queries through DbManager.GetInfoList and map each row with
 * an inline delegate.
 */
using System.Collections.Generic;
using System.Data;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Framework.Model;
using TALTELIO.Utils;

namespace TALTELIO.Framework.Data
{
    /// <summary>
    /// SqlServer存储过程及其参数（系统目录）
    /// </summary>
    public static class SqlData
    {
        /// <summary>
        /// 数据库中的全部存储过程
        /// </summary>
        public static List<ProcInfo> GetProcInfos(DbProvider dbProvider)
        {
            DbCmdHelper helper = new DbCmdHelper(dbProvider, "select name from sys.procedures order by name");
            helper.DbCmdInfo.CommandType = CommandType.Text;
            // Only ProcName is filled; every other ProcInfo field keeps its default.
            return DbManager.GetInfoList<ProcInfo>(helper, (out ProcInfo info, DataRow row) =>
                info = new ProcInfo { ProcName = ParseHelper.Parse<string>(row["name"]) });
        }

        /// <summary>
        /// 存储过程的参数（名称去掉@），按参数顺序；ParaDefault取自参数上名为ParaDefault的扩展属性
        /// </summary>
        public static List<ProcParaInfo> GetProcParaInfos(DbProvider dbProvider, string procName)
        {
            // substring from position 2 drops the leading @, so @name becomes name. max_length is
            // in bytes, so nvarchar(50) gives ColLength 100 and a max type gives -1. The left join
            // keeps parameters that have no ParaDefault property, whose default is then null, and
            // class 2 limits the join to parameter properties. object_id of an unknown name is
            // null, so the query returns no rows and the list is empty.
            DbCmdHelper helper = new DbCmdHelper(dbProvider,
                "select substring(p.name, 2, 128) name, t.name type_name, p.max_length, p.is_output, p.is_nullable, " +
                "convert(nvarchar(500), ep.value) para_default from sys.parameters p " +
                "join sys.types t on t.user_type_id = p.user_type_id " +
                "left join sys.extended_properties ep on ep.class = 2 and ep.major_id = p.object_id " +
                "and ep.minor_id = p.parameter_id and ep.name = 'ParaDefault' " +
                "where p.object_id = object_id(@procname) order by p.parameter_id",
                () => DbCmdHelper.CreateParameters(dbProvider, "procname").ToArray());
            helper.DbCmdInfo.CommandType = CommandType.Text;
            // procName may include a schema, because object_id resolves it.
            helper.SetParamValues(procName);
            return DbManager.GetInfoList<ProcParaInfo>(helper, (out ProcParaInfo info, DataRow row) =>
                info = new ProcParaInfo
                {
                    ParaName = ParseHelper.Parse<string>(row["name"]),
                    TypeName = ParseHelper.Parse<string>(row["type_name"]),
                    ColLength = ParseHelper.Parse<int>(row["max_length"]),
                    IsOutParam = ParseHelper.Parse<bool>(row["is_output"]),
                    IsNullable = ParseHelper.Parse<bool>(row["is_nullable"]),
                    ParaDefault = ParseHelper.Parse<string>(row["para_default"])
                });
        }
    }
}
