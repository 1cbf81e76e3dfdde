/*
 * Looks up the stored procedures configured for a wsid and runs them. A single procedure runs
 * alone, and its mapped result is returned. Several procedures each get their own parameter
 * dictionary, run together and return the bool from DataHelper.ExecProc. An unknown wsid returns
 * null, which SpManager treats as "not handled" and answers through its reflection path instead.
 */
using System.Collections.Generic;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Framework.Model;
using TALTELIO.Framework.Data;
using TALTELIO.Framework.Config;

namespace TALTELIO.Framework.Biz
{
    /// <summary>
    /// 仓储存储过程逻辑处理，如果这个biz的wsId只配置一条存储过程，则用该存储过程，直接返回结果，如果wsId对应多条存储过程
    /// 则执行多条，返回保存结果
    /// </summary>
    public class PorcBiz
    {
        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="dbProvider"></param>
        /// <param name="wsid"></param>
        /// <param name="paras"></param>
        /// <param name="order"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public static object Exec(DataAccess.DbProvider dbProvider, string wsid, Dictionary<string, object> paras, OrderInfo order, PageInfo page)
        {
            ProcData bll = new ProcData(dbProvider);
            // Procedure lists keyed by wsid. The single-entry case below is the only one that uses
            // order and page.
            Dictionary<string, List<ProcInfo>> fun_porcInfos = bll.GetWsProcInfosDict();

            if (fun_porcInfos.ContainsKey(wsid))
            {
                List<ProcInfo> procInfos = fun_porcInfos[wsid];
                if (procInfos.Count == 1)
                {
                    ProcInfo procInfo = procInfos[0];
                    return DataHelper.ExecProc(procInfo, paras, order, page);
                }
                else
                {
                    for (int i = 0; i < procInfos.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(procInfos[i].ParaKey))
                        {
                            // A non-empty ParaKey names an entry in paras whose value must itself
                            // be a Dictionary<string, object>. For example, ParaKey "detail" gives
                            // that procedure paras["detail"] as its parameters. A missing key or a
                            // value of another type throws here.
                            procInfos[i].ParaValueDict = (Dictionary<string, object>)paras[procInfos[i].ParaKey];
                        }
                        else
                        {
                            procInfos[i].ParaValueDict = paras;
                        }
                    }
                    return DataHelper.ExecProc(procInfos);
                }
            }
            // Reached only when no procedures are configured for this wsid.
            return null;
        }
    }
}
