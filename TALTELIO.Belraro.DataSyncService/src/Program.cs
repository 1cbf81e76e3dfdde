/*
 * Runs a console service that starts its background tasks through Tasker and then passes each
 * typed line to Tasker.Start. TALTELIOFileLuceneDataUpdater is an ITask that keeps a Lucene file
 * index in step with the database. Each pass reads a cursor, the highest last_upd_time in
 * tb_datasync_log for this task. It then fetches one page of rows from sp_getnewxmkdata, deletes
 * the index documents with the same FILE_IDs, adds rebuilt documents and writes a new log row
 * holding the next cursor. Passes repeat until a page comes back empty or the cursor cannot be
 * read, then the task sleeps and starts again.
 */
using System;
using System.Linq;

using TALTELIO.Framework.DataAccess;
using TALTELIO.Belraro.InnerElement;
using TALTELIO.Framework.Model;
using System.Data;
using TALTELIO.Utils;
using System.Threading;
using TALTELIO.Belraro.DataSync.Biz;
using TALTELIO.Belraro.Model;



namespace TALTELIO.Belraro.DataSyncService
{
    class Program
    {

        /// <summary>
        /// Starts every task, then reads console lines forever and hands each one to Tasker.Start;
        /// an exception from a line prints only its message and the loop goes on, so one bad
        /// command does not stop the service.
        /// </summary>
        static void Main()
        {
            Console.WriteLine("正在启动扫描服务...");
            Tasker.StartAll();
            string input = string.Empty;
            while (true)
            {
                input = Console.ReadLine();
                // Without a console the input has ended: the tasks go on and the main thread only waits.
                if (input == null) Thread.Sleep(Timeout.Infinite);
                try
                {
                    Tasker.Start(input);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message.ToString());
                }
            }
        }


        /// <summary>
        /// Opens an Elasticsearch connection to port 9500 on localhost, runs one ExecuteQuery for
        /// TALTELIOFileInfo on index "xmkfileinfo" with arguments 1 and 10, and prints the
        /// FILE_NAME of each result; totalCount is passed by ref for the call to fill.
        /// </summary>
        static void TestESSearch()
        {
            TALTELIO.Framework.ElasticSearch.ElasticSearchConnection _connect =
               new TALTELIO.Framework.ElasticSearch.ElasticSearchConnection("localhost", 9500, "xmkfileindex",
                   TALTELIO.Framework.ElasticSearch.ConnectionType.NetHttp);

            TALTELIO.Framework.ElasticSearch.ElasticSearchDataAccess _access =
                new TALTELIO.Framework.ElasticSearch.ElasticSearchDataAccess(_connect);
            long totalCount = 0;
            var result = _access.ExecuteQuery<TALTELIOFileInfo>(
                TALTELIO.Framework.ElasticSearch.ElasticSearchQuery.Lk("fILE_ABST", "开发人员", "mmseg")
                , "xmkfileinfo", 1, 10, ref totalCount);

            foreach (var fileInfo in result)
            {
                Console.WriteLine(fileInfo.FILE_NAME);
            }


        }


    }

    /// <summary>
    /// Runs forever once Task is called; RowCount and SleepMillSeconds should be set before then,
    /// since both are read on every pass.
    /// </summary>
    public class TALTELIOFileLuceneDataUpdater : ITask
    {
        /// <summary>
        /// Serves as task_name both when the cursor is read and when log rows are written, so
        /// renaming the class moves the key and earlier rows no longer match.
        /// </summary>
        private static string updaterName = typeof(TALTELIOFileLuceneDataUpdater).Name;

        private int _sleepMillSeconds;
        private int _rowCount;


        /// <summary>
        /// Passed to Thread.Sleep after each drained round, so 0 only yields the time slice, -1
        /// sleeps forever and other negative values throw.
        /// </summary>
        public int SleepMillSeconds
        {
            get { return _sleepMillSeconds; }
            set { _sleepMillSeconds = value; }
        }


        /// <summary>
        /// Used as PageSize with CurrentPage fixed at 1, so each pass asks for at most the first
        /// RowCount rows after the cursor.
        /// </summary>
        public int RowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }


        /// <summary>
        /// Parameter factory for the sp_getnewxmkdata call in QueryLastFileData, naming the single
        /// parameter updatetime.
        /// </summary>
        static GetDbParamsFun lastDataGetFun = () =>
        {
            return DbCmdHelper.CreateParameters(DataSyncConfig.BelraroDbProvider, true, "updatetime").ToArray();
        };

        /// <summary>
        /// The six names follow the column order of the insert in WriteSyncLog and the value order
        /// given to SetParamValues there; a new column must be added in the same position in all
        /// three places.
        /// </summary>
        static GetDbParamsFun writeLogFun = () =>
        {
            return DbCmdHelper.CreateParameters(DataSyncConfig.BelraroDbProvider, "task_name", "last_upd_time",
                 "start_time", "end_time", "rcd_count", "task_desc").ToArray();
        };


        /// <summary>
        /// The inner loop drains pages back to back; only an empty or failed page or a failed
        /// cursor read sends control to the sleep at the bottom.
        /// </summary>
        public void Task()
        {
            while (true)
            {
                // Starts at 1 only so that the inner loop is entered the first time.
                var needData = 1;
                while (needData > 0)
                {
                    DateTime startTime = DateTime.Now;
                    Console.WriteLine("TALTELIOFileLuceneDataUpdater Start");

                    long lastUpdateTime = 0;
                    // On a failed read the round ends rather than indexing from the default time
                    // that QueryLastUpdateTime sets.
                    if (!QueryLastUpdateTime(out lastUpdateTime))
                    {
                        Console.WriteLine("TALTELIOFileLuceneDataUpdater Exception End");
                        break;
                    }
                    // Null means the query threw and was logged in QueryLastFileData; it is
                    // handled the same as an empty page.
                    var data = QueryLastFileData(lastUpdateTime);
                    if (data == null || data.Rows.Count == 0)
                    {
                        needData = 0;
                        Console.WriteLine("TALTELIOFileLuceneDataUpdater End，没有需要扫描的数据！");
                        break;
                    }

                    // A non-empty page always sets this above zero, so the inner loop ends only
                    // through one of the two breaks above.
                    needData = data.Rows.Count;

                    long updateDataCount = 0;//更新得数据量

                    ////构建文件索引库
                    LuceneAccess fileLuBuilder = new LuceneAccess(DataSyncConfig.TALTELIOFileIndexPath);

                    // The delete pass removes every document whose FILE_ID is in the page, so rows
                    // already indexed are replaced rather than duplicated; this writer is
                    // committed and disposed before the next one opens, since Lucene lets only one
                    // IndexWriter hold a directory's write lock.
                    var fileIndexWriter = fileLuBuilder.GetIndexWriter();
                    foreach (DataRow r in data.Rows)
                    {
                        string docId = ParseHelper.Parse<string>(r["FILE_ID"]);
                        fileIndexWriter.DeleteDocuments(LuceneQuery.Eq("FILE_ID", docId).LuQuery);
                    }
                    fileIndexWriter.Commit();
                    fileIndexWriter.ForceMerge(1);
                    fileIndexWriter.Dispose();


                    // The add pass; a row whose document cannot be built is logged and skipped,
                    // and its earlier document has already been deleted above.
                    var fileWriter = fileLuBuilder.GetIndexWriter();

                    foreach (DataRow r in data.Rows)
                    {
                        try
                        {
                            // The cursor advances row by row, before anything that can throw, so
                            // after the loop it holds the UPDATE_TIME of the page's last row and a
                            // page whose rows all fail is still passed over.
                            lastUpdateTime = ParseHelper.Parse<long>(r["UPDATE_TIME"]);

                            // Most columns are stored as NOT_ANALYZED fields, so a search matches
                            // them only as whole, exact values.
                            var doc = new Lucene.Net.Documents.Document();
                            doc.Add(new Lucene.Net.Documents.Field("FILE_CRT_TIME", ParseHelper.Parse<string>(r["FILE_CRT_DATE"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("KEYW", ParseHelper.Parse<string>(r["KEYW"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("UPD_TIME", ParseHelper.Parse<string>(r["UPD_TIME"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("FILE_TYPE", ParseHelper.Parse<string>(r["FILE_TYPE"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("FILE_ABST", ParseHelper.Parse<string>(r["FILE_ABST"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("CREATE_TIME", ParseHelper.Parse<string>(r["CREATE_TIME"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("USER_ID", ParseHelper.Parse<string>(r["USER_ID"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("FILE_AUTHOR", ParseHelper.Parse<string>(r["FILE_AUTHOR"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("FILE_VERSION", ParseHelper.Parse<string>(r["FILE_VERSION"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("DEST_OBJ", ParseHelper.Parse<string>(r["DEST_OBJ"]),
                                Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("BIZ_OBJ", ParseHelper.Parse<string>(r["BIZ_OBJ"]),
                                Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("SECRET_LVL", ParseHelper.Parse<string>(r["SECRET_LVL"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("LANG_TYPE", ParseHelper.Parse<string>(r["LANG_TYPE"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("BIZ_OBJ_NAME", ParseHelper.Parse<string>(r["BIZ_OBJ_NAME"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("DEST_OBJ_NAME", ParseHelper.Parse<string>(r["DEST_OBJ_NAME"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("TEAM_ID", ParseHelper.Parse<string>(r["TEAM_ID"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("TEAM_NAME", ParseHelper.Parse<string>(r["TEAM_NAME"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));

                            string filePK = ParseHelper.Parse<string>(r["FILE_ID"]);
                            string savePath = ParseHelper.Parse<string>(r["SAVE_PATH"]);
                            string fileName = ParseHelper.Parse<string>(r["FILE_NAME"]);
                            int fileExt = ParseHelper.Parse<int>(r["FILE_EXT"]);

                            var fileContent = string.Empty;
                            // Content is read only for a non-blank path; otherwise FILE_CONT is
                            // indexed as an empty string.
                            if (!string.IsNullOrWhiteSpace(savePath))
                            {
                                // A path without ':' counts as relative: leading slashes are
                                // trimmed, because Path.Combine drops earlier parts when a later
                                // one is rooted. For example, root "D:\files", path "/docs/a" and
                                // name "x.txt" give "D:\files\docs\a\x.txt"; a path with ':' is
                                // used as it stands, without the file name.
                                if (!savePath.Contains(":"))
                                {
                                    savePath = System.IO.Path.Combine(DataSyncConfig.RootDirectoryPath, savePath.TrimStart('\\', '/'), fileName);
                                }
                                // A missing file is logged at Info level only, and the row is
                                // still indexed with empty content.
                                if (!System.IO.File.Exists(savePath))
                                {
                                    LogHelper.WriteLog(LogType.Info,
                                        string.Format("TB_TALTELIO_FILE||FILE_ID:{0} 指定的路径{1}不存在！", filePK, savePath));
                                }
                                else
                                {
                                    // The FILE_EXT integer is cast to FileType and passed with the
                                    // resolved path to choose how the text is read.
                                    fileContent = TALTELIO.Utils.FileHelper.ReadText(savePath, (FileType)fileExt);
                                }
                            }
                            // UPDATE_TIME goes in as a numeric Int64Field rather than text, unlike
                            // the date-like columns above, so it can be used in numeric range
                            // queries.
                            var numberfield = new Lucene.Net.Documents.Int64Field("UPDATE_TIME", ParseHelper.Parse<long>(r["UPDATE_TIME"]), Lucene.Net.Documents.Field.Store.YES);
                            doc.Add(numberfield);
                            doc.Add(new Lucene.Net.Documents.Field("FILE_ID", filePK, Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            doc.Add(new Lucene.Net.Documents.Field("FILE_EXT", fileExt.ToString(), Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NOT_ANALYZED));
                            // Stores the resolved path, not the database value, and is not
                            // searchable.
                            doc.Add(new Lucene.Net.Documents.Field("SAVE_PATH", savePath, Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NO));
                            // FILE_NAME and FILE_CONT are the only analyzed fields; their term
                            // vectors keep positions and offsets, which highlighters can use.
                            doc.Add(new Lucene.Net.Documents.Field("FILE_NAME", fileName, Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.ANALYZED, Lucene.Net.Documents.Field.TermVector.WITH_POSITIONS_OFFSETS));
                            doc.Add(new Lucene.Net.Documents.Field("FILE_CONT", fileContent, Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.ANALYZED, Lucene.Net.Documents.Field.TermVector.WITH_POSITIONS_OFFSETS));
                            // FILE_SIZE and DOWN_AMOUNT are stored for display only and cannot be
                            // searched.
                            doc.Add(new Lucene.Net.Documents.Field("FILE_SIZE", ParseHelper.Parse<string>(r["FILE_SIZE"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NO));
                            doc.Add(new Lucene.Net.Documents.Field("DOWN_AMOUNT", ParseHelper.Parse<string>(r["DOWN_AMOUNT"]),
                              Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NO));

                            fileWriter.AddDocument(doc);

                            // Counts only rows actually added; this number becomes rcd_count in
                            // the log.
                            updateDataCount++;
                            LogHelper.WriteLog(LogType.Info,
                              string.Format("TALTELIOFileLuceneDataUpdater FILE_ID={0}", filePK));
                        }
                        catch (Exception ex)
                        {
                            LogHelper.WriteLog(LogType.Exception,
                              string.Format("TALTELIOFileLuceneDataUpdater 索引异常 [FILE_ID={0}] :{1} ", r["FILE_ID"], ex.ToString()));
                        }
                    }
                    // Added documents become visible to readers only after this commit.
                    fileWriter.Commit();
                    fileWriter.ForceMerge(1);
                    fileWriter.Dispose();


                    // The row written here becomes the next cursor through max(last_upd_time); it
                    // holds the last row's UPDATE_TIME, not the page maximum. If the insert fails
                    // the cursor stays put and the next pass fetches the same rows again.
                    WriteSyncLog(startTime, lastUpdateTime, updateDataCount);

                    Console.WriteLine("TALTELIOFileLuceneDataUpdater End");
                }

                Thread.Sleep(SleepMillSeconds);
            }
        }


        //该方法写每次扫描得日志到tb_datasync_log表中
        private void WriteSyncLog(DateTime startTime, long lastUpdateTime, long count)
        {
            try
            {
                string _insertStr = @"insert into tb_datasync_log(task_name, last_upd_time, start_time, end_time, rcd_count, task_desc)
                                                values(:p_task_name, :p_last_upd_time, :p_start_time, :p_end_time, :p_rcd_count, :p_task_desc)";

                var writeDbCmd = new DbCmdHelper(DataSyncConfig.BelraroDbProvider, _insertStr, writeLogFun);

                writeDbCmd.DbCmdInfo.CommandType = CommandType.Text;

                // Values go in the same order as writeLogFun; end_time is taken now, and task_desc
                // is a fixed text.
                writeDbCmd.SetParamValues(updaterName, lastUpdateTime, startTime, DateTime.Now, count, "定时器扫描完成");

                var row = DbManager.ExecNonQuery(writeDbCmd);
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the Task loop keeps running.
                LogHelper.WriteLog(LogType.Exception,
                    string.Format("TALTELIOFileLuceneDataUpdater 扫描日志记录异常 :{0} ", ex.ToString()));
            }


        }


        /// <summary>
        /// 查询上次更新的数据
        /// </summary>
        /// <param name="lastUpdateTime">上次更新的时间</param>
        /// <returns>上次更新的数据</returns>
        private DataTable QueryLastFileData(long lastUpdateTime)
        {
            // Asks for page 1 with RowCount rows and a default OrderInfo; any exception is logged
            // and turned into a null return.
            try
            {

                DbCmdHelper _lastDataIndexSelectCmd = new DbCmdHelper(DataSyncConfig.BelraroDbProvider,
                                                                      "sp_getnewxmkdata",
                                                                      lastDataGetFun);

                var orderInfo = new OrderInfo();
                var pageInfo = new PageInfo { PageSize = RowCount, CurrentPage = 1 };

                // The values are given as orderInfo, pageInfo and then the cursor, in that order.
                _lastDataIndexSelectCmd.SetParamValues(orderInfo, pageInfo, lastUpdateTime);

                _lastDataIndexSelectCmd.DbCmdInfo.CommandType = CommandType.StoredProcedure;

                // pageInfo is passed again here, as well as in the parameter values above.
                return DbManager.ExecutePageDataTable(_lastDataIndexSelectCmd, pageInfo);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(LogType.Exception,
                string.Format("TALTELIOFileLuceneDataUpdater 索引异常 || {0} ", ex.ToString()));
            }

            return null;

        }

        /// <summary>
        /// 查询上次更新的时间
        /// </summary>
        /// <param name="lastDateTime">时间</param>
        /// <returns>更新是否成功</returns>
        private bool QueryLastUpdateTime(out long lastDateTime)
        {
            bool success = true;

            // The format gives 20 digits (14 for date and time, 6 for fractions of a second), and
            // Substring(0, 18) keeps the first 18, down to ten-thousandths of a second. This only
            // fills the out parameter; on success the query result replaces it, and on failure
            // Task breaks without using it.
            lastDateTime = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmssffffff").Substring(0, 18));

            try
            {
                // The task name is formatted straight into the SQL text, and only rows for this
                // task are counted.
                string _updateTimeSql = string.Format(@"select max(a.last_upd_time) upd_time  from tb_datasync_log a
                                                where a.task_name = '{0}' ", updaterName);

                var _getUpdateTime = new DbCmdHelper(DataSyncConfig.BelraroDbProvider, _updateTimeSql);

                _getUpdateTime.DbCmdInfo.CommandType = CommandType.Text;

                // The cursor is the largest last_upd_time this task has logged so far, so older
                // log rows never move it back.
                lastDateTime = ParseHelper.Parse<long>(DbManager.ExecScalar(_getUpdateTime));
            }
            catch (Exception ex)
            {
                // Only an exception makes this false; a query that returns a value counts as
                // success, whatever that value is.
                success = false;
                LogHelper.WriteLog(LogType.Exception,
                    string.Format("TALTELIOFileLuceneDataUpdater 读取上一次同步时间异常 :{0} ", ex.ToString()));
            }

            return success;

        }



    }
}
