/*
 * Appends each message to a file named by log type and day, such as Info_ plus yyyyMMdd plus .log,
 * under a Log folder in the application's base directory. Each line starts with a millisecond
 * timestamp and ends with any exception's text. A failed write throws to the caller.
 */
using System;
using System.IO;

namespace TALTELIO.Utils
{
    /// <summary>
    /// 日志类型
    /// </summary>
    public enum LogType
    {
        Info,
        Error,
        Exception,
        BizLog,
        ErrorLog
    }

    /// <summary>
    /// 日志辅助类，按类型和日期写入程序目录下的Log文件夹
    /// </summary>
    public static class LogHelper
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// 写日志
        /// </summary>
        public static void WriteLog(LogType logType, string message)
        {
            WriteLog(logType, message, null);
        }

        /// <summary>
        /// 写日志
        /// </summary>
        public static void WriteLog(LogType logType, string message, Exception ex)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            string line = DateTime.Now.ToString(DateHelper.FORMAT_yyyy_MM_dd_HH_mm_ss_fff) + " " + message
                + (ex == null ? "" : Environment.NewLine + ex) + Environment.NewLine;
            // The lock stops lines from threads of this process from interleaving; it does not
            // reach other processes.
            lock (_lock)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, logType + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log"), line);
            }
        }
    }
}
