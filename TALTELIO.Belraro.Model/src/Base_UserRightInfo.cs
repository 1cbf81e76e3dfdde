/*
 * A serializable record linking a user to a menu, together with who created that link and when.
 * Each property simply reads or writes its private field. No value is checked, so null or empty
 * ids are kept as given.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 实体类Base_UserRight 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class Base_UserRightInfo
    {
        /// <summary>
        /// The body is empty, but the field initializers still run, so every new instance gets its
        /// own creation time.
        /// </summary>
        public Base_UserRightInfo()
        { }
        #region 私有变量
        private string _userright_id;

        private string _user_id;

        private string _menu_id;

        private string _createuserid;

        private string _createusername;
        /// <summary>
        /// Each object is stamped with the local clock time at the moment it is constructed.
        /// Because the type is nullable, callers may overwrite the stamp or clear it.
        /// </summary>
        private DateTime? _createdate = DateTime.Now;
        #endregion

        #region 公共属性
        /// <summary>
        /// USERRIGHT_ID
        /// </summary> 
        public string USERRIGHT_ID
        {
            get { return _userright_id; }
            set { _userright_id = value; }
        }
        /// <summary>
        /// USER_ID
        /// </summary> 
        public string USER_ID
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        /// <summary>
        /// MENU_ID
        /// </summary> 
        public string MENU_ID
        {
            get { return _menu_id; }
            set { _menu_id = value; }
        }
        /// <summary>
        /// CREATEDATE
        /// </summary> 
        public DateTime? CREATEDATE
        {
            get { return _createdate; }
            // Setting this property replaces the construction-time default.
            set { _createdate = value; }
        }
        /// <summary>
        /// CREATEUSERID
        /// </summary> 
        public string CREATEUSERID
        {
            get { return _createuserid; }
            set { _createuserid = value; }
        }
        /// <summary>
        /// CREATEUSERNAME
        /// </summary> 
        public string CREATEUSERNAME
        {
            get { return _createusername; }
            set { _createusername = value; }
        }

        #endregion
    }
}
