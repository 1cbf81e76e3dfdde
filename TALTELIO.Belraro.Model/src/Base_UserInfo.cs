/*
 * Holds one user row: id, code, account, password, name, sex, title, email, theme, security
 * question and answer, remark, delete mark, create/modify audit columns and an OEMSession string.
 * Every property is a direct get/set over a private field, so values are stored and returned
 * exactly as assigned, with no transformation or checks. There is no explicit constructor; a new
 * instance has DELETEMARK 1 and every other field null. Base_UserInfoCond extends this class with
 * an action flag, an organization list and a role list.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 用户信息表
    /// </summary>
    [Serializable]
    public class Base_UserInfo
    {
        #region Model
        /// <summary>
        /// Stored as a string and never generated here, so the key always comes from the caller.
        /// </summary>
        private string _user_id;
        private string _user_code;
        private string _user_account;
        /// <summary>
        /// Holds whatever string is assigned; this class does not alter it in any way.
        /// </summary>
        private string _user_pwd;
        private string _user_name;
        /// <summary>
        /// A nullable decimal with no meaning attached here to particular numbers; null leaves the
        /// value unset.
        /// </summary>
        private decimal? _user_sex;
        private string _title;
        private string _email;
        private string _theme;
        /// <summary>
        /// QUESTION and ANSWERQUESTION are independent strings; nothing ties one to the other or
        /// requires both to be set.
        /// </summary>
        private string _question;
        private string _answerquestion;
        private string _user_remark;
        /// <summary>
        /// Starts at 1 on every new instance, matching the other entity classes that have this
        /// column.
        /// </summary>
        private decimal? _deletemark = 1;
        /// <summary>
        /// Starts null, unlike Base_AppendPropertyInfo, whose CREATEDATE is filled at construction;
        /// here it stays null until assigned.
        /// </summary>
        private string _createdate;
        private string _createuserid;
        private string _createusername;
        private string _modifydate;
        private string _modifyuserid;
        private string _modifyusername;
        /// <summary>
        /// Backs OEMSession, which has no column description; it starts null.
        /// </summary>
        private string _oemsession;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string USER_ID
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        /// <summary>
        /// 用户编号
        /// </summary>
        public string USER_CODE
        {
            set { _user_code = value; }
            get { return _user_code; }
        }
        /// <summary>
        /// 用户账户
        /// </summary>
        public string USER_ACCOUNT
        {
            set { _user_account = value; }
            get { return _user_account; }
        }
        /// <summary>
        /// 用户密码
        /// </summary>
        public string USER_PWD
        {
            set { _user_pwd = value; }
            get { return _user_pwd; }
        }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string USER_NAME
        {
            set { _user_name = value; }
            get { return _user_name; }
        }
        /// <summary>
        /// 用户性别
        /// </summary>
        public decimal? USER_SEX
        {
            set { _user_sex = value; }
            get { return _user_sex; }
        }
        /// <summary>
        /// 职位
        /// </summary>
        public string TITLE
        {
            set { _title = value; }
            get { return _title; }
        }
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string EMAIL
        {
            set { _email = value; }
            get { return _email; }
        }
        /// <summary>
        /// 界面主题
        /// </summary>
        public string THEME
        {
            set { _theme = value; }
            get { return _theme; }
        }
        /// <summary>
        /// 密码提示问题
        /// </summary>
        public string QUESTION
        {
            set { _question = value; }
            get { return _question; }
        }
        /// <summary>
        /// 密码问题答案
        /// </summary>
        public string ANSWERQUESTION
        {
            set { _answerquestion = value; }
            get { return _answerquestion; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string USER_REMARK
        {
            set { _user_remark = value; }
            get { return _user_remark; }
        }
        /// <summary>
        /// 删除标记
        /// </summary>
        public decimal? DELETEMARK
        {
            set { _deletemark = value; }
            get { return _deletemark; }
        }
        /// <summary>
        /// 创建日期
        /// </summary>
        public string CREATEDATE
        {
            set { _createdate = value; }
            get { return _createdate; }
        }
        /// <summary>
        /// 创建用户主键
        /// </summary>
        public string CREATEUSERID
        {
            set { _createuserid = value; }
            get { return _createuserid; }
        }
        /// <summary>
        /// 创建用户
        /// </summary>
        public string CREATEUSERNAME
        {
            set { _createusername = value; }
            get { return _createusername; }
        }
        /// <summary>
        /// 修改日期
        /// </summary>
        public string MODIFYDATE
        {
            set { _modifydate = value; }
            get { return _modifydate; }
        }
        /// <summary>
        /// 修改用户主键
        /// </summary>
        public string MODIFYUSERID
        {
            set { _modifyuserid = value; }
            get { return _modifyuserid; }
        }
        /// <summary>
        /// 修改用户
        /// </summary>
        public string MODIFYUSERNAME
        {
            set { _modifyusername = value; }
            get { return _modifyusername; }
        }
        /// <summary>
        /// Inherited unchanged by Base_UserInfoCond, as are all the members here.
        /// </summary>
        public string OEMSession
        {
            set { _oemsession = value; }
            get { return _oemsession; }
        }
        #endregion
    }
}
