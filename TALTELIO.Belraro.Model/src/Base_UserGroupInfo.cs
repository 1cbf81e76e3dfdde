/*
 * Describes one user group: its ID, a PARENTID, code, name, remark, edit and delete permissions,
 * sort position, delete mark and create/modify audit data. Unlike Base_RolesInfo, the create and
 * modify dates here are nullable DateTime values rather than strings. Two fields get defaults at
 * construction, and the rest stay null until set.
 */
using System;

namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// Base_UserGroupInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class Base_UserGroupInfo
	{
		public Base_UserGroupInfo()
		{}
		#region Model
        private string _usergroup_id;
        private string _parentid;
        private string _usergroup_code;
        private string _usergroup_name;
        private string _usergroup_remark;
        /// <summary>
        /// ALLOWEDIT, ALLOWDELETE and SORTCODE are nullable decimals, so they read as null until
        /// set.
        /// </summary>
        private decimal? _allowedit;
        private decimal? _allowdelete;
        private decimal? _sortcode;
        /// <summary>
        /// Each new instance starts with DELETEMARK 1 instead of null.
        /// </summary>
        private decimal? _deletemark=1M;
        /// <summary>
        /// Stamped with the local date and time when the object is built, not when it is stored.
        /// </summary>
        private DateTime? _createdate= DateTime.Now;
        private string _createuserid;
        private string _createusername;
        /// <summary>
        /// Has no default, so MODIFYDATE stays null until a caller sets it after a change.
        /// </summary>
        private DateTime? _modifydate;
        private string _modifyuserid;
        private string _modifyusername;
		public string USERGROUP_ID
		{
			set{ _usergroup_id=value;}
			get{return _usergroup_id;}
		}
		public string PARENTID
		{
			set{ _parentid=value;}
			get{return _parentid;}
		}
		public string USERGROUP_CODE
		{
			set{ _usergroup_code=value;}
			get{return _usergroup_code;}
		}
		public string USERGROUP_NAME
		{
			set{ _usergroup_name=value;}
			get{return _usergroup_name;}
		}
		public string USERGROUP_REMARK
		{
			set{ _usergroup_remark=value;}
			get{return _usergroup_remark;}
		}
		public decimal? ALLOWEDIT
		{
			set{ _allowedit=value;}
			get{return _allowedit;}
		}
		public decimal? ALLOWDELETE
		{
			set{ _allowdelete=value;}
			get{return _allowdelete;}
		}
		public decimal? SORTCODE
		{
			set{ _sortcode=value;}
			get{return _sortcode;}
		}
		public decimal? DELETEMARK
		{
			set{ _deletemark=value;}
			get{return _deletemark;}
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
		public DateTime? MODIFYDATE
		{
			set{ _modifydate=value;}
			get{return _modifydate;}
		}
		public string MODIFYUSERID
		{
			set{ _modifyuserid=value;}
			get{return _modifyuserid;}
		}
		public string MODIFYUSERNAME
		{
			set{ _modifyusername=value;}
			get{return _modifyusername;}
		}
		#endregion Model

	}
}
