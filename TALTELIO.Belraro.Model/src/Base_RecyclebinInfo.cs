/*
 * Describes one recycle-bin definition: its ID, name, database, table, key field, event field and
 * remark, plus who created it and when. All fields are plain strings except the creation time,
 * which is set at construction.
 */
using System;

namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// Base_RecyclebinInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class Base_RecyclebinInfo
	{
		public Base_RecyclebinInfo()
		{}
		#region Model
        private string _recyclebin_id;
        private string _recyclebin_name;
        private string _recyclebin_database;
        private string _recyclebin_table;
        private string _recyclebin_fieldkey;
        private string _recyclebin_eventfield;
        private string _recyclebin_remark;
        private string _createuserid;
        private string _createusername;
        /// <summary>
        /// Holds the full local date and time of construction, unlike Base_ButtonInfo, which keeps
        /// only a date string. Because it is nullable, a caller can clear it to null.
        /// </summary>
        private DateTime? _createdate= DateTime.Now;
		public string RECYCLEBIN_ID
		{
			set{ _recyclebin_id=value;}
			get{return _recyclebin_id;}
		}
		public string RECYCLEBIN_NAME
		{
			set{ _recyclebin_name=value;}
			get{return _recyclebin_name;}
		}
		public string RECYCLEBIN_DATABASE
		{
			set{ _recyclebin_database=value;}
			get{return _recyclebin_database;}
		}
		public string RECYCLEBIN_TABLE
		{
			set{ _recyclebin_table=value;}
			get{return _recyclebin_table;}
		}
		public string RECYCLEBIN_FIELDKEY
		{
			set{ _recyclebin_fieldkey=value;}
			get{return _recyclebin_fieldkey;}
		}
		public string RECYCLEBIN_EVENTFIELD
		{
			set{ _recyclebin_eventfield=value;}
			get{return _recyclebin_eventfield;}
		}
		public string RECYCLEBIN_REMARK
		{
			set{ _recyclebin_remark=value;}
			get{return _recyclebin_remark;}
		}
		public DateTime? CREATEDATE
		{
			set{ _createdate=value;}
			get{return _createdate;}
		}
		public string CREATEUSERID
		{
			set{ _createuserid=value;}
			get{return _createuserid;}
		}
		public string CREATEUSERNAME
		{
			set{ _createusername=value;}
			get{return _createusername;}
		}
		#endregion Model

	}
}
