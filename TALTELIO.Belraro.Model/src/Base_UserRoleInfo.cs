/*
 * Serializable data holder that links a user ID to a role ID and records who created the link, one
 * instance per assignment. All properties pass straight through to their backing fields with no
 * checks or defaults, so any value never set reads back as null.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 用户角色实体
    /// </summary>
    [Serializable]
    public class Base_UserRoleInfo
    {
        #region Constructor 构造函数

        /// <summary>
        /// 用户授权构造函数
        /// </summary>
        public Base_UserRoleInfo()
        { }

        #endregion


        #region 私有成员变量并提供属性

        private string _userrole_id;
        /// <summary>
        ///用户权限ID
        /// </summary>
        public string USERROLE_ID
        {
            get { return _userrole_id; }
            set { _userrole_id = value; }
        }

        private string _user_id;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string USER_ID
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private string _roles_id;
        /// <summary>
        /// 角色ID
        /// </summary>
        public string ROLES_ID
        {
            get { return _roles_id; }
            set { _roles_id = value; }
        }



        /// <summary>
        /// Unlike the user-group right entity, the creation time here is held as a string with no
        /// default, so it stays null until set and its format is whatever the caller supplies;
        /// nothing in this class parses or checks it.
        /// </summary>
        private string _createdate;
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CREATEDATE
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
