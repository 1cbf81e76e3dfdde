/*
 * Describes one role: its ID, a PARENTID, name, restriction text, remark, edit and delete
 * permissions, sort position, delete mark and create/modify audit data. Base_RolesCond derives
 * from this class and adds an action code, so every field here is also part of that query
 * condition.
 */
using System;

namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// Base_RolesInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class Base_RolesInfo
	{
		public Base_RolesInfo()
		{}
		#region Model
        private string _roles_id;
        private string _parentid;
        private string _roles_name;
        private string _role_restriction;
        private string _roles_remark;
        /// <summary>
        /// ALLOWEDIT, ALLOWDELETE and SORTCODE are nullable decimals, so they read as null until
        /// set.
        /// </summary>
        private decimal? _allowedit;
        private decimal? _allowdelete;
        private decimal? _sortcode;
        /// <summary>
        /// Each new instance starts with DELETEMARK 1, the same default used in Base_ButtonInfo and
        /// Base_UserGroupInfo.
        /// </summary>
        private decimal? _deletemark=1M;
        /// <summary>
        /// The create and modify dates are strings with no default, unlike Base_ButtonInfo, which
        /// stamps its CREATEDATE when constructed.
        /// </summary>
        private string _createdate;
        private string _createuserid;
        private string _createusername;
        private string _modifydate;
        private string _modifyuserid;
        private string _modifyusername;
		public string ROLES_ID
		{
			set{ _roles_id=value;}
			get{return _roles_id;}
		}
		public string PARENTID
		{
			set{ _parentid=value;}
			get{return _parentid;}
		}
		public string ROLES_NAME
		{
			set{ _roles_name=value;}
			get{return _roles_name;}
		}
		public string ROLE_RESTRICTION
		{
			set{ _role_restriction=value;}
			get{return _role_restriction;}
		}
		public string ROLES_REMARK
		{
			set{ _roles_remark=value;}
			get{return _roles_remark;}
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
		public string CREATEDATE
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
		public string MODIFYDATE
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
