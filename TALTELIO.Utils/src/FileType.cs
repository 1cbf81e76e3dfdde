namespace TALTELIO.Utils
{
    /// <summary>
    /// 文件类型
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// 图片
        /// </summary>
        Picture = 1,
        /// <summary>
        /// Word
        /// </summary>
        Word = 2,
        /// <summary>
        /// Excel
        /// </summary>
        Excel = 3,
        /// <summary>
        /// PDF
        /// </summary>
        PDF = 4,
        /// <summary>
        /// 文本
        /// </summary>
        TXT = 5,
        /// <summary>
        /// PPT
        /// </summary>
        PPT = 6,

    }
}
