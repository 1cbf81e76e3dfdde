/*
 * Holds one row of the YQCJD record, with public constants that supply YQCJD_TABLE and the strings
 * used as XML attribute names. Each property's XmlAttribute takes its name from one of these
 * constants, so the serialized names change together with them. ID and HD are ints that start at
 * Int32.MinValue; the other fields are strings that start null.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 隐情采集点表
    /// </summary>
    [Serializable]
    public class YQCJDInfo
    {
        #region 模型定义

        /// <summary>
        /// Being const, these strings are compiled into any code that uses them, so changing one
        /// also requires rebuilding those callers.
        /// </summary>
        public const string YQCJD_TABLE = "YQCJD";
        public const string ID_FIELD = "ID";
        public const string JH_FIELD = "JH";
        public const string DJSD1_FIELD = "DJSD1";
        public const string DJSD2_FIELD = "DJSD2";
        public const string YCZMC_FIELD = "YCZMC";
        public const string HD_FIELD = "HD";

        /// <summary>
        /// ID
        /// </summary>		
        private int _id = Int32.MinValue;
        /// <summary>
        /// 井号
        /// </summary>		
        private string _jh;
        /// <summary>
        /// 地理深度1
        /// </summary>		
        private string _djsd1;
        /// <summary>
        /// 地理深度2
        /// </summary>		
        private string _djsd2;
        /// <summary>
        /// 异常主名
        /// </summary>		
        private string _yczmc;
        /// <summary>
        /// 声波含气（幅度）大于0约定为异状
        /// </summary>		
        private int _hd = Int32.MinValue;

        #endregion

        #region 属性
        [System.Xml.Serialization.XmlAttribute(AttributeName = ID_FIELD)]
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = JH_FIELD)]
        public string JH
        {
            set { _jh = value; }
            get { return _jh; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = DJSD1_FIELD)]
        public string DJSD1
        {
            set { _djsd1 = value; }
            get { return _djsd1; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = DJSD2_FIELD)]
        public string DJSD2
        {
            set { _djsd2 = value; }
            get { return _djsd2; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = YCZMC_FIELD)]
        public string YCZMC
        {
            set { _yczmc = value; }
            get { return _yczmc; }
        }
        
        /// <summary>
        /// An unset HD stays -2147483648, which is not greater than 0, so it never meets the
        /// greater-than-0 condition described on _hd.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = HD_FIELD)]
        public int HD
        {
            set { _hd = value; }
            get { return _hd; }
        }

        #endregion
    }
}
