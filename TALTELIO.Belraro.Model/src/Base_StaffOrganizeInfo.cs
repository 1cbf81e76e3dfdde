/*
 * Holds one record linking an ORGANIZATION_ID and a USER_ID under its own STAFFORGANIZE_ID,
 * together with creator fields. Every property is a string passed straight through to its private
 * field, and a new instance has all six null.
 */
using System;
namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// Base_StaffOrganizeInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
    public class Base_StaffOrganizeInfo
    {
        public Base_StaffOrganizeInfo()
        { }
        #region Model
        private string _stafforganize_id;
        private string _organization_id;
        private string _user_id;
        /// <summary>
        /// CREATEDATE is kept as text, so no date parsing or format check happens here, and
        /// whatever string is assigned comes back unchanged.
        /// </summary>
        private string _createdate;
        private string _createuserid;
        private string _createusername;
        public string STAFFORGANIZE_ID
        {
            set { _stafforganize_id = value; }
            get { return _stafforganize_id; }
        }
        public string ORGANIZATION_ID
        {
            set { _organization_id = value; }
            get { return _organization_id; }
        }
        public string USER_ID
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public string CREATEDATE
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
