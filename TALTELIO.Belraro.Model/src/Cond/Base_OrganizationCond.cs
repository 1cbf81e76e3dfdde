using System;
namespace TALTELIO.Belraro.Model.Cond
{
    /// <summary>
    /// 数据实体类 Base_OrganizationCond 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class Base_OrganizationCond : Base_OrganizationInfo
    {
        /// <summary>
        /// 操作标志
        /// 0：新增
        /// 1：修改
        /// </summary>
        private Int32 _action;
        /// <summary>
        /// An unset action is 0, which the flag comment treats as add. Other values are not
        /// rejected.
        /// </summary>
        public Int32 action
        {
            set { _action = value; }
            get { return _action; }
        }
    }
}
