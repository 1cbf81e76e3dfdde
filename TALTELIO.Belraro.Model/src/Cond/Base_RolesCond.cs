using System;

namespace TALTELIO.Belraro.Model.Cond
{
    /// <summary>
    /// 角色信息查询条件
    /// </summary>
    [Serializable]
    public class Base_RolesCond: Base_RolesInfo
    {
        /// <summary>
        /// 查询 -1  增加 1  编辑 2 删除 3 
        /// </summary>
        public int action { get; set; }
    }
}
