/*
 * Holds one organization row: code, name, phones, managers, fax, zip code, address, a parent key,
 * a remark, a sort code, a delete mark and create/modify audit columns, plus an IsUser flag. Every
 * property is a direct get/set over a private field with no validation. Unlike
 * Base_AppendPropertyInfo, the audit dates here are strings, so whatever text the caller writes is
 * kept unparsed. A new instance has DELETEMARK 1, IsUser false, and all strings and SORTCODE null.
 * Base_OrganizationCond inherits all of these members.
 */
using System;
namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 数据实体类 Base_OrganizationInfo 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class Base_OrganizationInfo
    {
        /// <summary>
        /// Empty, so the only starting values come from the field initializers below: _deletemark
        /// is 1 and everything else takes its type default.
        /// </summary>
        public Base_OrganizationInfo()
        { }
        /// <summary>
        /// Kept as a string, so keys of any format fit; this class neither generates nor checks
        /// them.
        /// </summary>
        private string _organization_id;
        private string _organization_code;
        private string _organization_name;
        private string _organization_innerphone;
        private string _organization_outerphone;
        private string _organization_manager;
        private string _organization_assistantmanager;
        private string _organization_fax;
        private string _organization_zipcode;
        private string _organization_address;
        /// <summary>
        /// Holds another record's key as a plain string; nothing here checks that the key exists,
        /// that it differs from ORGANIZATION_ID, or that records chained through it avoid a loop.
        /// </summary>
        private string _parentid;
        private string _organization_remark;
        /// <summary>
        /// Nullable, so a record that never sets it has a null sort code rather than 0.
        /// </summary>
        private decimal? _sortcode;
        /// <summary>
        /// Starts at 1, the same initial value used by every entity class in this document that has
        /// a DELETEMARK column.
        /// </summary>
        private decimal? _deletemark = 1;
        /// <summary>
        /// A string, so any text is accepted and returned unchanged; converting to or from a date
        /// is left to the callers.
        /// </summary>
        private string _createdate;
        private string _createuserid;
        private string _createusername;
        private string _modifydate;
        private string _modifyuserid;
        private string _modifyusername;
        /// <summary>
        /// 主键
        /// </summary>
        public string ORGANIZATION_ID
        {
            set { _organization_id = value; }
            get { return _organization_id; }
        }
        /// <summary>
        /// 机构编码
        /// </summary>
        public string ORGANIZATION_CODE
        {
            set { _organization_code = value; }
            get { return _organization_code; }
        }
        /// <summary>
        /// 机构名称
        /// </summary>
        public string ORGANIZATION_NAME
        {
            set { _organization_name = value; }
            get { return _organization_name; }
        }
        /// <summary>
        /// 机构内部电话
        /// </summary>
        public string ORGANIZATION_INNERPHONE
        {
            set { _organization_innerphone = value; }
            get { return _organization_innerphone; }
        }
        /// <summary>
        /// 机构外部电话
        /// </summary>
        public string ORGANIZATION_OUTERPHONE
        {
            set { _organization_outerphone = value; }
            get { return _organization_outerphone; }
        }
        /// <summary>
        /// 单位负责人
        /// </summary>
        public string ORGANIZATION_MANAGER
        {
            set { _organization_manager = value; }
            get { return _organization_manager; }
        }
        /// <summary>
        /// 主管领导
        /// </summary>
        public string ORGANIZATION_ASSISTANTMANAGER
        {
            set { _organization_assistantmanager = value; }
            get { return _organization_assistantmanager; }
        }
        /// <summary>
        /// 机构传真
        /// </summary>
        public string ORGANIZATION_FAX
        {
            set { _organization_fax = value; }
            get { return _organization_fax; }
        }
        /// <summary>
        /// 机构邮编
        /// </summary>
        public string ORGANIZATION_ZIPCODE
        {
            set { _organization_zipcode = value; }
            get { return _organization_zipcode; }
        }
        /// <summary>
        /// 机构地址
        /// </summary>
        public string ORGANIZATION_ADDRESS
        {
            set { _organization_address = value; }
            get { return _organization_address; }
        }
        /// <summary>
        /// 父类主键
        /// </summary>
        public string PARENTID
        {
            set { _parentid = value; }
            get { return _parentid; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string ORGANIZATION_REMARK
        {
            set { _organization_remark = value; }
            get { return _organization_remark; }
        }
        /// <summary>
        /// 排序码
        /// </summary>
        public decimal? SORTCODE
        {
            set { _sortcode = value; }
            get { return _sortcode; }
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
        /// Has no column description, unlike the other members; as a bool it starts false and
        /// cannot be null.
        /// </summary>
        private bool _IsUser;
        public bool IsUser
        {
            // A plain setter with no effect on any other field.
            set { _IsUser = value; }
            get { return _IsUser; }
        }
    }
}
