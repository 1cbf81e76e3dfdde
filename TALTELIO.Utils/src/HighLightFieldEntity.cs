namespace TALTELIO.Utils
{
    /// <summary>
    /// 高亮字段实体
    /// </summary>
    public class HighLightFieldEntity
    {
        /// <summary>
        /// 字段名
        /// </summary>
        private string fieldName;
        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName
        {
            set { fieldName = value; }
            get { return fieldName; }
        }
        /// <summary>
        /// 字段文本
        /// </summary>
        private string fieldText;
        /// <summary>
        /// 字段文本
        /// </summary>
        public string FieldText
        {
            // The text is kept exactly as assigned, with no trimming or null replacement.
            set { fieldText = value; }
            get { return fieldText; }
        }
        /// <summary>
        /// 前标签
        /// </summary>
        private string preTag;
        /// <summary>
        /// 前标签
        /// </summary>
        public string PreTag
        {
            // Null is stored as is here and in PostTag, so readers must handle a missing tag
            // themselves.
            set { preTag = value; }
            get { return preTag; }
        }
        /// <summary>
        /// 后标签
        /// </summary>
        private string postTag;
        /// <summary>
        /// 后标签
        /// </summary>
        public string PostTag
        {
            set { postTag = value; }
            get { return postTag; }
        }
        /// <summary>
        /// 返回高亮
        /// </summary>
        private int size;
        /// <summary>
        /// 返回高亮
        /// </summary>
        public int Size
        {
            // The value is stored without any range check, so zero or a negative size is kept as
            // given and any limit must be enforced by the code that reads it.
            set { size = value; }
            get { return size; }
        }
        /// <summary>
        /// 高亮片段
        /// </summary>
        private int docNumber;
        /// <summary>
        /// 高亮片段
        /// </summary>
        public int DocNumber
        {
            // Despite its name, the documentation marks this as the highlight fragment count. Like
            // Size, it accepts zero or negative values unchanged.
            set { docNumber = value; }
            get { return docNumber; }
        }
    }
}
