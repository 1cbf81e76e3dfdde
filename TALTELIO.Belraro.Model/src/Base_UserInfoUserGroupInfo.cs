/*
 * Holds one record linking a USER_ID to a USERGROUP_ID under its own USERINFOUSERGROUP_ID, with
 * creator fields. Each property passes straight to its private field, and only the creation time
 * gets a value on construction.
 */
using System;
namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// Base_UserInfoUserGroupInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
    public class Base_UserInfoUserGroupInfo
    {
        public Base_UserInfoUserGroupInfo()
        { }
        #region Model
        private string _userinfousergroup_id;
        private string _user_id;
        private string _usergroup_id;
        /// <summary>
        /// Initialized from the local clock when the instance is built, so a new object already
        /// carries a timestamp. Assigning null clears it, and a later assignment overwrites it.
        /// </summary>
        private DateTime? _createdate = DateTime.Now;
        private string _createuserid;
        private string _createusername;
        public string USERINFOUSERGROUP_ID
        {
            set { _userinfousergroup_id = value; }
            get { return _userinfousergroup_id; }
        }
        public string USER_ID
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public string USERGROUP_ID
        {
            set { _usergroup_id = value; }
            get { return _usergroup_id; }
        }
        public DateTime? CREATEDATE
        {
            set { _createdate = value; }
            get { return _createdate; }
        }
        public string CREATEUSERID
        {
            set { _createuserid = value; }
            get { return _createuserid; }
        }
        public string CREATEUSERNAME
        {
            set { _createusername = value; }
            get { return _createusername; }
        }
        #endregion Model

    }
}
