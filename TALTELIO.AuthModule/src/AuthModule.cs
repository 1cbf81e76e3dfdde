/*
 * Blocks requests to configured paths unless the session holds a non-empty _userid. Rules and the
 * failure URL come from the authSection config section, read once into static fields when the type
 * is first used and shared by all module instances. Each request's absolute path is tested against
 * every rule, and the first rule that matches triggers the session check.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;

namespace TALTELIO.AuthModule
{
    public class AuthModule : IHttpModule, IRequiresSessionState
    {
        /// <summary>
        /// Keep this above AuthRuleList: static initializers run in textual order and
        /// GetAuthSection sets this field, so an initializer placed later would wipe the configured
        /// URL.
        /// </summary>
        private static string FailUrl = "";
        private static List<UrlPathRuleInfo> AuthRuleList = GetAuthSection();

        public void Init(HttpApplication context)
        {
            // Runs at the stage where session state is acquired, so Session can be read in the
            // handler.
            context.AcquireRequestState += new EventHandler(this.context_AcquireRequestState);
        }

        private void context_AcquireRequestState(object sender, EventArgs e)
        {
            HttpApplication app = (HttpApplication)sender;

            string url = app.Request.Url.AbsolutePath;
            if (IsRequestUrlAuth(url))
            {
                // A request counts as unauthenticated when there is no session, no _userid key, or
                // a value whose string form is empty.
                if (HttpContext.Current.Session == null || HttpContext.Current.Session["_userid"] == null ||
                    string.IsNullOrEmpty(HttpContext.Current.Session["_userid"].ToString()))
                {
                    // An empty FailUrl ends the response with nothing more sent; otherwise the
                    // client is redirected there.
                    if (FailUrl == "")
                    {
                        HttpContext.Current.Response.End();
                    }
                    else
                    {
                        HttpContext.Current.Response.Redirect(FailUrl);
                    }
                }
            }

        }

        public void Dispose()
        {
        }

        private static List<UrlPathRuleInfo> GetAuthSection()
        {
            try
            {
                AuthSection myoutputSection = (AuthSection)ConfigurationManager.GetSection("authSection");
                FailUrl = myoutputSection.FailUrl ?? "";
                var pathList = myoutputSection.AuthPathList;
                var list = new List<UrlPathRuleInfo>();
                foreach (AuthPathInfoElement item in pathList)
                {
                    list.Add(new UrlPathRuleInfo
                    {
                        PathInfo = item.PathInfo,
                        IsCheckSession = item.IsCheckSession,
                        IsCheckAuthorization = item.IsCheckAuthorization,
                        IsReg = item.IsReg
                    });
                }
                return list;
            }
            catch (Exception ex)
            {
                // Any read failure is rethrown as a new exception that keeps only the inner
                // message text.
                throw new Exception("读取认证模块配置异常" + ex.Message);
            }

        }

        private bool IsRequestUrlAuth(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            foreach (UrlPathRuleInfo pathInfo in AuthRuleList)
            {
                if (IsMatch(pathInfo, url))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsMatch(UrlPathRuleInfo pathInfo, string url)
        {
            // Rules with isCheckSession false never match.
            if (!pathInfo.IsCheckSession)
            {
                return false;
            }
            if (!pathInfo.IsReg)
            {
                // Case-insensitive substring test: "/admin" matches both "/Admin/list.aspx" and
                // "/shop/admin".
                return url.ToLower().IndexOf(pathInfo.PathInfo.ToLower()) > -1;
            }
            // The pattern is unanchored unless it anchors itself, so "/api/" also matches
            // "/v2/api/x".
            Regex reg = new Regex(pathInfo.PathInfo, RegexOptions.IgnoreCase);

            return reg.IsMatch(url);
        }


    }
}
