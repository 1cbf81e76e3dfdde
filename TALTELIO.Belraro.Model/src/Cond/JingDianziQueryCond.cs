/*
 * Holds query filters as eight string properties, each passed straight through to its private
 * field with no parsing or trimming; all eight start null.
 */
using System;
using System.Xml.Schema;

namespace TALTELIO.Belraro.Model.Cond
{
    [Serializable()]
    public class JingDianziQueryCond
    {
		private string _Subject;
		private string _UserID;
		private string _UserName;
		/// <summary>
		/// Smodule and Fmodule are strings here, unlike the int properties of the same names in
		/// JinDianZiCond, so moving values between the two needs an explicit parse.
		/// </summary>
		private string _Smodule;
		private string _Fmodule;
		private string _Action;
		/// <summary>
		/// StartTime and EndTime are plain text, and nothing here checks their format or that
		/// StartTime does not come after EndTime.
		/// </summary>
		private string _StartTime;
		private string _EndTime;

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string Smodule
        {
            get { return _Smodule; }
            set { _Smodule = value; }
        }

        public string Fmodule
        {
            get { return _Fmodule; }
            set { _Fmodule = value; }
        }

        public string Action
        {
            get { return _Action; }
            set { _Action = value; }
        }

        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
	}
}
