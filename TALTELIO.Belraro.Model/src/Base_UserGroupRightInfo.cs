/*
 * Serializable data holder for one user-group right record, pairing a user group ID with a menu ID
 * and recording who created the link and when. Every property is a plain get/set over its own
 * backing field with no validation, so any value, null included, is stored and returned exactly as
 * given.
 */
using System;


namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 用户组授权实体
    /// </summary>
    [Serializable]
    public class Base_UserGroupRightInfo
    {
        #region Constructor 构造函数
        /// <summary>
        /// 用户组授权构造函数
        /// </summary>
        public Base_UserGroupRightInfo()
        { }
        #endregion

        #region 私有成员变量并提供属性
        private string _usergroupright_id;
        /// <summary>
        ///用户组权限ID
        /// </summary>
        public string USERGROUPRIGHT_ID
        {
            get { return _usergroupright_id; }
            set { _usergroupright_id = value; }
        }

        private string _usergroup_id;
        /// <summary>
        /// 用户组ID
        /// </summary>
        public string USERGROUP_ID
        {
            get { return _usergroup_id; }
            set { _usergroup_id = value; }
        }

        private string _menu_id;
        /// <summary>
        /// 菜单ID
        /// </summary>
        public string MENU_ID
        {
            get { return _menu_id; }
            set { _menu_id = value; }
        }

        /// <summary>
        /// The creation time defaults to the clock reading taken when the object is constructed, so
        /// a new instance carries a non-null CREATEDATE unless a caller overwrites it; null may
        /// still be assigned because the type is nullable.
        /// </summary>
        private Nullable<DateTime> _createdate = DateTime.Now;
        /// <summary>
        /// 创建时间
        /// </summary>
        public Nullable<DateTime> CREATEDATE
        {
            get { return _createdate; }
            set { _createdate = value; }
        }

        private string _createuserid;
        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CREATEUSERID
        {
            get { return _createuserid; }
            set { _createuserid = value; }
        }

        private string _createusername;
        /// <summary>
        /// 创建人名称
        /// </summary>
        public string CREATEUSERNAME
        {
            get { return _createusername; }
            set { _createusername = value; }
        }

        #endregion
    }
}
