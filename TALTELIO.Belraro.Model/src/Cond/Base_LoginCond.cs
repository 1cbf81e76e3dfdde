/*
 * Carries a name and a pwd string as a plain holder, both null until set and returned exactly as
 * assigned; unlike the other condition classes here, it is not marked [Serializable].
 */
namespace TALTELIO.Belraro.Model.Cond
{
	/// <summary>
	/// Base_LoginCond:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
    public class Base_LoginCond
    {
        public Base_LoginCond()
        { }
        #region Model
        private string _name;
        private string _pwd;
        /// <summary>
        /// 名称
        /// </summary>
        public string name
        {
            set { _name = value; }
            get { return _name; }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string pwd
        {
            set { _pwd = value; }
            get { return _pwd; }
        }
        #endregion Model

    }
}
