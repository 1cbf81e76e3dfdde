/*
 * Starts background jobs described by rows of the Timers.xml table, which is loaded once and
 * cached. StartAll creates each enabled row's class as an ITask, copies its interval and row
 * count, and runs its Task method on its own background thread, registered in _taskDict by
 * TimerEnName. Start only reports on a registered thread.
 */
namespace TALTELIO.Belraro.InnerElement
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using XmlBander.Common.Enum;
    using TALTELIO.Utils;

    /// <summary>
    /// 提供任务调度服务
    /// </summary>
    public class Tasker
    {
        public static void StartAll()
        {
            foreach (DataRow drTimer in TimersTable.Rows)
            {
                try
                {
                    if (!Convert.ToBoolean(drTimer["Available"])) continue;
                    string classStr = drTimer["Class"].ToString();
                    // The assembly name is the class string up to its last dot, so "A.B.Job" loads
                    // assembly "A.B"; a name with no dot makes Substring throw, and the catch logs
                    // it.
                    object task = Assembly.Load(classStr.Substring(0, classStr.LastIndexOf('.')))
                                          .CreateInstance(classStr);
                    if (task == null)
                        continue;
                    if (_taskDict.ContainsKey(drTimer["TimerEnName"].ToString()))
                        continue;
                    // If the object does not implement ITask, task is null and the next line
                    // throws, so the row is logged and skipped.
                    var DataThrdHelper = new
                        {
                            task = task as ITask,
                            Task = new Action(delegate { (task as ITask).Task(); })
                        };
                    DataThrdHelper.task .SleepMillSeconds = ParseHelper.Parse<int>(drTimer["Interval"]);
                    DataThrdHelper.task.RowCount = ParseHelper.Parse<int>(drTimer["RowCount"]);
                    // The thread calls Task once and ends when it returns.
                    var thrd = new Thread(new ThreadStart(DataThrdHelper.Task));
                    // The thread is registered before it starts; a TimerEnName already registered
                    // was skipped above, so a duplicate never runs.
                    _taskDict.Add(drTimer["TimerEnName"].ToString(), thrd);
                    thrd.IsBackground = true;
                    thrd.Start();
                }
                catch (Exception ex)
                {
                    // One failing row is logged and the loop goes on to the next row.
                    LogHelper.WriteLog(LogType.Error, "[Tasker.Start:]" + ex.ToString(), null);
                }
            }
        }

        public static void Start(string taskName)
        {
            if (!_taskDict.ContainsKey(taskName))
            {
                Console.WriteLine(taskName + "不存在");
                return;
            }
            Thread thrd = _taskDict[taskName];
            // Masking out Background lets a running background thread equal Running; any other
            // state gets the unsupported message.
            if ((thrd.ThreadState & ~ThreadState.Background) != ThreadState.Running)
            {
                Console.WriteLine("该操作暂不支持，等待后续开发");
            }
            else
            {
                Console.WriteLine(taskName + "正在运行!");
            }
        }

        /// <summary>
        /// Keyed by TimerEnName; shared by StartAll and Start.
        /// </summary>
        static Dictionary<string, Thread> _taskDict = new Dictionary<string, Thread>();

        private static DataTable _timersTable = null;

        internal static DataTable TimersTable
        {
            get
            {
                // Built on first access; later calls reuse the same table.
                if (_timersTable == null)
                {
                    string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Timers.xml");
                    var enumHelper = new EnumHelper(strPath);
                    enumHelper.GetEnum("Timers");
                    _timersTable = enumHelper.EnumItems;
                }
                return _timersTable;
            }
        }
    }
}
