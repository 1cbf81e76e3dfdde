/*
 * Builds and runs stored-procedure commands from ProcInfo descriptions. GetCmd gets the
 * procedure's declared parameters, which are read only for an exact SqlDbProvider. It fills each
 * value from ProcInfo.ParaValueDict, falling back to a default, and wraps the result in a
 * DbCmdHelper. The single ExecProc stores the caller's parameters and then maps the result
 * according to ProcType. The list overload builds every command first and runs them all through
 * DbManager.ExecTrans on the first procedure's connection. fill turns one DataRow into a
 * column-name dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using TALTELIO.Framework.Model;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Framework.Config;

namespace TALTELIO.Framework.Data
{
    /// <summary>
    /// 数据访问辅助类
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// 获得存储过程
        /// </summary>
        /// <param name="procInfo">procInfo</param>
        /// <returns></returns>
        public static List<ProcParaInfo> GetProcParaInfos(ProcInfo procInfo)
        {
            DbProvider dbProvider = ConfigHelper.GetDbProvider(procInfo.DbConn);
            List<ProcParaInfo> list = null;
            // This is an exact type comparison, so subclasses of SqlDbProvider and every other
            // provider leave the list null.
            if (dbProvider.GetType() == typeof(SqlDbProvider))
            {
                list = SqlData.GetProcParaInfos(dbProvider, procInfo.ProcName);
               
            }
            return list;
        }

        /// <summary>
        /// 获得存储过程
        /// </summary>
        /// <param name="conn">连接数据库</param>
        /// <returns></returns>
        public static List<ProcInfo> GetProcInfos(string conn)
        {
            DbProvider dbProvider = ConfigHelper.GetDbProvider(conn);
            List<ProcInfo> list = null;
            if (dbProvider.GetType() == typeof(SqlDbProvider))
            {
                list = SqlData.GetProcInfos(dbProvider);
            }
            return list;
        }

        /// <summary>
        /// 获得cmd
        /// </summary>
        /// <param name="procInfo">procInfo</param>
        /// <returns></returns>
        public static DbCmdHelper GetCmd(ProcInfo procInfo)
        {
            DbProvider provider = ConfigHelper.GetDbProvider(procInfo.DbConn);
            DbCmdHelper cmdhlper;
            List<ProcParaInfo> paralist = GetProcParaInfos(procInfo);
            // When the list is null or empty, the command is built with no parameters, and
            // ParaValueDict is not read.
            if (paralist != null && paralist.Count > 0)
            {
                string[] arrParas = new string[paralist.Count];
                object[] values = new object[paralist.Count];
                for (int i = 0; i < paralist.Count; i++)
                {
                    ProcParaInfo para = paralist[i];
                    arrParas[i] = para.ParaName;
                    // The indexer throws KeyNotFoundException when the dictionary lacks a declared
                    // parameter name, so every declared name must be present, even with a null
                    // value.
                    object val = procInfo.ParaValueDict[para.ParaName];
                    if (val == null)
                    {
                        // ParaDefault is first tried as a key into the same dictionary and is used
                        // as a literal only if that lookup yields null. For example, with a
                        // default of "$userid" and the dictionary holding "$userid" → "42", the
                        // value is "42". A default of "0" that is not a key gives the string "0".
                        if (!string.IsNullOrEmpty(para.ParaDefault))
                        {
                            procInfo.ParaValueDict.TryGetValue(para.ParaDefault, out val);
                            if (val == null)
                                val = para.ParaDefault;
                        }
                    }
                    // A null that is still null at this point is sent as DBNull.Value, which means
                    // SQL NULL.
                    values[i] = val == null ? DBNull.Value : val;
                }
                // Parameter creation is deferred into the delegate. The values are then set by
                // position, so values[i] must line up with arrParas[i].
                cmdhlper = new DbCmdHelper(provider, procInfo.ProcName, () => DbCmdHelper.CreateParameters(provider, arrParas).ToArray());
                cmdhlper.SetParamValues(values);
            }
            else
            {
                cmdhlper = new DbCmdHelper(provider, procInfo.ProcName);
            }
            return cmdhlper;
        }

        /// <summary>
        /// 执行多个存储过程，返回成功或失败
        /// </summary>
        /// <param name="procInfos"></param>
        /// <returns></returns>
        public static bool ExecProc(List<ProcInfo> procInfos)
        {
            // The provider comes from the first entry, so an empty list throws here, and every
            // procedure runs on that one connection.
            DbProvider provider = ConfigHelper.GetDbProvider(procInfos[0].DbConn);

            DbCmdInfo[] cmds = new DbCmdInfo[procInfos.Count];
            for (int i = 0; i < procInfos.Count; i++)
            {
                // All commands are built before any of them runs, so they can be executed as one
                // transaction.
                cmds[i] = GetCmd(procInfos[i]).DbCmdInfo;
            }

            return DbManager.ExecTrans(provider, cmds);
        }


        /// <summary>
        /// 执行存储过程，返回对应的模型列表或ie
        /// </summary>
        /// <param name="procInfo"></param>
        /// <param name="paras"></param>
        /// <param name="order"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public static object ExecProc(ProcInfo procInfo, Dictionary<string, object> paras, OrderInfo order, PageInfo page)
        {
            // ParaValueDict is set before GetCmd reads it, because GetCmd takes its values only
            // from that dictionary.
            procInfo.ParaValueDict = paras;
            DbCmdHelper cmdhlper = GetCmd(procInfo);
            if (procInfo.ProcType == ProcType.Model)
            {
                // [{"ProcName":"SP_GetProcInfos","ProcType":0,"ParaKey":"","DbConn":"RepoDB","ListName":"query,list" }]，以逗号分隔，match的reuqest
                Dictionary<string, object> model = null;
                // Without ListName, only the row that DbManager hands to fill becomes the returned
                // model.
                if (string.IsNullOrEmpty(procInfo.ListName))
                {
                    model = DbManager.GetInfo<Dictionary<string, object>>(cmdhlper, fill);//取第一条数据，取第一张表即可
                }
                else
                {
                    // The row's columns are copied first. Then the j-th comma-separated name gets
                    // the rows of table j. For example, ListName "query,list" sets model["query"]
                    // from table 0 and model["list"] from table 1. Names beyond the number of
                    // tables are skipped, and a name that equals a column name replaces that
                    // column's value.
                    model = DbManager.GetInfo<Dictionary<string, object>>(cmdhlper, (out Dictionary<string, object> myModel, DataRow row, DataSet dataSet) => 
                    {
                        myModel = new Dictionary<string, object>();
                        for (int i = 0; i < row.Table.Columns.Count; i++)
                        {
                            myModel.Add(row.Table.Columns[i].ColumnName, row[row.Table.Columns[i].ColumnName]);
                        }
                        string[] listName = procInfo.ListName.Split(new char[] { ',' });
                        for (int j = 0; j < listName.Length; j ++ )
                        {
                            if(dataSet.Tables.Count>j)
                                myModel[listName[j]] = DbManager.DataTableFullInfos<Dictionary<string, object>>(dataSet.Tables[j], fill);
                        }
                    });
                }
                return model;
            }
            else if (procInfo.ProcType == ProcType.PageList)
            {
                return DbManager.GetPageInfos<Dictionary<string, object>>(cmdhlper, page, fill);
            }
            else if (procInfo.ProcType == ProcType.List)
            {
                return DbManager.GetInfoList<Dictionary<string, object>>(cmdhlper, fill);
            }
            else if (procInfo.ProcType == ProcType.NonQuery)
            {
                return DbManager.ExecNonQuery(cmdhlper);
            }
            // Any other ProcType returns null, and PorcBiz passes that null on to its caller.
            return null;
        }

        /// <summary>
        /// Maps each column name to the cell value of this row. Database nulls stay DBNull.Value.
        /// </summary>
        private static void fill(out Dictionary<string, object> model, DataRow row)
        {
            model = new Dictionary<string, object>();
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                model.Add(row.Table.Columns[i].ColumnName, row[row.Table.Columns[i].ColumnName]);
            }
        }

    }
}
