/*
 * Keeps a Lucene index of team files in step with the database by polling in batches. Task loops
 * forever: each pass reads a watermark (the highest last_upd_time logged under updaterName in
 * tb_datasync_log), fetches one page of at most RowCount rows from a stored procedure with that
 * watermark, removes those files' old index entries, builds a new document per row including text
 * read from the file on disk, and logs the last row's UPDATE_TIME as the next watermark. Passes
 * repeat until a fetch returns nothing, then the thread sleeps SleepMillSeconds. The log table is
 * the only state carried between passes.
 */
using System;
using System.Linq;
using System.Data;
using System.Threading.Tasks;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Framework.Model;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using TALTELIO.Utils;
using System.IO;
using TALTELIO.Belraro.DataSync.Biz;


namespace TALTELIO.Belraro.DataSyncService
{
    /// <summary>
    /// 项目组文件索引数据更新器
    /// </summary>
    public class TeamFileLuceneDataUpdater : InnerElement.ITask
    {
        /// <summary>
        /// Key under which the watermark is both read and written in tb_datasync_log; changing it
        /// means QueryLastUpdateTime no longer finds this task's earlier log rows.
        /// </summary>
        private static string updaterName = "TeamFileLuceneDataUpdater";

        private int sleepMillSeconds;
        /// <summary>
        /// 定时器休眠时间
        /// </summary>
        public int SleepMillSeconds
        {
            get { return this.sleepMillSeconds; }
            set { this.sleepMillSeconds = value; }
        }

        /// <summary>
        /// Page size passed to the stored procedure; the local rowCount inside Task is a separate
        /// variable that shadows this field.
        /// </summary>
        private int rowCount;
        /// <summary>
        /// 一次取多少数据
        /// </summary>
        public int RowCount
        {
            get { return this.rowCount; }
            set { this.rowCount = value; }
        }

        #region ITask 成员

        /// <summary>
        /// Never returns; it is meant to run on its own thread.
        /// </summary>
        public void Task()
        {
            while (true)
            {
                // Holds the size of the last fetched page; the burst goes on while it is positive,
                // and only an empty or null fetch sets it to 0.
                int rowCount = 1;
                do
                {
                    DateTime start = DateTime.Now;
                    System.Console.WriteLine("TeamFileLuceneDataUpdater Start");
                    long lastDateTime; //上一次扫描项目文件的时间
                    // If the watermark cannot be read, the burst ends and the thread sleeps before
                    // trying again, instead of indexing from the default time.
                    if (!QueryLastUpdateTime(out lastDateTime))
                    {
                        System.Console.WriteLine("TeamFileLuceneDataUpdater Exception End");
                        break;
                    }

                    DataTable data = QueryLastFileData(lastDateTime);

                    // A null table also comes back from QueryLastFileData when its query throws,
                    // so a database error ends the burst the same way as having no data.
                    if (data == null || data.Rows.Count == 0) //没查询到数据
                    {
                        rowCount = 0;
                        System.Console.WriteLine("TeamFileLuceneDataUpdater End，没有需要扫描的数据！");
                        break;
                    }
                    else
                        rowCount = data.Rows.Count;


                    DataRowCollection dataRows = data.Rows;
                    long count = 0;

                    LuceneAccess access = new LuceneAccess(DataSyncConfig.TeamFileIndexPath);

                    // The first writer only removes old entries for every FILE_ID in the page,
                    // then commits, merges segments down to one and is disposed before the second
                    // writer is opened on the same index.
                    IndexWriter writer = access.GetIndexWriter();
                    foreach (DataRow dr in dataRows)
                    {
                        string fileID = ParseHelper.Parse<string>(dr["FILE_ID"]);
                        writer.DeleteDocuments(LuceneQuery.Eq("FILE_ID", fileID).LuQuery);
                    }
                    writer.Commit();
                    writer.ForceMerge(1);
                    writer.Dispose();

                    writer = access.GetIndexWriter();
                    foreach (DataRow dr in dataRows)
                    {
                        // Each row has its own try, so one bad row is logged and skipped without
                        // stopping the rest of the page.
                        try
                        {
                            //最后一次更新时间
                            lastDateTime = ParseHelper.Parse<long>(dr["UPDATE_TIME"]);

                            Document doc = new Document();
                            // These metadata fields are stored and indexed as single untokenized
                            // terms, so searches on them match only exact whole values.
                            doc.Add(new Field("FILE_CRT_TIME", ParseHelper.Parse<string>(dr["FILE_CRT_DATE"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //文件的创建时间
                            doc.Add(new Field("KEYW", ParseHelper.Parse<string>(dr["KEYW"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //关键字
                            doc.Add(new Field("UPD_TIME", ParseHelper.Parse<string>(dr["UPD_TIME"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //修改时间
                            doc.Add(new Field("FILE_TYPE", ParseHelper.Parse<string>(dr["FILE_TYPE"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //文件类型
                            doc.Add(new Field("FILE_ABST", ParseHelper.Parse<string>(dr["FILE_ABST"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //文件摘要
                            doc.Add(new Field("CREATE_TIME", ParseHelper.Parse<string>(dr["CREATE_TIME"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //创建时间
                            doc.Add(new Field("USER_ID", ParseHelper.Parse<string>(dr["USER_ID"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //user id
                            doc.Add(new Field("FILE_AUTHOR", ParseHelper.Parse<string>(dr["FILE_AUTHOR"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //作者
                            doc.Add(new Field("FILE_VERSION", ParseHelper.Parse<string>(dr["FILE_VERSION"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //版本号
                            doc.Add(new Field("DEST_OBJ", ParseHelper.Parse<string>(dr["DEST_OBJ"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //目标对象
                            doc.Add(new Field("BIZ_OBJ", ParseHelper.Parse<string>(dr["BIZ_OBJ"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //业务对象
                            doc.Add(new Field("SECRET_LVL", ParseHelper.Parse<string>(dr["SECRET_LVL"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //密级
                            doc.Add(new Field("LANG_TYPE", ParseHelper.Parse<string>(dr["LANG_TYPE"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //语种
                            doc.Add(new Field("BIZ_OBJ_NAME", ParseHelper.Parse<string>(dr["BIZ_OBJ_NAME"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //业务对象名称
                            doc.Add(new Field("DEST_OBJ_NAME", ParseHelper.Parse<string>(dr["DEST_OBJ_NAME"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //目标对象名称
                            doc.Add(new Field("TEAM_ID", ParseHelper.Parse<string>(dr["TEAM_ID"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //项目id
                            doc.Add(new Field("TEAM_NAME", ParseHelper.Parse<string>(dr["TEAM_NAME"]), Field.Store.YES, Field.Index.NOT_ANALYZED)); //项目名称



                            string fileID = ParseHelper.Parse<string>(dr["FILE_ID"]);
                            string strSavePath = ParseHelper.Parse<string>(dr["SAVE_PATH"]);
                            string strFileName = ParseHelper.Parse<string>(dr["FILE_NAME"]);
                            int fileExt = ParseHelper.Parse<int>(dr["FILE_EXT"]);
                            string fileContent = string.Empty;
                            if (!string.IsNullOrWhiteSpace(strSavePath))
                            {
                                // A path with no drive colon is treated as relative: leading
                                // slashes are trimmed, because Path.Combine drops earlier parts
                                // when a later part is rooted, and the file name is appended. A
                                // path with a colon is used as is, without the file name.
                                if (!strSavePath.Contains(":"))
                                {
                                    //不为完整物理路径，拼接网站路径
                                    strSavePath = Path.Combine(DataSyncConfig.RootDirectoryPath, strSavePath.TrimStart('\\', '/'), strFileName);
                                }
                                // A missing file is only logged at Info level; the document is
                                // still indexed with empty content.
                                if (!File.Exists(strSavePath))
                                {
                                    LogHelper.WriteLog(LogType.Info, string.Format("TB_TALTELIO_FILE||FILE_ID:{0} 指定的路径{1}不存在！", fileID, strSavePath));
                                }
                                else
                                {
                                    // The integer FILE_EXT is cast to FileType to choose how the
                                    // text is read.
                                    fileContent = FileHelper.ReadText(strSavePath, (FileType)fileExt);
                                }
                            }
                            // A numeric field, unlike the string fields, lets UPDATE_TIME be
                            // searched by range.
                            Int64Field nf = new Int64Field("UPDATE_TIME", ParseHelper.Parse<long>(dr["UPDATE_TIME"]), Field.Store.YES);
                            doc.Add(nf); //最后一次更新时间


                            doc.Add(new Field("FILE_ID", fileID, Field.Store.YES, Field.Index.NOT_ANALYZED)); //文件ID
                            doc.Add(new Field("FILE_EXT", fileExt.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED)); //文件扩展名
                            // Stores the resolved path, which is kept for display but is not
                            // searchable.
                            doc.Add(new Field("SAVE_PATH", strSavePath, Field.Store.YES, Field.Index.NO)); //文件保存路径
                            // FILE_NAME and FILE_CONT are the only tokenized fields, with term
                            // vectors holding positions and offsets.
                            doc.Add(new Field("FILE_NAME", strFileName, Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS)); //文件名
                            doc.Add(new Field("FILE_CONT", fileContent, Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS)); //文件内容

                            // Deletes by FILE_ID once more just before adding, so each file keeps
                            // a single document.
                            access.ExecuteDelete(LuceneQuery.Eq("FILE_ID", fileID));
                            access.ExecuteIndex(doc);
                            count++;
                            LogHelper.WriteLog(LogType.Info, string.Format("TeamFileLuceneDataUpdater FILE_ID={0}", fileID));
                        }
                        catch (Exception ex)
                        {
                            // The failed row is not counted, but lastDateTime may already hold its
                            // UPDATE_TIME, since that is assigned first in the try.
                            LogHelper.WriteLog(LogType.Error, string.Format("TeamFileLuceneDataUpdater 索引异常 [FILE_ID={0}] :{1} ", dr["FILE_ID"], ex.ToString()));
                        }
                    }
                    writer.Dispose();

                    // Records the UPDATE_TIME of the last row that parsed as the next watermark,
                    // together with the number of rows indexed.
                    WriteSyncLog(start, lastDateTime, count);
                    System.Console.WriteLine("TeamFileLuceneDataUpdater End");

                } while (rowCount > 0);

                // Runs after each burst ends, whether from empty data or from a failed watermark
                // read.
                System.Threading.Thread.Sleep(this.SleepMillSeconds);
            }
        }



        /// <summary>
        /// Inserts one row into tb_datasync_log; QueryLastUpdateTime later takes the maximum
        /// last_upd_time from these rows. Any error is logged and swallowed, so the next pass
        /// reuses the old watermark and fetches the same rows again.
        /// </summary>
        private void WriteSyncLog(DateTime startTime, long lastUpdateTime, long count)
        {
            try
            {
                string sql = string.Format(@"insert into tb_datasync_log(task_name, last_upd_time, start_time, end_time, rcd_count, task_desc)
                                                values(:p_task_name, :p_last_upd_time, :p_start_time, :p_end_time, :p_rcd_count, :p_task_desc)");

                DbCmdHelper helper = new DbCmdHelper(DataSyncConfig.BelraroDbProvider, sql, delegate ()
                {
                    return DbCmdHelper.CreateParameters(DataSyncConfig.BelraroDbProvider,
                        "task_name", "last_upd_time", "start_time", "end_time", "rcd_count", "task_desc").ToArray();
                });

                helper.DbCmdInfo.CommandType = CommandType.Text;
                // Values go in the same order as the parameter names created above.
                helper.SetParamValues(updaterName,
                                       lastUpdateTime,
                                      startTime,
                                      DateTime.Now,
                                      count,
                                      "定时器扫描完成");

                DbManager.ExecNonQuery(helper);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(LogType.Error, string.Format("TeamFileLuceneDataUpdater 扫描日志记录异常 :{0} ", ex.ToString()));
            }
        }

        /// <summary>
        /// Asks the stored procedure for the first page of rows for the given time, RowCount rows
        /// per page; errors are logged and turned into null.
        /// </summary>
        private DataTable QueryLastFileData(long lastUpdateTime)
        {
            try
            {
                DbCmdHelper helper = new DbCmdHelper(DataSyncConfig.BelraroDbProvider,
                "sp_getnewxmkdata", delegate ()
                {
                    return DbCmdHelper.CreateParameters(DataSyncConfig.BelraroDbProvider, true,
                         "updatetime").ToArray();
                });

                OrderInfo order = new OrderInfo();
                PageInfo pageInfo = new PageInfo();
                // Always page 1, because each later pass starts again from a new watermark instead
                // of paging further.
                pageInfo.PageSize = RowCount;
                pageInfo.CurrentPage = 1;
                helper.SetParamValues(order, pageInfo, lastUpdateTime);
                helper.DbCmdInfo.CommandType = CommandType.StoredProcedure;
                return DbManager.ExecutePageDataTable(helper, pageInfo);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(LogType.Error, string.Format("TeamFileLuceneDataUpdater 索引异常 || {0} ", ex.ToString()));
            }

            return null;
        }

        /// <summary>
        /// Returns false only when the query throws; lastDateTime then keeps its default value,
        /// which Task does not use.
        /// </summary>
        private bool QueryLastUpdateTime(out long lastDateTime)
        {
            bool success = true;
            // Default watermark from the clock: the 20-digit pattern (4 year, 2 each for month,
            // day, hour, minute and second, 6 fraction) is cut to 18 digits, keeping four
            // fractional digits.
            lastDateTime = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmssffffff").Substring(0, 18));

            try
            {
                string sql = string.Format(@"select max(a.last_upd_time) upd_time  from tb_datasync_log a
                                                where a.task_name = '{0}' ", updaterName);
                DbCmdHelper helper = new DbCmdHelper(DataSyncConfig.BelraroDbProvider, sql);
                helper.DbCmdInfo.CommandType = CommandType.Text;
                // Replaces the default with the largest logged last_upd_time for this task.
                lastDateTime = ParseHelper.Parse<long>(DbManager.ExecScalar(helper));

            }
            catch (Exception ex)
            {
                success = false;
                LogHelper.WriteLog(LogType.Error, string.Format("TeamFileLuceneDataUpdater 读取上一次同步时间异常 :{0} ", ex.ToString()));
            }

            return success;
        }
        #endregion
    }
}
