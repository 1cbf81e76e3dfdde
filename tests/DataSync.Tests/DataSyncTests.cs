/*
 * Runs the sync service end to end: each test builds its own Service, adds file rows with update
 * times around Cursor, starts the service, and then waits on its console output, its log rows and
 * the search index documents it writes. ServiceJobs covers start-up, answers to typed task names
 * and one full indexing pass. IndexerRules checks that both index tasks keep to the logged cursor,
 * resolve paths under the document root and replace changed documents. ReadTextRules writes one
 * small file per FileType to a temp path and compares FileHelper.ReadText's result with the
 * expected text.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using TALTELIO.Utils;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;
using static DataSync.Tests.Service;

namespace DataSync.Tests
{
    public class ServiceJobs
    {
        [Fact]
        public void Start_RunsAvailableTasksAndSkipsDuplicateName()
        {
            // The timers callback edits the task list before start: the element Item finds for
            // TeamTask is marked unavailable and a copy of FileTask's element is appended. This
            // lets the test check that a duplicate name does not start a second task.
            using (var s = new Service(timers: t =>
            {
                Item(t, TeamTask).SetAttributeValue("Available", false);
                t.Add(new XElement(Item(t, FileTask)));
            }))
            {
                s.Start();
                // The "no data to scan" end message proves FileTask ran a pass. Waiting for it
                // keeps the assertions from running before the task has reported.
                WaitFor(() => s.Output.Contains(FileTask + " End，没有需要扫描的数据！"));
                Assert.StartsWith("正在启动扫描服务...", s.Output);
                // The unavailable task's name must never appear in the output, and the duplicate
                // must not produce a start error in the Error log.
                Assert.DoesNotContain(TeamTask, s.Output);
                Assert.DoesNotContain("[Tasker.Start:]", s.Log("Error"));
            }
        }

        [Fact]
        public void TypedNames_AnswerRunningSleepingOrUnknown()
        {
            using (var s = new Service())
            {
                s.Start();
                // A running task may answer either that it is running or that the operation is not
                // supported yet. Either message counts as an answer.
                Ask(s, FileTask, FileTask + "正在运行!", "该操作暂不支持，等待后续开发");
                Ask(s, "NoSuchTask", "NoSuchTask不存在");
            }
        }

        /// <summary>Types the name until one of the answers shows up after it.</summary>
        static void Ask(Service s, string name, params string[] answers)
        {
            // Only output written after this mark counts, so an answer printed earlier is not
            // mistaken for this one. The name is typed again on each poll until one of the answers
            // appears.
            var mark = s.Output.Length;
            WaitFor(() => { s.Type(name); return answers.Any(s.Output.Substring(mark).Contains); });
        }

        [Theory]
        [InlineData(FileTask, "xmkfileindex")]
        [InlineData(TeamTask, "teamfileindex")]
        public void Indexer_IndexesRowsChangedAfterCursorIntoItsIndex(string task, string index)
        {
            // Only(task) is expected to leave just the task under test running, which is why the
            // other task's index directory must not exist afterwards.
            using (var s = new Service(timers: Only(task)))
            {
                // Enough terms for the terms index to split its blocks (b0 ... f59).
                var words = string.Join(" ", "bcdef".SelectMany(c => Enumerable.Range(0, 60).Select(i => c + i.ToString())));
                s.Doc("a/one.txt", "alpha " + words);
                // The update time is one past Cursor, so the row is newer than the logged position
                // and the pass must pick it up.
                Row(4001, "a", "one.txt", (int)FileType.TXT, Cursor + 1);
                s.Start();
                WaitFor(() => LogRows(task).Length > 0);
                // The first log row holds the newest update time seen (Cursor + 1) and the number
                // of rows indexed (1).
                Assert.Equal(new[] { Cursor + 1, 1L }, LogRows(task)[0]);
                Assert.Equal("alpha " + words, s.Docs(index, 4001).Single().Get("FILE_CONT"));
                // A single term finds the document: "alpha" matches exactly one document, and
                // "fazz", which is not in the text, matches none.
                Assert.Single(s.Docs(index, "FILE_CONT", "alpha"));
                Assert.Empty(s.Docs(index, "FILE_CONT", "fazz"));
                Assert.False(Directory.Exists(Path.Combine(s.Dir, "index", index == "xmkfileindex" ? "teamfileindex" : "xmkfileindex")));
                // The pass has closed its writer: no write lock is left while the task sleeps.
                Assert.False(File.Exists(Path.Combine(s.Dir, "index", index, "write.lock")));
            }
        }
    }

    public class IndexerRules
    {
        static readonly string[][] tasks = { new[] { FileTask, "xmkfileindex" }, new[] { TeamTask, "teamfileindex" } };

        [Fact]
        public void Cursor_OnlyRowsAfterLoggedTime_LogRowWrittenEvenWhenARowFails()
        {
            using (var s = new Service())
            {
                s.Doc("old.txt", "old");
                s.Doc("ok.txt", "ok");
                s.Doc("bad.txt", "bad");
                Row(4000, "/", "old.txt", (int)FileType.TXT, Cursor);
                Row(4001, "/", "ok.txt", (int)FileType.TXT, Cursor + 1);
                Row(4002, "/", "bad.txt", 99, Cursor + 2);
                s.Start();
                foreach (var t in tasks)
                {
                    WaitFor(() => LogRows(t[0]).Length > 0);
                    Assert.Equal(new[] { Cursor + 2, 1L }, LogRows(t[0])[0]);
                    // Row 4000 sits exactly at Cursor, not after it, so it gets no document. Row
                    // 4001 is indexed. Row 4002's file type 99 makes reading throw
                    // NotSupportedException, which is logged and does not stop the pass. The log
                    // row still advances to Cursor + 2 but counts only 1 row.
                    Assert.Equal(new[] { 0, 1, 0 }, new[] { 4000, 4001, 4002 }.Select(id => s.Docs(t[1], id).Length));
                }
                // The failure may be logged at either level, so both logs are searched together.
                Assert.Contains("[FILE_ID=4002] :System.NotSupportedException", s.Log("Exception") + s.Log("Error"));
            }
        }

        [Fact]
        public void Paths_RelativeJoinedUnderRoot_MissingFileIndexedEmpty()
        {
            using (var s = new Service())
            {
                s.Doc("sub/dir/a.txt", "found");
                // The save path has a leading backslash and mixed separators. The expected
                // SAVE_PATH "doc/sub/dir/a.txt" shows the leading separator dropped and the path
                // joined under doc with forward slashes.
                Row(4001, "\\sub/dir", "a.txt", (int)FileType.TXT, Cursor + 1);
                Row(4002, "sub", "gone.txt", (int)FileType.TXT, Cursor + 2);
                s.Start();
                foreach (var t in tasks)
                {
                    WaitFor(() => LogRows(t[0]).Length > 0);
                    // Both rows count (2), because a missing file is indexed with empty content
                    // instead of failing.
                    Assert.Equal(new[] { Cursor + 2, 2L }, LogRows(t[0])[0]);
                    var found = s.Docs(t[1], 4001).Single();
                    Assert.Equal(new[] { "doc/sub/dir/a.txt", "found" }, new[] { found.Get("SAVE_PATH"), found.Get("FILE_CONT") });
                    Assert.Equal("", s.Docs(t[1], 4002).Single().Get("FILE_CONT"));
                }
                // The missing file is reported in the Info log with its joined path,
                // doc/sub/gone.txt.
                Assert.Contains("FILE_ID:4002 指定的路径" + "doc/sub/gone.txt" + "不存在！", s.Log("Info"));
            }
        }

        [Fact]
        public void ChangedRow_ReplacesItsDocument()
        {
            using (var s = new Service())
            {
                s.Doc("a.txt", "first");
                Row(4001, "/", "a.txt", (int)FileType.TXT, Cursor + 1);
                s.Start();
                foreach (var t in tasks)
                    WaitFor(() => LogRows(t[0]).Length > 0);
                s.Doc("a.txt", "second");
                // Moving update_time to Cursor + 5 makes the row newer than both logged cursors,
                // so each task's next pass indexes it again.
                Sql("update tb_taltelio_file set update_time = @p0 where file_id = 4001", Cursor + 5);
                foreach (var t in tasks)
                {
                    WaitFor(() => LogRows(t[0]).Any(r => r[0] == Cursor + 5));
                    // Single() shows the old document was replaced, not kept beside a new one.
                    Assert.Equal("second", s.Docs(t[1], 4001).Single().Get("FILE_CONT"));
                }
            }
        }
    }

    public class ReadTextRules
    {
        /// <summary>
        /// These are the Open XML namespaces for word processing, spreadsheet, drawing and
        /// presentation markup. The generated parts declare them so the reader finds its elements.
        /// </summary>
        const string W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main", S = "http://schemas.openxmlformats.org/spreadsheetml/2006/main",
            A = "http://schemas.openxmlformats.org/drawingml/2006/main", P = "http://schemas.openxmlformats.org/presentationml/2006/main";

        [Theory]
        [InlineData(FileType.TXT, "plain 文本")]
        [InlineData(FileType.Word, "Word text\nsecond")]
        [InlineData(FileType.Excel, "cell\n42")]
        [InlineData(FileType.PPT, "slide one\nslide two")]
        [InlineData(FileType.PDF, "pdf text")]
        [InlineData(FileType.Picture, "")]
        public void ReadText_ReadsEachType(FileType type, string expected)
        {
            var path = Path.GetTempFileName();
            try
            {
                // Each case writes the least content that gives the expected text. Word runs in
                // one paragraph join with no break ("Word " + "text"), and each paragraph becomes
                // a line. Excel cell A1 points at shared string 0, "cell", and B1's value 42 is
                // kept as written. Each slide gives one line.
                switch (type)
                {
                    case FileType.TXT:
                    // A picture gets the same text content as a TXT file, yet the expected result
                    // is empty: no text is read from pictures.
                    case FileType.Picture:
                        File.WriteAllText(path, "plain 文本");
                        break;
                    case FileType.Word:
                        Zip(path, "word/document.xml", "<w:document xmlns:w='" + W + "'><w:body><w:p><w:r><w:t>Word </w:t></w:r><w:r><w:t>text</w:t></w:r></w:p>" +
                            "<w:p><w:r><w:t>second</w:t></w:r></w:p></w:body></w:document>");
                        break;
                    case FileType.Excel:
                        Zip(path, "xl/sharedStrings.xml", "<sst xmlns='" + S + "'><si><t>cell</t></si></sst>",
                            "xl/worksheets/sheet1.xml", "<worksheet xmlns='" + S + "'><sheetData><row r='1'><c r='A1' t='s'><v>0</v></c><c r='B1'><v>42</v></c></row></sheetData></worksheet>");
                        break;
                    case FileType.PPT:
                        Zip(path, "ppt/slides/slide1.xml", Slide("slide one"), "ppt/slides/slide2.xml", Slide("slide two"));
                        break;
                    case FileType.PDF:
                        var pdf = new PdfDocumentBuilder();
                        pdf.AddPage(PageSize.A4).AddText("pdf text", 12, new PdfPoint(25, 700), pdf.AddStandard14Font(Standard14Font.Helvetica));
                        File.WriteAllBytes(path, pdf.Build());
                        break;
                }
                // Line endings are normalised, so the expected strings hold whichever newline the
                // reader emits.
                Assert.Equal(expected, FileHelper.ReadText(path, type).Replace("\r\n", "\n"));
            }
            finally
            {
                // GetTempFileName creates the file, so it is deleted here even when an assertion
                // fails.
                File.Delete(path);
            }
        }

        static string Slide(string text)
        {
            return "<p:sld xmlns:p='" + P + "' xmlns:a='" + A + "'><p:cSld><p:spTree><p:sp><p:txBody><a:p><a:r><a:t>" + text +
                   "</a:t></a:r></a:p></p:txBody></p:sp></p:spTree></p:cSld></p:sld>";
        }

        /// <summary>
        /// Builds a minimal zip package from alternating entry-name and content pairs. The parts
        /// array must have even length, since parts[i + 1] is read for every name.
        /// </summary>
        static void Zip(string path, params string[] parts)
        {
            using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
                for (var i = 0; i < parts.Length; i += 2)
                    using (var w = new StreamWriter(zip.CreateEntry(parts[i]).Open()))
                        w.Write(parts[i + 1]);
        }
    }
}
