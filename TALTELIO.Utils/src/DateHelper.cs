/*
 * Formats dates and measures elapsed milliseconds as strings.
 */
using System;

namespace TALTELIO.Utils
{
    /// <summary>
    /// 日期辅助类
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// 24-hour time with three-digit milliseconds.
        /// </summary>
        public const string FORMAT_yyyy_MM_dd_HH_mm_ss_fff = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// 日期按格式转为字符串
        /// </summary>
        public static string ConvertString(DateTime date, string format)
        {
            return date.ToString(format);
        }

        /// <summary>
        /// 从开始时间到现在经过的毫秒数
        /// </summary>
        public static string GetTimeSpanString(DateTime start)
        {
            // Uses local time and truncates the fraction: a start 1.5 seconds ago gives "1500",
            // and a start in the future gives a negative number.
            return ((long)(DateTime.Now - start).TotalMilliseconds).ToString();
        }
    }
}
