/*
 * Describes one row of table TALTELIO_A_Z_SY03 in two forms: _FIELD string constants give column
 * names that other code can use in place of literals, and properties tagged for XmlSerializer map
 * a row to one XML element with its values as attributes. Numeric fields start at int.MinValue
 * instead of 0, and strings start null.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// Row of the table named in TALTELIO_A_Z_SY03_TABLE. The _FIELD constants hold column names
    /// that match the XmlAttribute names below, so change both together.
    /// </summary>
    [Serializable()]
    public class TALTELIO_A_Z_SY03Info
    {
        /// <summary>
        /// A const value is compiled into each assembly that uses it, so after a change, those
        /// callers must be rebuilt to see the new table name.
        /// </summary>
        public const string TALTELIO_A_Z_SY03_TABLE = "TALTELIO_A_Z_SY03";

        public const string ID_FIELD = "ID";
        public const string JH_FIELD = "JH";
        public const string DINGJSD_FIELD = "DINGJSD";
        public const string DIJSD_FIELD = "DIJSD";
        public const string HD_FIELD = "HD";
        public const string AVER_FIELD = "AVER";
        public const string LJHD_FIELD = "LJHD";
        public const string SDB_FIELD = "SDB";
        public const string CW_FIELD = "CW";
        public const string DLX_FIELD = "DLX";
        public const string DLY_FIELD = "DLY";
        public const string DJDM_FIELD = "DJDM";
        #region private field
        private string _jh;
        private string _cw;
        private string _djdm;
        /// <summary>
        /// Starts at int.MinValue (-2147483648) rather than 0, so an ID never assigned reads as
        /// that value and stays distinct from a real 0.
        /// </summary>
        private int _id = int.MinValue;
        /// <summary>
        /// The int constant widens exactly to the double -2147483648.0, and each of the eight
        /// double fields starts there. One unset value left in a sum or average adds -2147483648 to
        /// it.
        /// </summary>
        private double _dingjsd = int.MinValue;
        private double _dijsd = int.MinValue;
        private double _hd = int.MinValue;
        private double _aver = int.MinValue;
        private double _ljhd = int.MinValue;
        private double _sdb = int.MinValue;
        private double _dlx = int.MinValue;
        private double _dly = int.MinValue;
        #endregion

        /// <summary>
        /// XmlSerializer writes value-type attributes even when unset, so a row whose ID was never
        /// assigned serializes as ID="-2147483648".
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "ID")]
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// A null string attribute is left out of the XML, so JH, CW and DJDM appear only once they
        /// have been assigned.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "JH")]
        public string JH
        {
            get { return _jh; }
            set { _jh = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "DINGJSD")]
        public double DINGJSD
        {
            get { return _dingjsd; }
            set { _dingjsd = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "DIJSD")]
        public double DIJSD
        {
            get { return _dijsd; }
            set { _dijsd = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "HD")]
        public double HD
        {
            get { return _hd; }
            set { _hd = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "AVER")]
        public double AVER
        {
            get { return _aver; }
            set { _aver = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "LJHD")]
        public double LJHD
        {
            get { return _ljhd; }
            set { _ljhd = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "SDB")]
        public double SDB
        {
            get { return _sdb; }
            set { _sdb = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "CW")]
        public string CW
        {
            get { return _cw; }
            set { _cw = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "DLX")]
        public double DLX
        {
            get { return _dlx; }
            set { _dlx = value; }
        }
        [System.Xml.Serialization.XmlAttribute(AttributeName = "DLY")]
        public double DLY
        {
            get { return _dly; }
            set { _dly = value; }
        }
        [System.Xml.Serialization.XmlAttribute(AttributeName = "DJDM")]
        public string DJDM
        {
            get { return _djdm; }
            set { _djdm = value; }
        }
    }
}
