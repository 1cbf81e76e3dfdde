/*
 * Describes one stored file: folder, receipt number, PDF and SWF reading paths, name, extension,
 * abstract, author, keywords, dates, version, size, download count, target and business object,
 * security level, language, type, save path, user, team and status. Most properties carry
 * XmlAttribute, so XmlSerializer writes them as attributes of the element. Several non-nullable
 * numeric fields start at Int32.MinValue and the dates start at a fixed parsed value, so an
 * unassigned field differs from 0. FILE_ID, FOLDER_ID and DOWN_AMOUNT start at 0 instead. Unlike
 * the other entity classes, it is not marked Serializable.
 */
using System;
using System.Xml.Serialization;

namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// TB_TALTELIO_FILE:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class TB_TALTELIO_FILEInfo
	{
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor; this empty one satisfies that,
		/// and all starting values come from the field initializers.
		/// </summary>
		public TB_TALTELIO_FILEInfo()
		{}
		#region Model
		/// <summary>
		/// Has no initializer, so FILE_ID starts at 0, unlike the Int32.MinValue start of FILE_EXT
		/// or STATUS.
		/// </summary>
		decimal _file_id;
		/// <summary>
		/// FOLDER_ID, FILE_SIZE and DOWN_AMOUNT have no XmlAttribute, and TEAM_ID, a nullable that
		/// cannot be an attribute, is an XmlElement, so XmlSerializer writes them as child elements.
		/// </summary>
		private decimal folder_id;
		private string _singlereceipt;
		private string _pdf_path;
		private string _swf_path;
		private string _file_name;
		/// <summary>
		/// Int32.MinValue converted to decimal is -2147483648, so an unassigned FILE_EXT serializes
		/// as the attribute value "-2147483648".
		/// </summary>
		private decimal _file_ext=Int32.MinValue;
        private string _file_abst;
        private string _file_author;
		private string _keyw;
        private string _file_version;
		private string _secret_lvl;
        private string _lang_type;
		private string _file_type;
		/// <summary>
		/// A string rather than a number, so size text is kept in whatever units or format the
		/// caller writes.
		/// </summary>
		private string _file_size;
		private decimal _down_amount;
		/// <summary>
		/// DEST_OBJ and BIZ_OBJ share this starting value of -2147483648, which lies outside the 1
		/// and 2 listed in their property comments and stays until assigned.
		/// </summary>
		private decimal _dest_obj=Int32.MinValue;
		private decimal _biz_obj=Int32.MinValue;
		private string _save_path;
		private string _user_id;
		/// <summary>
		/// The only nullable field in this class; null means no team value, while every other
		/// numeric field always holds a number.
		/// </summary>
		private decimal? _team_id;
		/// <summary>
		/// STATUS starts at -2147483648 like FILE_EXT, so an unassigned status can be told apart
		/// from 0.
		/// </summary>
		private decimal _status=Int32.MinValue;
		/// <summary>
		/// Convert.ToDateTime parses this string with the current culture once per instance. All
		/// three date fields start at the same value, and XmlSerializer writes that value unless it
		/// is reassigned.
		/// </summary>
		private DateTime _file_crt_date=Convert.ToDateTime("1900-1-1");
        private DateTime _create_time = Convert.ToDateTime("1900-1-1");
		private DateTime _upd_time = Convert.ToDateTime("1900-1-1");


        /// <summary>
        /// 节点编号
        /// </summary>
        public decimal FOLDER_ID
        {
            set { folder_id = value; }
            get { return folder_id; }
        }
        /// <summary>
        /// 单位收文编号
        /// </summary>
        [XmlAttribute(AttributeName = "SINGLERECEIPT")]
        public string SINGLERECEIPT
        {
            set { _singlereceipt = value; }
            get { return _singlereceipt; }
        }
        /// <summary>
        /// 用于阅读的PDF文件路径
        /// </summary>
        [XmlAttribute(AttributeName = "PDF_PATH")]
        public string PDF_PATH
        {
            set { _pdf_path = value; }
            get { return _pdf_path; }
        }
        /// <summary>
        /// 用于阅读的SWF文件路径
        /// </summary>
        [XmlAttribute(AttributeName = "SWF_PATH")]
        public string SWF_PATH
        {
            set { _swf_path = value; }
            get { return _swf_path; }
        }
		/// <summary>
		/// 文件id
		/// </summary>
		[XmlAttribute(AttributeName = "FILE_ID")]
		public decimal FILE_ID
		{
			// FILE_ID is written as the FILE_ID attribute even while it is still 0.
			set{ _file_id=value;}
			get{return _file_id;}
		}
		/// <summary>
		/// 文件名
		/// </summary>
		[XmlAttribute(AttributeName = "FILE_NAME")]
		public string FILE_NAME
		{
			set{ _file_name=value;}
			get{return _file_name;}
		}
		/// <summary>
		/// 文件后缀
		/// </summary>
		[XmlAttribute(AttributeName = "FILE_EXT")]
		public decimal FILE_EXT
		{
			set{ _file_ext=value;}
			get{return _file_ext;}
		}
		/// <summary>
		/// 文件摘要
		/// </summary>
		[XmlAttribute(AttributeName = "FILE_ABST")]
		public string FILE_ABST
		{
			set{ _file_abst=value;}
			get{return _file_abst;}
		}
		/// <summary>
		/// 文件作者
		/// </summary>
		[XmlAttribute(AttributeName = "FILE_AUTHOR")]
		public string FILE_AUTHOR
		{
			set{ _file_author=value;}
			get{return _file_author;}
		}
		/// <summary>
		/// 文件关键字
		/// </summary>
		[XmlAttribute(AttributeName = "KEYW")]
		public string KEYW
		{
			set{ _keyw=value;}
			get{return _keyw;}
		}
		/// <summary>
		/// 文件创建日期
		/// </summary>
		[XmlAttribute(AttributeName = "FILE_CRT_DATE")]
		public DateTime FILE_CRT_DATE
		{
			set{ _file_crt_date=value;}
			get{return _file_crt_date;}
		}
		/// <summary>
		/// 文件版本号
		/// </summary>
		[XmlAttribute(AttributeName = "FILE_VERSION")]
		public string FILE_VERSION
		{
			set{ _file_version=value;}
			get{return _file_version;}
		}
		/// <summary>
		/// 文件大小
		/// </summary>
		public string FILE_SIZE
		{
			set{ _file_size=value;}
			get{return _file_size;}
		}
		/// <summary>
		/// 文件下载次数
		/// </summary>
		public decimal DOWN_AMOUNT
		{
			set{ _down_amount=value;}
			get{return _down_amount;}
		}
		/// <summary>
		/// 目标对象（1：DOC文档、2：共享文档）
		/// </summary>
		[XmlAttribute(AttributeName = "DEST_OBJ")]
		public decimal DEST_OBJ
		{
			// Stores any decimal; nothing limits DEST_OBJ to the values listed above.
			set { _dest_obj = value; }
			get{return _dest_obj;}
		}
		/// <summary>
		/// 业务对象（1：档案、2：普通文件）
		/// </summary>
		[XmlAttribute(AttributeName = "BIZ_OBJ")]
		public decimal BIZ_OBJ
		{
			set{ _biz_obj=value;}
			get{return _biz_obj;}
		}
		/// <summary>
		/// 密级
		/// </summary>
		[XmlAttribute(AttributeName = "SECRET_LVL")]
		public string SECRET_LVL
		{
			set{ _secret_lvl=value;}
			get{return _secret_lvl;}
		}
		/// <summary>
		/// 语言类型
		/// </summary>
		[XmlAttribute(AttributeName = "LANG_TYPE")]
		public string LANG_TYPE
		{
            set { _lang_type = value; }
            get { return _lang_type; }
		}
		/// <summary>
		/// 文件类型
		/// </summary>
		[XmlAttribute(AttributeName = "FILE_TYPE")]
		public string FILE_TYPE
		{
			set{ _file_type=value;}
			get{return _file_type;}
		}
		/// <summary>
		/// 存储路径
		/// </summary>
		[XmlAttribute(AttributeName = "SAVE_PATH")]
		public string SAVE_PATH
		{
			set{ _save_path=value;}
			get{return _save_path;}
		}
		/// <summary>
		/// 用户Id
		/// </summary>
		[XmlAttribute(AttributeName = "USER_ID")]
		public string USER_ID
		{
			set{ _user_id=value;}
			get{return _user_id;}
		}
		
		/// <summary>
		/// 团队id
		/// </summary>
		[XmlElement(ElementName = "TEAM_ID")]
		public decimal? TEAM_ID
		{
			set{ _team_id=value;}
			get{return _team_id;}
		}
		/// <summary>
		/// 状态
		/// </summary>
		[XmlAttribute(AttributeName = "STATUS")]
		public decimal STATUS
		{
			// Setting STATUS does not touch UPD_TIME; every field here changes only through its
			// own setter.
			set{ _status=value;}
			get{return _status;}
		}
		/// <summary>
		/// 创建时间
		/// </summary>
		[XmlAttribute(AttributeName = "CREATE_TIME")]
		public DateTime CREATE_TIME
		{
			set{ _create_time=value;}
			get{return _create_time;}
		}
		/// <summary>
		/// 修改时间
		/// </summary>
		[XmlAttribute(AttributeName = "UPD_TIME")]
		public DateTime UPD_TIME
		{
			set{ _upd_time=value;}
			get{return _upd_time;}
		}
		#endregion Model

	}
}
