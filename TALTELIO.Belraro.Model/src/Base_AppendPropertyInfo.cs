/*
 * Holds one row describing an extra input field on a page: the function and page address it
 * belongs to, and the control's id, name, type, data source, size, maximum length, style,
 * validation rule, column span and event. A sort code, a delete mark and create/modify audit
 * columns follow. Each property is a bare get/set pair over its private field with no checks, so
 * null, empty or out-of-range values are stored as given. Numeric columns are nullable decimals,
 * so null can mean "not set". A new instance starts with DELETEMARK 1 and CREATEDATE at the moment
 * of construction; every other field starts null.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 数据实体类 Base_AppendPropertyInfo 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class Base_AppendPropertyInfo
    {

        #region Model
        private string _property_id;
        private string _property_function;
        private string _property_functionurl;
        private string _property_control_id;
        private string _property_name;
        /// <summary>
        /// A nullable decimal rather than an enum; the class attaches no meaning to particular
        /// values, so callers decide which numbers are valid control types.
        /// </summary>
        private decimal? _property_control_type;
        private string _property_control_datasource;
        /// <summary>
        /// Stored as a string, unlike PROPERTY_CONTROL_MAXLENGTH, so nothing here parses or
        /// range-checks it.
        /// </summary>
        private string _property_control_length;
        /// <summary>
        /// Nullable, so null and 0 stay distinct: null leaves the maximum unset, while 0 is a
        /// stored value like any other.
        /// </summary>
        private decimal? _property_control_maxlength;
        private string _property_control_style;
        private string _property_control_validator;
        private decimal? _property_colspan;
        private string _property_event;
        /// <summary>
        /// Left null on a new instance, so anything that orders records by it has to decide where
        /// null sort codes go.
        /// </summary>
        private decimal? _sortcode;
        /// <summary>
        /// Starts at 1 on every new instance, so a freshly built record already carries 1 unless a
        /// caller overwrites it or assigns null.
        /// </summary>
        private decimal? _deletemark = 1;
        /// <summary>
        /// Captured from the local clock when the object is constructed, not when it is saved; an
        /// instance built at 09:00 and saved at 09:05 keeps 09:00 unless CREATEDATE is assigned.
        /// </summary>
        private DateTime? _createdate = DateTime.Now;
        private string _createuserid;
        private string _createusername;
        /// <summary>
        /// Unlike CREATEDATE this starts null and is filled only when a caller assigns it.
        /// </summary>
        private DateTime? _modifydate;
        private string _modifyuserid;
        private string _modifyusername;
        /// <summary>
        /// 属性ID
        /// </summary>
        public string PROPERTY_ID
        {
            // Like every setter in this class, this stores the value directly, with no trimming or
            // validation.
            set { _property_id = value; }
            get { return _property_id; }
        }
        /// <summary>
        /// 所属功能
        /// </summary>
        public string PROPERTY_FUNCTION
        {
            set { _property_function = value; }
            get { return _property_function; }
        }
        /// <summary>
        /// 页面地址
        /// </summary>
        public string PROPERTY_FUNCTIONURL
        {
            set { _property_functionurl = value; }
            get { return _property_functionurl; }
        }
        /// <summary>
        /// 控件ID
        /// </summary>
        public string PROPERTY_CONTROL_ID
        {
            set { _property_control_id = value; }
            get { return _property_control_id; }
        }
        /// <summary>
        /// 属性名称
        /// </summary>
        public string PROPERTY_NAME
        {
            set { _property_name = value; }
            get { return _property_name; }
        }
        /// <summary>
        /// 控件类型
        /// </summary>
        public decimal? PROPERTY_CONTROL_TYPE
        {
            set { _property_control_type = value; }
            get { return _property_control_type; }
        }
        /// <summary>
        /// 数据源字段
        /// </summary>
        public string PROPERTY_CONTROL_DATASOURCE
        {
            set { _property_control_datasource = value; }
            get { return _property_control_datasource; }
        }
        /// <summary>
        /// 控件属性
        /// </summary>
        public string PROPERTY_CONTROL_LENGTH
        {
            set { _property_control_length = value; }
            get { return _property_control_length; }
        }
        /// <summary>
        /// 文本最大字符数
        /// </summary>
        public decimal? PROPERTY_CONTROL_MAXLENGTH
        {
            set { _property_control_maxlength = value; }
            get { return _property_control_maxlength; }
        }
        /// <summary>
        /// 自定义样式
        /// </summary>
        public string PROPERTY_CONTROL_STYLE
        {
            set { _property_control_style = value; }
            get { return _property_control_style; }
        }
        /// <summary>
        /// 验证规则
        /// </summary>
        public string PROPERTY_CONTROL_VALIDATOR
        {
            set { _property_control_validator = value; }
            get { return _property_control_validator; }
        }
        /// <summary>
        /// 所占列数
        /// </summary>
        public decimal? PROPERTY_COLSPAN
        {
            set { _property_colspan = value; }
            get { return _property_colspan; }
        }
        /// <summary>
        /// 自定义事件
        /// </summary>
        public string PROPERTY_EVENT
        {
            set { _property_event = value; }
            get { return _property_event; }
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
        public DateTime? CREATEDATE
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
        public DateTime? MODIFYDATE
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
        #endregion
    }
}
