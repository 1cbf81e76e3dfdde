/*
 * Links one role to one menu with a rights level, and records when the link was created and by
 * whom. The role, menu and creator are kept as string IDs, and the creation date is kept as a
 * string.
 */
using System;

namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// 角色权限表
	/// </summary>
	[Serializable]
	public class Base_RoleRightInfo
	{
		public Base_RoleRightInfo()
		{}
		#region Model
        private string _roleright_id;
        private string _roles_id;
        private string _menu_id;
        private string _createdate;
        private string _createuserid;
        private string _createusername;
        /// <summary>
        /// A plain int, so an instance that is never set holds 0. That is none of the levels 1, 3
        /// and 5 listed on RightsLevel.
        /// </summary>
        private int _rightslevel;
		public string ROLERIGHT_ID
		{
			set{ _roleright_id=value;}
			get{return _roleright_id;}
		}
		/// <summary>
		/// 角色ID
		/// </summary>
		public string ROLES_ID
		{
			set{ _roles_id=value;}
			get{return _roles_id;}
		}
		/// <summary>
		/// 菜单ID
		/// </summary>
		public string MENU_ID
		{
			set{ _menu_id=value;}
			get{return _menu_id;}
		}
		/// <summary>
		/// 创建时间
		/// </summary>
		public string CREATEDATE
		{
			set{ _createdate=value;}
			get{return _createdate;}
		}
		/// <summary>
		/// 创建人ID
		/// </summary>
		public string CREATEUSERID
		{
			set{ _createuserid=value;}
			get{return _createuserid;}
		}
		/// <summary>
		/// 创建人名称
		/// </summary>
		public string CREATEUSERNAME
		{
			set{ _createusername=value;}
			get{return _createusername;}
		}
		/// <summary>
		/// 权限等级(1:无权限,3:修改权限,5:删除权限)
		/// </summary>
        public int RightsLevel
		{
			set{ _rightslevel=value;}
			get{return _rightslevel;}
		}
		#endregion Model
	}
}
