using System;
namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// 数据实体类 Base_SysMenuInfo 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class Base_SysMenuInfo
	{
        public Base_SysMenuInfo()
        {}

        #region Model
        private string _menu_id;
        private string _parentid;
        private string _menu_name;
        private string _menu_title;
        private string _menu_img;
        private decimal? _menu_type;
        private string _navigateurl;
        private string _target;
        private decimal? _allowedit;
        private decimal? _allowdelete;
        private decimal? _sortcode;
        /// <summary>
        /// Every new menu gets DELETEMARK 1 unless the caller overwrites it.
        /// </summary>
        private decimal? _deletemark = 1;
        /// <summary>
        /// A new menu starts with today's date in the current culture's short format, as a new
        /// button does. This is unlike the organization and user records, whose CREATEDATE starts
        /// null.
        /// </summary>
        private string _createdate = DateTime.Now.ToShortDateString();
        private string _createuserid;
        private string _createusername;
        private string _modifydate;
        private string _modifyuserid;
        private string _modifyusername;

        public string MENU_ID
        {
            set{ _menu_id=value;}
            get{return _menu_id;}
        }

        /// <summary>
        /// PARENTID holds another menu's MENU_ID. It is a plain string and is not checked against
        /// existing menus here.
        /// </summary>
        public string PARENTID
        {
            set { _parentid = value; }
            get { return _parentid; }
        }

        public string MENU_NAME
        {
            set{ _menu_name=value;}
            get{return _menu_name;}
        }

        /// <summary>
        /// 根据配置文件产生，无需修改
        /// </summary>
        public string MENU_TITLE
        {
            set { _menu_title = value; }
            get { return _menu_title; }
        }
        /// <summary>
        /// 文件夹的样式
        /// </summary>
        public string MENU_IMG
        {
            set{ _menu_img=value;}
            get{return _menu_img;}
        }
        /// <summary>
        /// 权限管理中：类型(0.页面功能.1.隐性功能2权限)
        /// </summary>
        public decimal? MENU_TYPE
        {
            // The comment lists the codes 0, 1 and 2, but a decimal? also accepts null and any
            // other number.
            set { _menu_type = value; }
            get { return _menu_type; }
        }
        /// <summary>
        /// 页面地址
        /// </summary>
        public string NAVIGATEURL
        {
            set{ _navigateurl=value;}
            get{return _navigateurl;}
        }
        /// <summary>
        /// 窗体打开方式
        /// _blank:新开窗口
        /// _parent:浏览器窗口
        /// _frame:返回本窗口
        /// </summary>
        public string TARGET
        {
            // TARGET is free text. The values in the comment are not enforced here.
            set{ _target=value;}
            get{return _target;}
        }
        /// <summary>
        /// 权限管理中:是否允许编辑
        /// </summary>
        public decimal? ALLOWEDIT
        {
            // ALLOWEDIT and ALLOWDELETE are decimal? flags, so null is a separate state from 0.
            set{ _allowedit=value;}
            get{return _allowedit;}
        }
        /// <summary>
        /// 权限管理中：是否允许删除
        /// </summary>
        public decimal? ALLOWDELETE
        {
            set{ _allowdelete=value;}
            get{return _allowdelete;}
        }
        /// <summary>
        /// 排序码
        /// </summary>
        public decimal? SORTCODE
        {
            set{ _sortcode=value;}
            get{return _sortcode;}
        }
        /// <summary>
        /// 删除标记
        /// </summary>
        public decimal? DELETEMARK
        {
            set{ _deletemark=value;}
            get{return _deletemark;}
        }
        /// <summary>
        /// 创建日期
        /// </summary>
        public string CREATEDATE
        {
            set{ _createdate=value;}
            get{return _createdate;}
        }
        /// <summary>
        /// 创建用户主键
        /// </summary>
        public string CREATEUSERID
        {
            set{ _createuserid=value;}
            get{return _createuserid;}
        }
        /// <summary>
        /// 创建用户
        /// </summary>
        public string CREATEUSERNAME
        {
            set{ _createusername=value;}
            get{return _createusername;}
        }
        /// <summary>
        /// 修改日期
        /// </summary>
        public string MODIFYDATE
        {
            set{ _modifydate=value;}
            get{return _modifydate;}
        }
        /// <summary>
        /// 修改用户主键
        /// </summary>
        public string MODIFYUSERID
        {
            set{ _modifyuserid=value;}
            get{return _modifyuserid;}
        }
        /// <summary>
        /// 修改用户
        /// </summary>
        public string MODIFYUSERNAME
        {
            set { _modifyusername = value; }
            get { return _modifyusername; }
        }
        #endregion Model

	}
}
