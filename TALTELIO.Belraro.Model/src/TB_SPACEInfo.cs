/*
 * Describes one space record: ID, name, status, type, an object ID, a description, and creation
 * and update times. The constructor assigns nothing and no field has an initializer, so a new
 * instance holds type defaults.
 */
using System;

namespace  TALTELIO.Belraro.Model
{	
	/// <summary>
	/// TB_SPACEInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TB_SPACEInfo
	{
		public TB_SPACEInfo()
		{
		}
		#region Model
        /// <summary>
        /// The decimal fields start at 0, the string fields at null, and both times at
        /// DateTime.MinValue. None of them is nullable, so an unset ID or status looks the same as
        /// a stored 0.
        /// </summary>
        private decimal _space_id;
        private string _space_name;
        private decimal _space_sts;
        private decimal _space_type;
        private decimal _obj_id;
        private string _space_desc;
        private DateTime _create_time;
        private DateTime _upd_time;
		public decimal SPACE_ID
		{
			set{ _space_id=value;}
			get{return _space_id;}
		}
		public string SPACE_NAME
		{
			set{ _space_name=value;}
			get{return _space_name;}
		}
		public decimal SPACE_STS
		{
			set{ _space_sts=value;}
			get{return _space_sts;}
		}
		public decimal SPACE_TYPE
		{
			set{ _space_type=value;}
			get{return _space_type;}
		}
		public decimal OBJ_ID
		{
			set{ _obj_id=value;}
			get{return _obj_id;}
		}
		public string SPACE_DESC
		{
			set{ _space_desc=value;}
			get{return _space_desc;}
		}
		public DateTime CREATE_TIME
		{
			set{ _create_time=value;}
			get{return _create_time;}
		}
		public DateTime UPD_TIME
		{
			set{ _upd_time=value;}
			get{return _upd_time;}
		}
		#endregion Model

	}
}
