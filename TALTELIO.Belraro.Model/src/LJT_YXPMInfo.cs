/*
 * Holds one row of the LJT_YXPM table. Each property is mapped to an XML attribute whose name
 * comes from the constants declared at the top of the class. The integer fields start at
 * int.MinValue, so a value that was never set can be told apart from a real 0.
 */
using System;
using System.Xml.Serialization;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 营销排名
    /// </summary>
    [Serializable]
    public class LJT_YXPMInfo
    {
        /// <summary>
        /// These are const rather than readonly because attribute arguments such as XmlAttribute's
        /// AttributeName must be compile-time constants.
        /// </summary>
        public const string LJT_YXPM_TABLE = "LJT_YXPM";
        public const string ID_FIELD = "ID";
        public const string JH_FIELD = "JH";
        public const string DBSD1_FIELD = "DBSD1";
        public const string DBSD_FIELD = "DBSD";
        public const string YXMC_FIELD = "YXMC";

        public LJT_YXPMInfo()
        { }
        /// <summary>
        /// An int cannot be null, so int.MinValue marks "not set". DBSD1 and DBSD use the same
        /// marker. A caller that checks for 0 would mistake an unset value for a real one.
        /// </summary>
        private int _id = int.MinValue;
        /// <summary>
        /// With this attribute, the XML serializer writes the value as an attribute named "ID"
        /// instead of a child element.
        /// </summary>
        [XmlAttribute(AttributeName = LJT_YXPMInfo.ID_FIELD)]
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _jh;
        [XmlAttribute(AttributeName = LJT_YXPMInfo.JH_FIELD)]
        public string JH
        {
            get { return _jh; }
            set { _jh = value; }
        }
        private int _dbsd1 = int.MinValue;
        [XmlAttribute(AttributeName = LJT_YXPMInfo.DBSD1_FIELD)]
        public int DBSD1
        {
            get { return _dbsd1; }
            set { _dbsd1 = value; }
        }
        private int _dbsd = int.MinValue;
        [XmlAttribute(AttributeName = LJT_YXPMInfo.DBSD_FIELD)]
        public int DBSD
        {
            get { return _dbsd; }
            set { _dbsd = value; }
        }
        private string _yxmc;
        [XmlAttribute(AttributeName = LJT_YXPMInfo.YXMC_FIELD)]
        public string YXMC
        {
            get { return _yxmc; }
            set { _yxmc = value; }
        }

    }
}
