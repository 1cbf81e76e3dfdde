/*
 * Carries a single organization key, OrgID, as a string; Base_UserInfoCond holds a list of these.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 用户机构实体类
    /// </summary>
    [Serializable]
    public class Base_UserOrgInfo
    {
        private string _orgid;
        public string OrgID
        {
            set { _orgid = value; }
            get { return _orgid; }
        }
    }
}
