/*
 * Holds one record tying a decimal FILE_ID to a share target given by SHARE_OBJ_ID and
 * SHARE_OBJ_TYPE. Its create and update times stay null until set, and the class is not marked
 * [Serializable].
 */
using System;
namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// TB_TEAM_FILE_SHAREInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
    public class TB_TEAM_FILE_SHAREInfo
    {
        public TB_TEAM_FILE_SHAREInfo()
        { }
        #region Model
        private decimal _share_obj_id;
        private string _share_obj_type;
        /// <summary>
        /// FILE_ID is decimal here but int in TB_TEAM_FILEInfo, so copying between them needs a
        /// cast, and that cast throws OverflowException for values outside the int range.
        /// </summary>
        private decimal _file_id;
        private DateTime? _create_time;
        private DateTime? _upd_time;
        public decimal SHARE_OBJ_ID
        {
            set { _share_obj_id = value; }
            get { return _share_obj_id; }
        }
        public string SHARE_OBJ_TYPE
        {
            set { _share_obj_type = value; }
            get { return _share_obj_type; }
        }
        public decimal FILE_ID
        {
            set { _file_id = value; }
            get { return _file_id; }
        }
        public DateTime? CREATE_TIME
        {
            set { _create_time = value; }
            get { return _create_time; }
        }
        public DateTime? UPD_TIME
        {
            set { _upd_time = value; }
            get { return _upd_time; }
        }
        #endregion Model

    }
}
