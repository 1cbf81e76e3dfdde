/*
 * Holds one record pairing a decimal TEAM_ID with a USER_ID, four decimal CAN_ values and nullable
 * create and update times, each property passing straight to its private field.
 */
using System;
namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// TB_TEAM_USERInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
    public class TB_TEAM_USERInfo
    {
        public TB_TEAM_USERInfo()
        { }
        #region Model
        /// <summary>
        /// TEAM_ID is decimal here but int in TB_TEAM_FILEInfo, so matching the two needs an
        /// explicit conversion.
        /// </summary>
        private decimal _team_id;
        private string _user_id;
        /// <summary>
        /// The four CAN_ values start at 0 and accept any decimal; nothing here limits them to 0 or
        /// 1 or keeps them consistent with one another.
        /// </summary>
        private decimal _can_scan;
        private decimal _can_down;
        private decimal _can_upload;
        private decimal _can_delete;
        private DateTime? _create_time;
        private DateTime? _upd_time;
        public decimal TEAM_ID
        {
            set { _team_id = value; }
            get { return _team_id; }
        }
        public string USER_ID
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public decimal CAN_SCAN
        {
            set { _can_scan = value; }
            get { return _can_scan; }
        }
        public decimal CAN_DOWN
        {
            set { _can_down = value; }
            get { return _can_down; }
        }
        public decimal CAN_UPLOAD
        {
            set { _can_upload = value; }
            get { return _can_upload; }
        }
        public decimal CAN_DELETE
        {
            set { _can_delete = value; }
            get { return _can_delete; }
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
