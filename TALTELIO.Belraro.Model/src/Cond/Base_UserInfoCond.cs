/*
 * Extends Base_UserInfo with an action flag, a list of organization entries and a list of role
 * strings, so one object carries a user row together with its organizations and roles.
 */
using System;
using System.Collections.Generic;

namespace TALTELIO.Belraro.Model.Cond
{
    /// <summary>
    /// 用户实体类
    /// </summary>
    [Serializable]
    public class Base_UserInfoCond : Base_UserInfo
    {
        /// <summary>
        /// 操作标志
        /// 0：新增
        /// 1：修改
        /// </summary>
        private Int32 _action;
        public Int32 action
        {
            set { _action = value; }
            get { return _action; }
        }
        /// <summary>
        /// Both lists start null rather than empty, so calling Add before assigning a list throws
        /// NullReferenceException.
        /// </summary>
        private List<Base_UserOrgInfo> _orgID;
        public List<Base_UserOrgInfo> orgID
        {
            set { _orgID = value; }
            get { return _orgID; }
        }

        private List<string> _rolelist;
        public List<string> RoleList
        {
            set { _rolelist = value; }
            get { return _rolelist; }
        }
    }
}
