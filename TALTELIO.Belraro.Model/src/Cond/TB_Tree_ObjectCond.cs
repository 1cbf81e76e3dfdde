using System;

namespace TALTELIO.Belraro.Model.Cond
{
    /// <summary>
    /// 对象树信息查询条件
    /// </summary>
    [Serializable]
    public class TB_Tree_ObjectCond
    {
        /// <summary>
        /// 权限关联对象ID
        /// </summary>
        public int ojbID { get; set; }
        /// <summary>
        /// 权限对象类型  1：用户2：个人3：部门4：人员组5：公司
        /// </summary>
        public int desType { get; set; }
    }
}
