using System;

namespace TALTELIO.Belraro.Model.Cond
{
    /// <summary>
    /// 菜单实体类
    /// </summary>
    [Serializable]
    public class Base_SysMenuCond : Base_SysMenuInfo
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
