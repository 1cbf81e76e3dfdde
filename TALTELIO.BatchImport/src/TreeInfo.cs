namespace TALTELIO.BatchImport
{
    /// <summary>
    /// 目标树节点
    /// </summary>
    public class TreeInfo
    {
        /// <summary>
        /// 节点ID
        /// </summary>
        public int obj_ID { get; set; }
        /// <summary>
        /// 节点名称
        /// </summary>
        public string obj_Name { get; set; }
        /// <summary>
        /// 父节点ID，根节点为0
        /// </summary>
        public int p_obj_ID { get; set; }
    }
}
