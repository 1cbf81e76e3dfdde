/*
 * Data holder for a team that also carries project details. Core team fields such as ID, name,
 * status, leader, description and timestamps sit beside a larger block of project attributes
 * covering type, level, specialty, funding, status, evaluation and dates. Every property is a
 * plain get/set over its own field, with no validation, derived values or links between
 * properties. Type, level and specialty are each stored twice, as a nullable decimal and as a
 * string, and nothing here keeps the two forms in step.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    public class TB_TEAMInfo
    {
        /// <summary>
        /// The empty constructor leaves every field at its default, which is null for strings and
        /// nullable values and 0 for TEAM_ID and TEAM_STS.
        /// </summary>
        public TB_TEAMInfo()
        { }

        /// <summary>
        /// TEAM_ID and TEAM_STS are non-nullable decimals, so an instance that was never filled
        /// reads 0 for both, while the two team timestamps are nullable and read null.
        /// </summary>
        private Decimal _team_id;
        private String _team_name;
        private Decimal _team_sts;
        /// <summary>
        /// This field's name differs from its property; CREATE_USER is the property that reads and
        /// writes it.
        /// </summary>
        private String _creat_user;
        private String _team_leader;
        private String _team_desce;
        private DateTime? _create_time;
        private DateTime? _upd_time;

        #region Model
        /// <summary>
        /// ROLES_ID is held as one plain string with no parsing.
        /// </summary>
        private string roles_id;//角色
        private string outhelp;//项目小组外部帮助

        /// <summary>
        /// 项目类型
        /// </summary>
        private decimal? pro_type;
        /// <summary>
        /// PRO_TYPE keeps the project type as a nullable number and PRO_TYPE_STR keeps it as text.
        /// Setting one does not update the other, so a caller changing the type must set both if
        /// both are read later.
        /// </summary>
        private string pro_type_str;
        private string pro_level_str;//项目级别
        private string profe_type_str;//专业类别
        private decimal? far_pro;
        private string res_manage;
        /// <summary>
        /// The nullable numeric attributes, such as PRO_LEVEL, PROFE_TYPE and PRO_FUND, read null
        /// when unset, which lets a caller tell a missing value from 0.
        /// </summary>
        private decimal? pro_level;
        private decimal? profe_type;
        private string hel_contr;
        private string pro_leader;
        private string adjus_info;
        private string expert_group;
        private string delay_info;
        private string pro_sts;
        private decimal? pro_fund;
        private string pro_eva;
        /// <summary>
        /// START_DATE and END_DATE are independent nullable values, and nothing checks that the end
        /// falls after the start.
        /// </summary>
        private DateTime? start_date;
        private DateTime? end_date;
        public string ROLES_ID
        {
            set { roles_id = value; }
            get { return roles_id; }
        }


        public string OUTHELP
        {
            set { outhelp = value; }
            get { return outhelp; }
        }
        public decimal? PRO_TYPE
        {
            set { pro_type = value; }
            get { return pro_type; }
        }
        public string PRO_TYPE_STR
        {
            set { pro_type_str = value; }
            get { return pro_type_str; }
        }
        public string PRO_LEVEL_STR
        {
            set { pro_level_str = value; }
            get { return pro_level_str; }
        }
        public string PROFE_TYPE_STR
        {
            set { profe_type_str = value; }
            get { return profe_type_str; }
        }
        public decimal? FAR_PRO
        {
            set { far_pro = value; }
            get { return far_pro; }
        }
        public string RES_MANAGE
        {
            set { res_manage = value; }
            get { return res_manage; }
        }
        public decimal? PRO_LEVEL
        {
            set { pro_level = value; }
            get { return pro_level; }
        }
        public decimal? PROFE_TYPE
        {
            set { profe_type = value; }
            get { return profe_type; }
        }
        public string HEL_CONTR
        {
            set { hel_contr = value; }
            get { return hel_contr; }
        }
        public string PRO_LEADER
        {
            set { pro_leader = value; }
            get { return pro_leader; }
        }
        public string ADJUS_INFO
        {
            set { adjus_info = value; }
            get { return adjus_info; }
        }
        public string EXPERT_GROUP
        {
            set { expert_group = value; }
            get { return expert_group; }
        }
        public string DELAY_INFO
        {
            set { delay_info = value; }
            get { return delay_info; }
        }
        public string PRO_STS
        {
            set { pro_sts = value; }
            get { return pro_sts; }
        }
        public decimal? PRO_FUND
        {
            set { pro_fund = value; }
            get { return pro_fund; }
        }
        public string PRO_EVA
        {
            set { pro_eva = value; }
            get { return pro_eva; }
        }
        public DateTime? START_DATE
        {
            set { start_date = value; }
            get { return start_date; }
        }
        public DateTime? END_DATE
        {
            set { end_date = value; }
            get { return end_date; }
        }
        #endregion Model

      


        /// <summary>
        /// 团队ID
        /// </summary>
        public Decimal TEAM_ID
        {
            get { return _team_id; }
            set { _team_id = value; }
        }
        /// <summary>
        /// 团队名称
        /// </summary>
        public String TEAM_NAME
        {
            get { return _team_name; }
            set { _team_name = value; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public Decimal TEAM_STS
        {
            get { return _team_sts; }
            set { _team_sts = value; }
        }
        /// <summary>
        /// 创建人
        /// </summary>
        public String CREATE_USER
        {
            get { return _creat_user; }
            set { _creat_user = value; }
        }
        /// <summary>
        /// 团队领导
        /// </summary>
        public String TEAM_LEADER
        {
            get { return _team_leader; }
            set { _team_leader = value; }
        }
        /// <summary>
        /// 描述
        /// </summary>
        public String TEAM_DESCE
        {
            get { return _team_desce; }
            set { _team_desce = value; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_TIME
        {
            // CREATE_TIME and UPD_TIME are set only by callers; nothing here refreshes UPD_TIME
            // when another property changes.
            get { return _create_time; }
            set { _create_time = value; }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UPD_TIME
        {
            get { return _upd_time; }
            set { _upd_time = value; }
        }
    }
}
