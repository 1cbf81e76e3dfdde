/*
 * Describes one file record owned by a user. It keeps IDs, name, extension code, abstract,
 * keywords, author, version, size, download count, destination and business objects with their
 * names, security level, language, type, and save, PDF and SWF paths, plus three timestamps. The
 * constructor stamps all three timestamps with the current local time, and every other field keeps
 * its type default.
 */
using System;

namespace  TALTELIO.Belraro.Model
{	
	/// <summary>
	/// TB_PERSON_FILEInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class TB_PERSON_FILEInfo
	{
		public TB_PERSON_FILEInfo()
		{
            // DateTime.Now is read separately for each of the three fields, so the values can
            // differ by a few ticks rather than being exactly equal.
            _file_crt_date = DateTime.Now;
            _create_time = DateTime.Now;
            _upd_time = DateTime.Now;
		}
		#region Model
        /// <summary>
        /// FILE_ID and FILE_EXT are nullable and start as null. DEST_OBJ, BIZ_OBJ and DOWN_AMOUNT
        /// are plain decimals, so they start at 0 and can never be null.
        /// </summary>
        private decimal? _file_id;
        private string _user_id;
        private string _file_name;
        private decimal? _file_ext;
        private string _file_abst;
        private string _keyw;
        private string _file_author;
        private DateTime? _file_crt_date;
        private string _file_version;
        private decimal _dest_obj;
        /// <summary>
        /// The name fields are exposed as Target_obj_name and Bus_obj_name. These are mixed-case,
        /// unlike the upper-case names of the other properties, so code that maps columns by name
        /// must use these exact spellings.
        /// </summary>
        private string _target_obj_name;
        private decimal _biz_obj;
        private string _bus_obj_name;
        private string _secret_lvl;
        private string _lang_type;
        private string _file_type;
        private string _file_size;
        private decimal _down_amount;
        private string _save_path;
        /// <summary>
        /// PDF_PATH and SWF_PATH sit beside SAVE_PATH as separate strings. Nothing in this class
        /// derives one path from another.
        /// </summary>
        private string _pdf_path;
        private string _swf_path;
        private DateTime? _create_time;
        private DateTime? _upd_time;
		public decimal? FILE_ID
		{
			set{ _file_id=value;}
			get{return _file_id;}
		}
		public string USER_ID
		{
			set{ _user_id=value;}
			get{return _user_id;}
		}
		public string FILE_NAME
		{
			set{ _file_name=value;}
			get{return _file_name;}
		}
		public decimal? FILE_EXT
		{
			set{ _file_ext=value;}
			get{return _file_ext;}
		}
		public string FILE_ABST
		{
			set{ _file_abst=value;}
			get{return _file_abst;}
		}
		public string KEYW
		{
			set{ _keyw=value;}
			get{return _keyw;}
		}
		public string FILE_AUTHOR
		{
			set{ _file_author=value;}
			get{return _file_author;}
		}
		public DateTime? FILE_CRT_DATE
		{
			set{ _file_crt_date=value;}
			get{return _file_crt_date;}
		}
		public string FILE_VERSION
		{
			set{ _file_version=value;}
			get{return _file_version;}
		}
		public string FILE_SIZE
		{
			set{ _file_size=value;}
			get{return _file_size;}
		}
		public decimal DOWN_AMOUNT
		{
			set{ _down_amount=value;}
			get{return _down_amount;}
		}
		public decimal DEST_OBJ
		{
			set{ _dest_obj=value;}
			get{return _dest_obj;}
		}
		public decimal BIZ_OBJ
		{
			set{ _biz_obj=value;}
			get{return _biz_obj;}
		}
		public string Target_obj_name
		{
			set{ _target_obj_name=value;}
			get{return _target_obj_name;}
		}
		public string Bus_obj_name
		{
			set{ _bus_obj_name=value;}
			get{return _bus_obj_name;}
		}
		public string SECRET_LVL
		{
			set{ _secret_lvl=value;}
			get{return _secret_lvl;}
		}
		public string LANG_TYPE
		{
			set{ _lang_type=value;}
			get{return _lang_type;}
		}
		public string FILE_TYPE
		{
			set{ _file_type=value;}
			get{return _file_type;}
		}
		public string SAVE_PATH
		{
			set{ _save_path=value;}
			get{return _save_path;}
		}
		public string PDF_PATH
		{
			set{ _pdf_path=value;}
			get{return _pdf_path;}
		}
		public string SWF_PATH
		{
			set{ _swf_path=value;}
			get{return _swf_path;}
		}
		public DateTime? CREATE_TIME
		{
			set{ _create_time=value;}
			get{return _create_time;}
		}
		public DateTime? UPD_TIME
		{
			set{ _upd_time=value;}
			get{return _upd_time;}
		}
		#endregion Model

	}
}
