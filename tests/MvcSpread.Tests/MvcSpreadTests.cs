/*
 * Drives the example site over HTTP to check how grids render inside an MVC view and how posts
 * back to it bind cells, raise handlers and export files. Page fetches the index page. Post
 * scrapes one grid's named fields and view state from that page, overrides some of them and posts
 * the form. Posted then reads the values paragraph and the list items the site writes for each
 * handler that ran. All requests share one client so the session cookie carries over between them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace MvcSpread.Tests
{
    /// <summary>
    /// Runs against the example site examples/MvcSpreadSite started by run-tests.sh
    /// (scripts/site.sh start examples/MvcSpreadSite 8091); MVCSPREAD_URL overrides its address.
    /// </summary>
    public class MvcSpreadTests
    {
        /// <summary>
        /// The environment override wins, and a trailing slash is trimmed so paths with a leading
        /// slash can be appended.
        /// </summary>
        static readonly string Url = (Environment.GetEnvironmentVariable("MVCSPREAD_URL") ?? "http://127.0.0.1:8091").TrimEnd('/');
        // One client keeps the session cookie: grid2 keeps its cells in session.
        static readonly HttpClient Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(2) };

        static string Page()
        {
            return Client.GetStringAsync(Url + "/").Result;
        }

        /// <summary>Posts a grid's own fields from the index page, with some replaced or added.</summary>
        static HttpResponseMessage Post(string path, string grid, params string[] fields)
        {
            // Captures fields named grid$... or grid__VIEWSTATE, with an optional id before the
            // value. Values are HTML-decoded so they post back as the page holds them.
            var form = Regex.Matches(Page(), "name=\"(" + grid + "(?:\\$[^\"]*|__VIEWSTATE))\" (?:id=\"[^\"]*\" )?value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            foreach (var field in fields)
            {
                // Each override is name=value split at the first '=', so a value may itself
                // contain '='. Names not found on the page are added to the form.
                form[field.Split('=')[0]] = field.Substring(field.IndexOf('=') + 1);
            }
            var response = Client.PostAsync(Url + path, new FormUrlEncodedContent(form)).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response;
        }

        static string[] Posted(string path, string grid, params string[] fields)
        {
            var html = Post(path, grid, fields).Content.ReadAsStringAsync().Result;
            // posted[0] is the values paragraph; the remaining entries are the list items in page
            // order.
            var values = Regex.Match(html, "<p id=\"values\">(.*?)</p>").Groups[1].Value;
            return new[] { values }.Concat(Regex.Matches(html, "<li>(.*?)</li>").Cast<Match>().Select(m => m.Groups[1].Value)).ToArray();
        }

        static int Count(string text, string part)
        {
            // Counts non-overlapping occurrences: removing them shortens the text by count times
            // the part's length. For example, "ab" in "abab" gives (4 - 0) / 2 = 2.
            return (text.Length - text.Replace(part, "").Length) / part.Length;
        }

        [Fact]
        public void ViewRendersGridsWithNoticeAndStylesheetOnce()
        {
            var html = Page();
            Assert.Contains("<div id=\"grid1\" FpSpread=\"Spread\"", html);
            Assert.Contains("name=\"grid1$0_0_0\" value=\"apple\"", html);
            Assert.Contains("name=\"grid2$0_0_0\" value=\"total\"", html);
            // Each of the two grids carries its own notice, but the shared stylesheet rules appear
            // only once.
            Assert.Equal(2, Count(html, "<div class=\"FpSpreadLicense\">FarPoint Spread stand-in: unlicensed copy</div>"));
            Assert.Equal(1, Count(html, "DIV[FpSpread=\"Spread\"] {"));
            Assert.Equal(1, Count(html, ".FpSpreadLicense{"));
            Assert.DoesNotContain("<!--FpSpread:", html);
            // Hidden fields and scripts are renamed per grid; the inner page's head style for each grid
            // comes before its grid, its head and form do not.
            Assert.Equal(1, Count(html, "name=\"grid1__VIEWSTATE\" id=\"grid1__VIEWSTATE\""));
            Assert.Equal(1, Count(html, "name=\"grid2__VIEWSTATE\" id=\"grid2__VIEWSTATE\""));
            Assert.DoesNotContain("name=\"__VIEWSTATE\"", html);
            Assert.Equal(1, Count(html, "mvcSpread.__doPostBack(eventTarget, eventArgument)"));
            Assert.Equal(1, Count(html, "var mvcSpread = {"));
            int style = html.IndexOf("#grid2 td, #grid2 th {");
            Assert.InRange(style, 0, html.IndexOf("<div id=\"grid2\""));
            Assert.Equal(1, Count(html, "<head>"));
            Assert.DoesNotContain("__GrapeCityMvcSpreadPage__", html);
        }

        [Fact]
        public void PostBindsSpreadWithPostedCells()
        {
            var posted = Posted("/", "grid1", "grid1$0_0_1=4", "grid1$0_2_2=kiwi");
            // Field names read grid$sheet_row_col, and values are joined with | three per row.
            // Setting 0_0_1 to 4 and 0_2_2 to kiwi changes only those two cells; the rest keep
            // their page values.
            Assert.Equal("apple|4||pear|5||||kiwi", posted[0]);
        }

        [Fact]
        public void HandlersRunOnEventsAndExcludedOneDoesNot()
        {
            // __FPSPREAD names the grid and __FPSPREADARG gives the event with sheet, row and
            // column. The changed cell raises its update before the click handler runs.
            var posted = Posted("/", "grid1", "grid1$0_0_1=4", "__FPSPREAD=grid1", "__FPSPREADARG=CellClick,0,1,0");
            // The bound grid's render event runs once, though the view maps its handlers again.
            Assert.Equal(new[] { "grid1_UpdateCommand 0,1", "ClickOnGrid1 1,0", "grid1_PreRender" }, posted.Skip(1));
        }

        [Fact]
        public void ExcelAndPdfDownload()
        {
            // The edited cell must reach the export, so every entry of the returned workbook
            // package is searched for "plum".
            var excel = Post("/Home/Excel", "grid1", "grid1$0_2_0=plum");
            Assert.Equal("grid1.xlsx", excel.Content.Headers.ContentDisposition.FileName);
            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", excel.Content.Headers.ContentType.MediaType);
            using (var zip = new ZipArchive(new MemoryStream(excel.Content.ReadAsByteArrayAsync().Result)))
            {
                Assert.Contains(zip.Entries, e => new StreamReader(e.Open()).ReadToEnd().Contains("plum"));
            }
            var pdf = Post("/Home/Pdf", "grid1");
            Assert.Equal("grid1.pdf", pdf.Content.Headers.ContentDisposition.FileName);
            Assert.Equal("application/pdf", pdf.Content.Headers.ContentType.MediaType);
            // The PDF bytes are read as ASCII, so the check needs the text "pear" to appear as
            // plain bytes in the file.
            Assert.Contains("pear", Encoding.ASCII.GetString(pdf.Content.ReadAsByteArrayAsync().Result));
        }

        [Fact]
        public void HandlersMatchByGroupAttributeAndExclusion()
        {
            // grid2 bound in group "sums": the group's attribute matches, grid2_CellClick is excluded for "sums".
            var posted = Posted("/Home/Sums", "grid2", "grid2$0_1_1=7", "__FPSPREAD=grid2", "__FPSPREADARG=CellClick,0,1,2");
            // The update at 1,1 comes from cell 0_1_1. ClickOnSums runs for the click, while
            // grid2_CellClick does not.
            Assert.Equal(new[] { "grid2_UpdateCommand 1,1", "ClickOnSums 1,2" }, posted.Skip(1));
        }

        [Fact]
        public void UnchangedPostRaisesNoEventAndOtherGridsEventIsIgnored()
        {
            // With no changed cells no update runs, and an event addressed to grid2 is ignored
            // when grid1 is posted. Only the render handler runs, and the values are the page's
            // own.
            var posted = Posted("/", "grid1", "__FPSPREAD=grid2", "__FPSPREADARG=CellClick,0,0,0");
            Assert.Equal(new[] { "apple|3||pear|5||||", "grid1_PreRender" }, posted);
        }
    }
}
