namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 搜索关键字模型
    /// </summary>
   public class SearchKeywordInfo
    {
        /// <summary>
        /// 关键字ID
        /// </summary>
        public long KeywID { get; set; }
       /// <summary>
        /// 关键字
       /// </summary>
        public string Keyword { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        public string KeywCode { get; set; }
        /// <summary>
        ///搜索次数
        /// </summary>
        public int KeywCount { get; set; }
    }
}
