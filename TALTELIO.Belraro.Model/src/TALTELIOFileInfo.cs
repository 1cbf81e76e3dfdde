/*
 * Describes one managed file: IDs, name, extension code, abstract, author, keywords, version,
 * size, download count, the destination and business objects with their names, security level,
 * language, type, save path, owner, status, timestamps and content text. TALTELIOFileExtInfo
 * derives from it and adds paths for converted SWF and PDF copies.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 文件管理信息
    /// </summary>
    [Serializable]
    public class TALTELIOFileInfo
    {
        public long FILE_ID { get; set; }
        public int TEAM_ID { get; set; }
        public string FILE_NAME { get; set; }
        public int FILE_EXT { get; set; }
        public string FILE_ABST { get; set; }
        public string FILE_AUTHOR { get; set; }
        public string KEYW { get; set; }
        /// <summary>
        /// The DateTime properties are not nullable, so an instance that is never filled reads
        /// DateTime.MinValue instead of null.
        /// </summary>
        public DateTime FILE_CRT_TIME { get; set; }
        public string FILE_VERSION { get; set; }
        public string FILE_SIZE { get; set; }
        public decimal DOWN_AMOUNT { get; set; }
        public long DEST_OBJ { get; set; }
        public long BIZ_OBJ { get; set; }
        public string SECRET_LVL { get; set; }
        public string LANG_TYPE { get; set; }
        public string FILE_TYPE { get; set; }
        public string SAVE_PATH { get; set; }
        public string USER_ID { get; set; }
        public int STATUS { get; set; }
        public DateTime CREATE_TIME { get; set; }
        public DateTime UPD_TIME { get; set; }
        public string FILE_CONT { get; set; }
        public string TEAM_NAME { get; set; }
        public string BIZ_OBJ_NAME { get; set; }
        public string DEST_OBJ_NAME { get; set; }
    }

    /// <summary>
    /// Inherits every file field and adds only two paths. It has no [Serializable] mark of its own.
    /// </summary>
    public class TALTELIOFileExtInfo : TALTELIOFileInfo
    {
        public string SwfFilePath { get; set; }
        public string PDFFilePath { get; set; }
    }
}
