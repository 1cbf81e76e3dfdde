/*
 * Carries one stored value of a custom property as four string fields: its own ID, the ID of its
 * property category, the value and its key. Nothing else in the class reads or transforms them.
 */
using System;

namespace TALTELIO.Belraro.Model
{
	/// <summary>
	/// Base_AppendPropertyInstanceInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class Base_AppendPropertyInstanceInfo
	{
		public Base_AppendPropertyInstanceInfo()
		{}
		#region Model
        /// <summary>
        /// The constructor is empty, so all four fields start as null until a caller sets them.
        /// </summary>
        private string _propertyinstance_id;
        private string _property_control_id;
        private string _propertyinstance_value;
        private string _propertyinstance_key;
		/// <summary>
		/// ID
		/// </summary>
		public string PROPERTYINSTANCE_ID
		{
			set{ _propertyinstance_id=value;}
			get{return _propertyinstance_id;}
		}
		/// <summary>
		/// 自定义属性分类ID
		/// </summary>
		public string PROPERTY_CONTROL_ID
		{
			set{ _property_control_id=value;}
			get{return _property_control_id;}
		}
		/// <summary>
		/// 自定义属性值
		/// </summary>
		public string PROPERTYINSTANCE_VALUE
		{
			set{ _propertyinstance_value=value;}
			get{return _propertyinstance_value;}
		}
		/// <summary>
		/// 自定义属性关键字
		/// </summary>
		public string PROPERTYINSTANCE_KEY
		{
			set{ _propertyinstance_key=value;}
			get{return _propertyinstance_key;}
		}
		#endregion Model

	}
}
