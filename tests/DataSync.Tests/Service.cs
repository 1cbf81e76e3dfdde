using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataSync.Tests
{
    /// <summary>
    /// The built service, run as its users run it (mono TALTELIO.Belraro.DataSyncService.exe in its folder), from a
    /// temporary copy of that folder with the shipped exe.config and Timers.xml, against the PostgreSQL of the test command.
    /// Documents go under its rootDirectory (doc/), the indexes under index/xmkfileindex and index/teamfileindex.
    /// </summary>
    sealed class Service : IDisposable
    {
        public const string FileTask = "TALTELIOFileLuceneDataUpdater", TeamTask = "TeamFileLuceneDataUpdater";
        /// <summary>The cursor logged for both tasks before each run; the test rows come after it.</summary>
        public const long Cursor = 300001010000000000;
        static readonly string port = Environment.GetEnvironmentVariable("PGPORT") ?? "55432";
        static readonly string conn = "Host=127.0.0.1;Port=" + port + ";Username=postgres;Database=belraro";
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "datasync-" + Guid.NewGuid().ToString("N"));
        readonly StringBuilder output = new StringBuilder();
        Process process;

        /// <summary>Every task runs with the interval; timers makes the test's other changes to the shipped tasks.</summary>
        public Service(int interval = 500, Action<XElement> timers = null)
        {
            Directory.CreateDirectory(Path.Combine(Dir, "doc"));
            foreach (var f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            var config = Path.Combine(Dir, "TALTELIO.Belraro.DataSyncService.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("Port=55432", "Port=" + port));
            var xml = XDocument.Load(Path.Combine(Dir, "Timers.xml"));
            foreach (var item in xml.Descendants("Item"))
                item.SetAttributeValue("Interval", interval);
            if (timers != null)
                timers(xml.Root.Element("Enum"));
            xml.Save(Path.Combine(Dir, "Timers.xml"));
            Reset();
            Sql("insert into tb_datasync_log(task_name, last_upd_time) values (@p0, @p2), (@p1, @p2)", FileTask, TeamTask, Cursor);
        }

        /// <summary>The shipped task named name.</summary>
        public static XElement Item(XElement timers, string name)
        {
            return timers.Elements("Item").Single(i => (string)i.Attribute("TimerEnName") == name);
        }

        /// <summary>Only the task runs: the other is made unavailable.</summary>
        public static Action<XElement> Only(string task)
        {
            return t => Item(t, task == FileTask ? TeamTask : FileTask).SetAttributeValue("Available", false);
        }

        public void Start()
        {
            var info = new ProcessStartInfo("mono", "TALTELIO.Belraro.DataSyncService.exe")
            {
                WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            info.EnvironmentVariables["LANG"] = "C.UTF-8";
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
        }

        public string Output { get { lock (output) return output.ToString(); } }

        public void Type(string line)
        {
            process.StandardInput.WriteLine(line);
        }

        public string Log(string type)
        {
            var dir = Path.Combine(Dir, "Log");
            return !Directory.Exists(dir) ? "" : string.Concat(Directory.GetFiles(dir)
                .Where(f => Path.GetFileName(f).StartsWith(type + "_", StringComparison.OrdinalIgnoreCase)).Select(File.ReadAllText));
        }

        /// <summary>Polls until done holds, for a minute at most.</summary>
        public static void WaitFor(Func<bool> done)
        {
            for (var i = 0; i < 600 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done());
        }

        /// <summary>Writes a document under the configured root and returns its path.</summary>
        public string Doc(string relative, string text)
        {
            var path = Path.Combine(Dir, "doc", relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static void Row(int id, string savePath, string name, int ext, long updateTime)
        {
            Sql("insert into tb_taltelio_file(file_id, save_path, file_name, file_ext, update_time) values (@p0, @p1, @p2, @p3, @p4)",
                id, savePath, name, ext, updateTime);
        }

        /// <summary>The task's log rows written by this run, oldest first: last_upd_time and rcd_count.</summary>
        public static long[][] LogRows(string task)
        {
            return Query("select last_upd_time, rcd_count from tb_datasync_log where task_name = @p0 and rcd_count is not null order by end_time", task);
        }

        /// <summary>The documents of an index whose FILE_ID is fileId.</summary>
        public Document[] Docs(string index, int fileId)
        {
            return Docs(index, "FILE_ID", fileId.ToString());
        }

        /// <summary>The documents of an index holding the term.</summary>
        public Document[] Docs(string index, string field, string term)
        {
            using (var reader = DirectoryReader.Open(Lucene.Net.Store.FSDirectory.Open(Path.Combine(Dir, "index", index))))
            {
                var searcher = new IndexSearcher(reader);
                return searcher.Search(new TermQuery(new Term(field, term)), 10).ScoreDocs.Select(d => searcher.Doc(d.Doc)).ToArray();
            }
        }

        /// <summary>Drops the test rows and the two tasks' log rows.</summary>
        static void Reset()
        {
            Sql("delete from tb_taltelio_file where file_id between 4000 and 4099");
            Sql("delete from tb_datasync_log where task_name in (@p0, @p1)", FileTask, TeamTask);
        }

        public static void Sql(string sql, params object[] values)
        {
            Query(sql, values);
        }

        static long[][] Query(string sql, params object[] values)
        {
            using (var c = new NpgsqlConnection(conn))
            using (var cmd = new NpgsqlCommand(sql, c))
            {
                c.Open();
                for (var i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                using (var r = cmd.ExecuteReader())
                {
                    var rows = new System.Collections.Generic.List<long[]>();
                    while (r.Read())
                        rows.Add(Enumerable.Range(0, r.FieldCount).Select(i => Convert.ToInt64(r.GetValue(i))).ToArray());
                    return rows.ToArray();
                }
            }
        }

        public void Dispose()
        {
            if (process != null && !process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
            Directory.Delete(Dir, true);
            Reset();
        }
    }
}
