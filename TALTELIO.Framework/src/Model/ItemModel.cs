using System;

namespace TALTELIO.Framework.Model
{
    /// <summary>
    /// 最基本组件属性模型
    /// </summary>
    [Serializable]
    public class ItemModel
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public ItemModel()
        {

        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="itemId">itemId</param>
        /// <param name="itemName">itemName</param>
        public ItemModel(string itemId, string itemName)
        {
            // The fields use lower-case names, so serialized output keeps the keys itemId and
            // itemName.
            this.itemId = itemId;
            this.itemName = itemName;
        }

        /// <summary>
        /// itemId
        /// </summary>
        public string itemId { get; set; }

        /// <summary>
        /// itemName
        /// </summary>
        public string itemName { get; set; }

    }


}
