/*
 * Dispatches a service call identified by wsId. When the ProcMappingConn setting is present, it
 * first tries the stored procedures configured for that wsId through PorcBiz, and a non-null
 * result is returned as success. On a null result or a logged exception, it falls back to a method
 * that Init registers through SpHelper from the mapping file. It binds that method's parameters
 * from cond by name and type, invokes it, and packs the result and paging into CommonDataInfo. The
 * result code is "0" for success and "1" for failure.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Web;
using TALTELIO.Framework.Config;
using TALTELIO.Framework.Data;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Framework.Model;
using TALTELIO.Framework.Model.Cond;
using TALTELIO.Framework.Model.Sp;
using TALTELIO.Framework.Web;
using TALTELIO.Utils;
using System.Web.Security;
using TALTELIO.Framework.ElasticSearch;
using TALTELIO.Framework.Biz;


namespace TALTELIO.Framework
{
    /// <summary>
    /// 静态方法执行管理器
    /// </summary>
    public class SpManager
    {
        /// <summary>
        /// 加载静态方法配置文件，并反射生成指定的静态方法
        /// </summary>
        public static void Init(DbProvider dbProvider)
        {
            // A missing mapping file registers nothing and raises no error.
            if (File.Exists(Config.ConfigHelper.SpMappingFilePath))
            {
                SpMappingInfo spMappingInfo = SpHelper.LoadSpMapping(Config.ConfigHelper.SpMappingFilePath);
                SpHelper.InitSpMethod(dbProvider, spMappingInfo);
            }
        }

        /// <summary>
        /// 按名称执行相应的静态方法
        /// </summary>
        /// <param name="cond">传递给静态方法的数据</param>
        /// <returns>执行静态方法后返回的数据</returns>
        public static CommonDataInfo Execute(CommonDataCond cond)
        {
            LogHelper.WriteLog(LogType.BizLog, cond.ws.logId+" SpManager反射处理开始："+cond.ws.wsId);
            DateTime startTime=DateTime.Now;
            CommonDataInfo data = new CommonDataInfo();
            data.ms = new MsInfo();
            OrderInfo order = new OrderInfo();
            order.ColName = cond.ws.sortField;
            order.Sort = cond.ws.sortRule.ToString();

            PageInfo page = new PageInfo();
            page.CurrentPage = cond.ws.curPage;
            page.PageSize = cond.ws.pageSize;

            // An empty or missing setting skips the stored-procedure path entirely.
            string procMappingConn = TALTELIO.Utils.ConfigHelper.GetAppSettingValue("ProcMappingConn");
            if (!string.IsNullOrEmpty(procMappingConn))
            {
                DbProvider dbProvider = Config.ConfigHelper.GetDbProvider(procMappingConn);
                try
                {
                    //如果WSId配置有存储过程，则用存储过程执行，如果存储过程不存在，可以根据这个判断再用反射SpMethod
                    Dictionary<string, object> paras = (Dictionary<string, object>)cond.cond;
                    // cond.cond must be a Dictionary<string, object>, and a failing cast lands in
                    // the catch below. "$userid" lets a procedure parameter default resolve to the
                    // user id in DataHelper.GetCmd. This key stays in cond.cond for the reflection
                    // path, and Add throws if the key already exists.
                    paras.Add("$userid", cond.ws.userId);
                    object objRes = PorcBiz.Exec(dbProvider, cond.ws.wsId, paras, order, page);
                    // Null means the wsId has no procedures or the ProcType matched nothing. A
                    // bool from the multi-procedure path is non-null, so a false is still returned
                    // with code "0".
                    if (objRes != null)
                    {
                        data.list = objRes;
                        data.ms.code = "0";
                        data.ms.msg = "成功";
                        // Paging is read back from the same page object handed to PorcBiz.
                        data.ms.pageCount = page.TotalPage;
                        data.ms.totalCount = page.Records;
                        data.ms.curPage = page.CurrentPage;
                        data.ms.pageSize = page.PageSize;
                        data.ms.logId = cond.ws.logId;
                        data.ms.methodName = "auto";
                        data.ms.differTime = DateHelper.GetTimeSpanString(startTime);
                        LogHelper.WriteLog(LogType.BizLog, cond.ws.logId + " SpManager反射处理结束：" + cond.ws.wsId);
                        return data;
                    }
                }
                catch(Exception e)
                {
                    // The error is only logged; execution then continues to the reflection path
                    // instead of returning a failure.
                    LogHelper.WriteLog(LogType.ErrorLog, cond.ws.logId + " 调用方法错误：" + cond.ws.wsId + "--" + e.ToString());
                }
            }

            SpMethod method = SpHelper.GetSpMethod(cond.ws.wsId);
            
            // No procedure result and no registered method gives code "1" with the wsId in the
            // message.
            if (method == null)
            {
                LogHelper.WriteLog(LogType.BizLog, cond.ws.logId + " SpManager反射处理结束：找不到方法->" + cond.ws.wsId);
                LogHelper.WriteLog(LogType.ErrorLog, cond.ws.logId + " 找不到方法：" + cond.ws.wsId);
                data.ms.code = "1";
                data.ms.logId = cond.ws.logId;
                data.ms.msg = " 找不到方法：" + cond.ws.wsId;
                data.ms.differTime = DateHelper.GetTimeSpanString(startTime);
                return data;
            }

            object[] parameters = null;
            ParameterInfo[] parameterInfos = method.Method.GetParameters();
            // A parameterless method leaves parameters null, which Invoke accepts as no arguments.
            if (parameterInfos != null && parameterInfos.Length > 0)
            {
                parameters = new object[parameterInfos.Length];
                for (int j = 0; j < parameterInfos.Length; j++)
                {
                   
                    // Rules are checked in order. A parameter named exactly "userId" gets the user
                    // id whatever its type. PageInfo and OrderInfo parameters get the shared
                    // objects, so paging the method writes into page is reported below. Other
                    // System.* types are parsed from cond.cond. Anything else is round-tripped
                    // through JSON into that type. Binding runs outside the try below, so a
                    // conversion failure reaches the caller.
                    if (parameterInfos[j].Name == "userId")
                    {
                        parameters[j] = cond.ws.userId;
                    }
                    else if(parameterInfos[j].ParameterType==typeof(PageInfo))
                    {
                        parameters[j] = page;
                    }
                    else if (parameterInfos[j].ParameterType == typeof(OrderInfo))
                    {
                        parameters[j] = order;
                    }
                    else if (parameterInfos[j].ParameterType.FullName.StartsWith("System."))
                        parameters[j] = TALTELIO.Utils.ParseHelper.Parse(cond.cond, parameterInfos[j].ParameterType);
                    else
                    {
                        parameters[j] = TALTELIO.Utils.JsonHelper.FromJson(TALTELIO.Utils.JsonHelper.ToJson(cond.cond), parameterInfos[j].ParameterType);
                    }
                }
            }
            try
            {
                //调用并获取处理的数据
                data.list = method.Method.Invoke(method.DataInstance, parameters);

                // A ResponseInfo result is unwrapped: State becomes the code, ErrMsg the message
                // and Data the list. Paging is filled only when it carries its own Page.
                if (data.list is ResponseInfo)
                {
                    ResponseInfo rinfo = data.list as ResponseInfo;
                    data.ms.code = rinfo.State.ToString();
                    data.ms.msg = rinfo.ErrMsg;
                    data.list = rinfo.Data;
                    if (rinfo.Page != null)
                    {
                        data.ms.pageCount = rinfo.Page.TotalPage;
                        data.ms.totalCount = rinfo.Page.Records;
                        data.ms.curPage = rinfo.Page.CurrentPage;
                        data.ms.pageSize = rinfo.Page.PageSize;
                    }
                }
                else
                {
                    // Any other return value, including null, counts as success.
                    data.ms.code = "0";
                    data.ms.msg = "成功";
                    data.ms.pageCount = page.TotalPage;
                    data.ms.totalCount = page.Records;
                    data.ms.curPage = page.CurrentPage;
                    data.ms.pageSize = page.PageSize;
                }
                data.ms.logId = cond.ws.logId;
                data.ms.methodName = method.Method.Name;
                data.ms.differTime = DateHelper.GetTimeSpanString(startTime);
            }
            catch (Exception ex)
            {
                // Invocation failures get code "1" and a generic message; the exception text goes
                // only to the error log.
                data.ms.code = "1";
                data.ms.logId = cond.ws.logId;
                data.ms.methodName = method.Method.Name;
                data.ms.msg = "异常";
                data.ms.differTime = DateHelper.GetTimeSpanString(startTime);
                LogHelper.WriteLog(LogType.ErrorLog, cond.ws.logId + " 调用方法错误：" + cond.ws.wsId + "--" + ex.ToString());
            }
            LogHelper.WriteLog(LogType.BizLog, cond.ws.logId + " SpManager反射处理结束：" + cond.ws.wsId);
            return data;
            
        }

    }

    
}
