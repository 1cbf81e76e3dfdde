using System;
namespace TALTELIO.Belraro.Model
{
	#region 日志信息
	
	/// <summary>
	/// 日志信息
	/// </summary>
	public class TALTELIOLogInfo
	{
		/// <summary>
		/// Not marked [Serializable], unlike most records here, so BinaryFormatter rejects it.
		/// LogID starts at 0 until assigned.
		/// </summary>
		long logID;
		
		/// <summary>
		/// Priority and Category start at their enums' zero value, and CreateTime at
		/// DateTime.MinValue, until set.
		/// </summary>
		LogPriority priority;

		string loginName; 

		string ip;

		LogCategory category;

		string logDesc;
		
		DateTime createTime;

		/// <summary>
		/// 日志ID
		/// </summary>
		public long LogID
		{
			get { return logID; }
			set { logID = value; }
		}
		/// <summary>
		/// 日志级别
		/// </summary>
		public LogPriority Priority
		{
			get { return priority; }
			set { priority = value; }
		}
		/// <summary>
		/// 登录名
		/// </summary>
		public string LoginName
		{
			get { return loginName; }
			set { loginName = value; }
		}
		/// <summary>
		/// IP
		/// </summary>
		public string IP
		{
			get { return ip; }
			set { ip = value; }
		}
		/// <summary>
		/// 日志类型
		/// </summary>
		public LogCategory Category
		{
			get { return category; }
			set { category = value; }
		}
		/// <summary>
		/// 日志描述
		/// </summary>
		public string LogDesc
		{
			get { return logDesc; }
			set { logDesc = value; }
		}
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime CreateTime
		{
			get { return createTime; }
			set { createTime = value; }
		}
		
	}
	
	#endregion
	
}
