/*
 * Converts loosely typed values such as database cells: null and DBNull give the type's default
 * (null for a Nullable), values already of the type pass through, enums parse from their name or
 * number text, and the rest go through Convert.ChangeType to the Nullable's underlying type.
 */
using System;

namespace TALTELIO.Utils
{
    /// <summary>
    /// 类型转换辅助类
    /// </summary>
    public static class ParseHelper
    {
        /// <summary>
        /// 转换为指定类型，null和DBNull返回默认值
        /// </summary>
        public static T Parse<T>(object value)
        {
            return (T)Parse(value, typeof(T));
        }

        /// <summary>
        /// 转换为指定类型，null和DBNull返回默认值
        /// </summary>
        public static object Parse(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
                return Enum.Parse(target, value.ToString());
            return System.Convert.ChangeType(value, target);
        }
    }
}
