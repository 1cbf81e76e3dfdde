/*
 * Pairs one role key with a list of right strings, so a role's whole set of rights travels as one
 * object.
 */
using System;
using System.Collections.Generic;

namespace TALTELIO.Belraro.Model.Cond
{
    /// <summary>
    /// 数据实体类 Base_RoleRightsCond 。
    /// </summary>
    [Serializable]
    public class Base_RoleRightsCond
    {

        #region Model
        private string _ROLES_ID;
        /// <summary>
        /// Null until assigned, so readers should allow for null as well as an empty list.
        /// </summary>
        private List<string> _RoleRightList;
        /// <summary>
        /// 主键ID
        /// </summary>
        public string ROLES_ID
        {
            set { _ROLES_ID = value; }
            get { return _ROLES_ID; }
        }
        public List<string> RoleRightList
        {
            set { _RoleRightList = value; }
            get { return _RoleRightList; }
        }
        #endregion
    }
}
