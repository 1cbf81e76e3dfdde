/*
 * Exposes one web method that turns a JSON request into a CommonDataCond, passes it to
 * SpManager.Execute and returns that result as JSON.
 */
using System.Web.Services;
using TALTELIO.Framework;
using TALTELIO.Framework.Model.Cond;
using TALTELIO.Framework.Web;
using TALTELIO.Utils;

namespace TALTELIO.Belraro.WebService
{
    /// <summary>
    /// 后台服务：按请求的wsId执行存储过程或静态方法
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    public class WSService : SecureWebServiceBase
    {
        /// <summary>
        /// 调用服务，json为CommonDataCond，返回CommonDataInfo的Json
        /// </summary>
        [WebMethod]
        public string callService(string json)
        {
            CommonDataCond cond = JsonHelper.FromJson<CommonDataCond>(json);
            // Nothing here catches exceptions, so a failure in Execute or serialization reaches
            // the web-service caller instead of a JSON result.
            return JsonHelper.ToJson(SpManager.Execute(cond));
        }
    }
}
