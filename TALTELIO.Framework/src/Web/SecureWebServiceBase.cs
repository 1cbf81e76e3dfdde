/*
 * Web service base class reading the user ID and user info from the current request's
 * Context.Items under fixed keys.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;

namespace TALTELIO.Framework.Web
{
	/// <summary>
	/// 需要用户认证的WebService父类
	/// </summary>
	public class SecureWebServiceBase : WebService
	{
		/// <summary>
		/// 用户ID
		/// </summary>
		public string UserID
		{
			get
			{
				// Convert.ToString turns a missing entry into an empty string, not null.
				return Convert.ToString(Context.Items["____userid"]);
			}
		}

		/// <summary>
		/// 用户信息
		/// </summary>
		public Dictionary<string, string> UserInfo
		{ 
			get
			{
				// Null when the entry is missing or of another type.
				return Context.Items["____userinfo"] as Dictionary<string, string>;
			}
		}
	}
}
