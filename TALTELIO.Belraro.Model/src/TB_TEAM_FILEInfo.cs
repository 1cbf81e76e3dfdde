/*
 * Describes one row of table TB_TEAM_FILE: _FIELD constants name its columns, and properties
 * tagged with XmlAttribute make XmlSerializer write a row as one element with most values as
 * attributes. Some members fall outside that pairing: PDF_PATH and SWF_PATH have attribute names
 * but no column constant, FILE_SIZE and DOWN_AMOUNT have neither, and Target_obj_name and
 * Bus_obj_name have constants but no attribute tag. All int fields except FILE_ID default to
 * int.MinValue, and the three DateTime fields default to 1900-01-01.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    [Serializable()]
    public class TB_TEAM_FILEInfo
    {
        /// <summary>
        /// Like every const here, this value is compiled into its callers, so renaming a table or
        /// column means rebuilding the assemblies that use these names.
        /// </summary>
        public const string TB_TEAM_FILE_TABLE = "TB_TEAM_FILE";
        public const string FILE_ID_FIELD = "FILE_ID";
        public const string TEAM_ID_FIELD = "TEAM_ID";
        public const string FILE_NAME_FIELD = "FILE_NAME";
        public const string FILE_EXT_FIELD = "FILE_EXT";
        public const string FILE_ABST_FIELD = "FILE_ABST";
        public const string FILE_AUTHOR_FIELD = "FILE_AUTHOR";
        public const string KEYW_FIELD = "KEYW";
        public const string FILE_CRT_TIME_FIELD = "FILE_CRT_TIME";
        public const string FILE_VERSION_FIELD = "FILE_VERSION";
        public const string DEST_OBJ_FIELD = "DEST_OBJ";
        public const string BIZ_OBJ_FIELD = "BIZ_OBJ";
        public const string TARGET_OBJ_NAME_FIELD = "TARGET_OBJ_NAME_";
        public const string BUS_OBJ_NAME_FIELD = "BUS_OBJ_NAME";
        public const string SECRET_LVL_FIELD = "SECRET_LVL";
        public const string LANG_TYPE_FIELD = "LANG_TYPE";
        public const string FILE_TYPE_FIELD = "FILE_TYPE";
        public const string SAVE_PATH_FIELD = "SAVE_PATH";
        public const string USER_ID_FIELD = "USER_ID";
        public const string STATUS_FIELD = "STATUS";
        public const string CREATE_TIME_FIELD = "CREATE_TIME";
        public const string UPD_TIME_FIELD = "UPD_TIME";
        public const string SINGLERECEIPT_FIELD = "SINGLERECEIPT";


        #region private field
        /// <summary>
        /// FILE_ID is the only int field that keeps the type default 0. A new instance therefore
        /// reads FILE_ID 0, while TEAM_ID, FILE_EXT, DEST_OBJ, BIZ_OBJ and STATUS read -2147483648.
        /// </summary>
        private int _file_id;
        private int _team_id = int.MinValue;
        private string _file_name;
        private int _file_ext = int.MinValue;
        private string _file_abst;
        private string _file_author;
        private string _keyw;
        /// <summary>
        /// DateTime cannot be null, so an unset time reads as 1900-01-01. Convert.ToDateTime parses
        /// this string using the current culture each time an instance is constructed.
        /// </summary>
        private DateTime _file_crt_time = Convert.ToDateTime("1900-1-1");
        private string _file_version;
        /// <summary>
        /// FILE_SIZE is text and DOWN_AMOUNT is a decimal starting at 0; nothing here converts or
        /// checks either value.
        /// </summary>
        private string _file_size;
        private decimal _down_amount;
        private int _dest_obj = int.MinValue;
        private int _biz_obj = int.MinValue;
        private string _target_obj_name;
        private string _bus_obj_name;
        private string _secret_lvl;
        private string _lang_type;
        private string _file_type;
        private string _save_path;
        private string _user_id;
        private int _status = int.MinValue;
        private DateTime _create_time = Convert.ToDateTime("1900-1-1");
        private DateTime _upd_time = Convert.ToDateTime("1900-1-1");
        private string _singlereceipt;
        private string _pdf_path;
        private string _swf_path;

        #endregion
        /// <summary>
        /// PDF_PATH and SWF_PATH become XML attributes like the columns below, but no _FIELD
        /// constant names them.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "PDF_PATH")]
        public string PDF_PATH
        {
            get { return _pdf_path; }
            set { _pdf_path = value; }
        }
        [System.Xml.Serialization.XmlAttribute(AttributeName = "SWF_PATH")]
        public string SWF_PATH
        {
            get { return _swf_path; }
            set { _swf_path = value; }
        }
        [System.Xml.Serialization.XmlAttribute(AttributeName = "FILE_ID")]
        public int FILE_ID
        {
            get { return _file_id; }
            set { _file_id = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "TEAM_ID")]
        public int TEAM_ID
        {
            get { return _team_id; }
            set { _team_id = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "FILE_NAME")]
        public string FILE_NAME
        {
            get { return _file_name; }
            set { _file_name = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "FILE_EXT")]
        public int FILE_EXT
        {
            get { return _file_ext; }
            set { _file_ext = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "FILE_ABST")]
        public string FILE_ABST
        {
            get { return _file_abst; }
            set { _file_abst = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "FILE_AUTHOR")]
        public string FILE_AUTHOR
        {
            get { return _file_author; }
            set { _file_author = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "KEYW")]
        public string KEYW
        {
            get { return _keyw; }
            set { _keyw = value; }
        }

        /// <summary>
        /// XmlSerializer writes DateTime attributes in xs:dateTime format, so an unset
        /// FILE_CRT_TIME appears as midnight on 1900-01-01 rather than being left out.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "FILE_CRT_TIME")]
        public DateTime FILE_CRT_TIME
        {
            get { return _file_crt_time; }
            set { _file_crt_time = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "FILE_VERSION")]
        public string FILE_VERSION
        {
            get { return _file_version; }
            set { _file_version = value; }
        }

        /// <summary>
        /// With no XmlAttribute tag, XmlSerializer writes FILE_SIZE as a child element named after
        /// the property, and leaves it out when it is null.
        /// </summary>
        public string FILE_SIZE
        {
            get { return _file_size; }
            set { _file_size = value; }
        }

        /// <summary>
        /// Being a decimal, DOWN_AMOUNT is always written as a child element, with the value 0 when
        /// it was never set.
        /// </summary>
        public decimal DOWN_AMOUNT
        {
            get { return _down_amount; }
            set { _down_amount = value; }
        }

        /// <summary>
        /// DEST_OBJ and BIZ_OBJ start at -2147483648 and are always written, so an instance that
        /// never had them set carries DEST_OBJ="-2147483648" in its XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "DEST_OBJ")]
        public int DEST_OBJ
        {
            get { return _dest_obj; }
            set { _dest_obj = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "BIZ_OBJ")]
        public int BIZ_OBJ
        {
            get { return _biz_obj; }
            set { _biz_obj = value; }
        }
        /// <summary>
        /// This property is serialized as an element named Target_obj_name, after the property
        /// itself, not after the TARGET_OBJ_NAME_FIELD value; Bus_obj_name behaves the same way
        /// with BUS_OBJ_NAME_FIELD.
        /// </summary>
        public string Target_obj_name
        {
            get { return _target_obj_name; }
            set { _target_obj_name = value; }
        }
        public string Bus_obj_name
        {
            get { return _bus_obj_name; }
            set { _bus_obj_name = value; }
        }
        [System.Xml.Serialization.XmlAttribute(AttributeName = "SECRET_LVL")]
        public string SECRET_LVL
        {
            get { return _secret_lvl; }
            set { _secret_lvl = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "LANG_TYPE")]
        public string LANG_TYPE
        {
            get { return _lang_type; }
            set { _lang_type = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "FILE_TYPE")]
        public string FILE_TYPE
        {
            get { return _file_type; }
            set { _file_type = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "SAVE_PATH")]
        public string SAVE_PATH
        {
            get { return _save_path; }
            set { _save_path = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "USER_ID")]
        public string USER_ID
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        /// <summary>
        /// STATUS also starts at int.MinValue, so a new object reports status -2147483648, not 0,
        /// until a value is assigned.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "STATUS")]
        public int STATUS
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// CREATE_TIME and UPD_TIME are separate fields, and neither setter touches the other, so
        /// updating one leaves the other as it was.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "CREATE_TIME")]
        public DateTime CREATE_TIME
        {
            get { return _create_time; }
            set { _create_time = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "UPD_TIME")]
        public DateTime UPD_TIME
        {
            get { return _upd_time; }
            set { _upd_time = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "SINGLERECEIPT")]
        public string SINGLERECEIPT
        {
            get { return _singlereceipt; }
            set { _singlereceipt = value; }
        }
    }
}
