/*
 * Base page that exposes the current user's id and info from HttpContext.Items, using the same
 * keys as SecureHttpHandlerBase.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace TALTELIO.Framework.Web
{
    /// <summary>
    /// 验证权限的页面处理axpx的基类
    /// </summary>
    public class SecureWebPageBase : System.Web.UI.Page
    {

        #region 公共属性
        /// <summary>
        /// 当前登录员工的UserID
        /// </summary>
        public string UserID
        {
            get
            {
                // A missing entry yields an empty string instead of null.
                return System.Convert.ToString(Context.Items["____userid"]);
            }
        }

        /// <summary>
        /// 当前登录员工的信息
        /// </summary>
        public Dictionary<string, string> UserInfo
        {
            get
            {
                // Yields null when the entry is absent or is not a string dictionary.
                return Context.Items["____userinfo"] as Dictionary<string, string>;
            }
        }

        #endregion
    }
}
