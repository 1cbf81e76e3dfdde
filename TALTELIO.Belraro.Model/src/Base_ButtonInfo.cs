/*
 * Describes one button record: its ID, name, title, image, code, type, remark and sort position,
 * plus a delete mark and create/modify audit data. Two fields get values as soon as an instance is
 * constructed, and the rest stay null until a caller fills them.
 */
using System;

namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// Base_ButtonInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class Base_ButtonInfo
	{
		public Base_ButtonInfo()
		{}
		#region Model
        private string _button_id;
        private string _button_name;
        private string _button_title;
        private string _button_img;
        private string _button_code;
        /// <summary>
        /// Nullable, so an unset sort position is null rather than 0.
        /// </summary>
        private decimal? _sortcode;
        private string _button_type;
        private string _button_remak;
        /// <summary>
        /// Each new instance starts with DELETEMARK 1, not null. The meaning of 1 is not shown
        /// here.
        /// </summary>
        private decimal? _deletemark=1M;
        /// <summary>
        /// Field initializers run on every construction, so CREATEDATE records the day the object
        /// was built, not the day it is saved. The value is a date-only string in the current
        /// culture's short date pattern. The same date can therefore give different text under
        /// different cultures, and it carries no time of day.
        /// </summary>
        private string _createdate = DateTime.Now.ToShortDateString();
        private string _createuserid;
        private string _createusername;
        private string _modifydate;
        private string _modifyuserid;
        private string _modifyusername;
		public string BUTTON_ID
		{
			set{ _button_id=value;}
			get{return _button_id;}
		}
		public string BUTTON_NAME
		{
			set{ _button_name=value;}
			get{return _button_name;}
		}
		public string BUTTON_TITLE
		{
			set{ _button_title=value;}
			get{return _button_title;}
		}
		public string BUTTON_IMG
		{
			set{ _button_img=value;}
			get{return _button_img;}
		}
		public string BUTTON_CODE
		{
			set{ _button_code=value;}
			get{return _button_code;}
		}
		public decimal? SORTCODE
		{
			set{ _sortcode=value;}
			get{return _sortcode;}
		}
		public string BUTTON_TYPE
		{
			set{ _button_type=value;}
			get{return _button_type;}
		}
		public string BUTTON_REMAK
		{
			set{ _button_remak=value;}
			get{return _button_remak;}
		}
		public decimal? DELETEMARK
		{
			set{ _deletemark=value;}
			get{return _deletemark;}
		}
		public string CREATEDATE
		{
			set{ _createdate=value;}
			get{return _createdate;}
		}
		public string CREATEUSERID
		{
			set{ _createuserid=value;}
			get{return _createuserid;}
		}
		public string CREATEUSERNAME
		{
			set{ _createusername=value;}
			get{return _createusername;}
		}
		public string MODIFYDATE
		{
			set{ _modifydate=value;}
			get{return _modifydate;}
		}
		public string MODIFYUSERID
		{
			set{ _modifyuserid=value;}
			get{return _modifyuserid;}
		}
		public string MODIFYUSERNAME
		{
			set{ _modifyusername=value;}
			get{return _modifyusername;}
		}
		#endregion Model

	}
}
