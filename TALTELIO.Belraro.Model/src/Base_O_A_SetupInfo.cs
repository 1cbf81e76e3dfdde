/*
 * Holds one record of eight values as a mutable property bag: seven strings and a nullable decimal
 * SORTCODE, each property reading and writing its own private field with no checks or conversion.
 * A default-constructed instance has every string null and SORTCODE null, and [Serializable] lets
 * the runtime serializer copy those private fields as they stand.
 */
using System;
namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// Base_O_A_SetupInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
    public class Base_O_A_SetupInfo
    {
        public Base_O_A_SetupInfo()
        { }
        #region Model
        private string _setup_id;
        private string _user_id;
        private string _setup_iname;
        private string _navigateurl;
        private string _target;
        private string _setup_img;
        private string _setup_remak;
        /// <summary>
        /// Nullable, so an unset sort code reads as null rather than 0, and any ordering by
        /// SORTCODE has to decide where null rows fall.
        /// </summary>
        private decimal? _sortcode;
        public string SETUP_ID
        {
            set { _setup_id = value; }
            get { return _setup_id; }
        }
        public string USER_ID
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public string SETUP_INAME
        {
            set { _setup_iname = value; }
            get { return _setup_iname; }
        }
        public string NAVIGATEURL
        {
            set { _navigateurl = value; }
            get { return _navigateurl; }
        }
        public string TARGET
        {
            set { _target = value; }
            get { return _target; }
        }
        public string SETUP_IMG
        {
            set { _setup_img = value; }
            get { return _setup_img; }
        }
        public string SETUP_REMAK
        {
            set { _setup_remak = value; }
            get { return _setup_remak; }
        }
        public decimal? SORTCODE
        {
            set { _sortcode = value; }
            get { return _sortcode; }
        }
        #endregion Model

    }
}
