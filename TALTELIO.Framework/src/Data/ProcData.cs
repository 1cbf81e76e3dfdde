/*
 * Loads the mapping from wsId to procedure definitions in one call to sp_getwsprocinfos. Each row
 * of the first table becomes a ProcInfo appended to its wsId's list, so each list keeps the row
 * order that the procedure returns.
 */
using System.Collections.Generic;
using System.Data;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Framework.Model;
using TALTELIO.Utils;

namespace TALTELIO.Framework.Data
{
    /// <summary>
    /// wsId与存储过程的映射数据
    /// </summary>
    public class ProcData
    {
        private readonly DbProvider _provider;

        public ProcData(DbProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// 由存储过程sp_getwsprocinfos读取映射，按wsId分组，组内按序号排列
        /// </summary>
        public Dictionary<string, List<ProcInfo>> GetWsProcInfosDict()
        {
            Dictionary<string, List<ProcInfo>> dict = new Dictionary<string, List<ProcInfo>>();
            DataSet ds = DbManager.ExecDataSet(new DbCmdHelper(_provider, "sp_getwsprocinfos"));
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                string wsId = ParseHelper.Parse<string>(row["ws_id"]);
                // The first row for a wsId creates its list, and later rows with the same wsId
                // append to it.
                if (!dict.ContainsKey(wsId))
                    dict[wsId] = new List<ProcInfo>();
                // proc_type is cast straight to ProcType, so an integer with no named member still
                // becomes a value.
                dict[wsId].Add(new ProcInfo
                {
                    ProcName = ParseHelper.Parse<string>(row["proc_name"]),
                    ProcType = (ProcType)ParseHelper.Parse<int>(row["proc_type"]),
                    ParaKey = ParseHelper.Parse<string>(row["para_key"]),
                    DbConn = ParseHelper.Parse<string>(row["db_conn"]),
                    ListName = ParseHelper.Parse<string>(row["list_name"])
                });
            }
            return dict;
        }
    }
}
