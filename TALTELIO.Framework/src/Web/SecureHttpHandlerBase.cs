/*
 * Base class for HTTP handlers. ProcessRequest stores the request context and then calls the
 * subclass's Process. The UserID and UserInfo properties read the current user's data from that
 * context's Items under fixed keys.
 */
using System;
using System.Web;
using System.Collections.Generic;

namespace TALTELIO.Framework.Web
{
    /// <summary>
    /// 验证权限的处理ashx的基类
    /// </summary>
    public abstract class SecureHttpHandlerBase : IHttpHandler
    {
        protected SecureHttpHandlerBase()
        {
            
        }

        public void ProcessRequest(HttpContext context)
        {
            // The context is stored before Process runs, so Context, UserID and UserInfo are
            // usable inside it.
            _context = context;
            Process();
        }

        public abstract void Process();

        private HttpContext _context;
        /// <summary>
        /// HttpContext
        /// </summary>
        public HttpContext Context
        {
            get
            {
                return _context;
            }
        }

        /// <summary>
        /// Returning false keeps each instance to a single request, which matters because _context
        /// is held per instance.
        /// </summary>
        public virtual bool IsReusable
        {
            get { return false; }
        }

        #region 公共属性
        /// <summary>
        /// 当前登录员工的UserID
        /// </summary>
        public string UserID
        {
            get
            {
                // A missing entry yields an empty string, because Convert.ToString turns null into
                // String.Empty.
                return System.Convert.ToString(_context.Items["____userid"]);
            }
        }

        /// <summary>
        /// 当前登录员工的信息
        /// </summary>
        public Dictionary<string, string> UserInfo
        {
            get
            {
                // Yields null when the entry is missing or holds another type.
                return Context.Items["____userinfo"] as Dictionary<string, string>;
            }
        }

        #endregion

    }

}
