/*
 * Tests the web service, which maps a ws id either to database procedures listed in tb_ws_proc or
 * to a reflected class method. WsFixture creates the test tables, functions and mapping rows once
 * per class and removes its rows afterwards. Call posts the request JSON to the running site and
 * unwraps the XML-wrapped JSON reply. Exec runs SpManager in this process, for the rules that rely
 * on the SpTestMethods mapping. Replies carry the result in list and the status, message and
 * paging in ms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using TALTELIO.Framework;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Framework.Model;
using TALTELIO.Framework.Model.Cond;
using TALTELIO.Utils;
using Xunit;

namespace WebService.Tests
{
    /// <summary>
    /// Methods the tests' Sp mapping file maps: no project method takes these parameters or returns ResponseInfo.
    /// </summary>
    public class SpTestMethods
    {
        public SpTestMethods(DbProvider provider) { }

        public string Echo(string userId, PageInfo page, OrderInfo order, long id)
        {
            // Setting Records on the passed page is how the method reports a total; the test reads
            // it back as totalCount 7.
            page.Records = 7;
            // For example, user u1, page 3 of 10, order "name 1" and id 42 give "u1|3/10|name
            // 1|42".
            return userId + "|" + page.CurrentPage + "/" + page.PageSize + "|" + order.ColName + " " + order.Sort + "|" + id;
        }

        public ItemModel Item(ItemModel item) { return item; }

        public ResponseInfo Response(PageInfo page)
        {
            // The state, message and paging set here are what the reply reports (code 2, pageCount
            // 3, totalCount 11, curPage 1, pageSize 5), whatever paging the request carried.
            return new ResponseInfo { State = 2, ErrMsg = "部分成功", Data = "d", Page = new PageInfo { CurrentPage = 1, PageSize = 5, Records = 11, TotalPage = 3 } };
        }
    }

    /// <summary>
    /// The rows, procedures and proc-mapping rows the tests run on.
    /// </summary>
    public class WsFixture : IDisposable
    {
        public static readonly DbProvider Provider = TALTELIO.Framework.Config.ConfigHelper.GetDbProvider("BelraroDbConn");

        public static object Sql(string sql, bool scalar = false)
        {
            var helper = new DbCmdHelper(Provider, sql);
            helper.DbCmdInfo.CommandType = CommandType.Text;
            return scalar ? DbManager.ExecScalar(helper) : DbManager.ExecNonQuery(helper);
        }

        /// <summary>
        /// Runs the whole setup as one multi-statement command. SpManager.Init comes after it, so
        /// the tb_ws_proc rows written here are in place when the mappings load.
        /// </summary>
        public WsFixture()
        {
            // test_ws_model returns two cursors: q with the total and the largest quantity, and l
            // with the rows. test_ws_page counts the whole set in p_records. test_ws_fail computes
            // 1 / (count - count), a division by zero, so its step always fails. TEST_WS_SAVE and
            // TEST_WS_SAVEFAIL map two ordered steps each (sn 0 and 1). Team id 3000000000 is
            // above the int range.
            Sql(@"create table if not exists test_ws_item(id int primary key, name varchar(50), qty int);
                create table if not exists test_ws_log(id serial primary key, note varchar(50));
                delete from test_ws_item;
                insert into test_ws_item values (1, '螺栓', 5), (2, '螺母', 8), (3, '垫片', 2);
                drop function if exists test_ws_model();
                create function test_ws_model() returns setof refcursor language plpgsql as $$
                    declare q refcursor := 'q'; l refcursor := 'l';
                    begin
                        open q for select count(*) as total, max(qty) as maxqty from test_ws_item; return next q;
                        open l for select id, name from test_ws_item order by id; return next l;
                    end $$;
                create or replace function test_ws_page(p_sortfield varchar default null, p_sortrule varchar default null,
                    p_curpage int default 1, p_pagesize int default 10) returns table(p_records bigint, id int, name varchar) language sql as
                    $$ select count(*) over (), id, name from test_ws_item order by id limit p_pagesize offset (p_curpage - 1) * p_pagesize $$;
                create or replace function test_ws_list() returns table(id int, name varchar) language sql as
                    $$ select id, name from test_ws_item order by id $$;
                drop function if exists test_ws_touch();
                create function test_ws_touch() returns void language sql as
                    $$ update test_ws_item set qty = qty + 1 $$;
                create or replace function test_ws_add() returns setof int language sql as
                    $$ insert into test_ws_log(note) values ('add') returning id $$;
                create or replace function test_ws_fail() returns setof int language sql as
                    $$ select 1 / (count(*) - count(*))::int from test_ws_item $$;
                delete from tb_ws_proc where ws_id like 'TEST_WS_%';
                insert into tb_ws_proc(ws_id, sn, proc_name, proc_type, para_key, db_conn, list_name) values
                    ('TEST_WS_MODEL', 0, 'test_ws_model', 0, null, 'BelraroDbConn', 'query,list'),
                    ('TEST_WS_MODEL1', 0, 'test_ws_model', 0, null, 'BelraroDbConn', null),
                    ('TEST_WS_PAGE', 0, 'test_ws_page', 1, null, 'BelraroDbConn', null),
                    ('TEST_WS_LIST', 0, 'test_ws_list', 2, null, 'BelraroDbConn', null),
                    ('TEST_WS_TOUCH', 0, 'test_ws_touch', 3, null, 'BelraroDbConn', null),
                    ('TEST_WS_SAVE', 0, 'test_ws_add', 3, 'head', 'BelraroDbConn', null),
                    ('TEST_WS_SAVE', 1, 'test_ws_touch', 3, null, 'BelraroDbConn', null),
                    ('TEST_WS_SAVEFAIL', 0, 'test_ws_add', 3, null, 'BelraroDbConn', null),
                    ('TEST_WS_SAVEFAIL', 1, 'test_ws_fail', 3, null, 'BelraroDbConn', null);
                delete from tb_taltelio_file where file_id in (4900, 5001, 5002, 5003);
                insert into tb_taltelio_file(file_id, file_name, file_ext, team_id) values
                    (4900, 'big-team.txt', 1, 3000000000), (5001, 'a.txt', 1, 1), (5002, 'b.doc', 2, 1), (5003, 'c.pdf', 3, 1)");
            SpManager.Init(Provider);
        }

        public void Dispose()
        {
            // Only the mapping rows and file rows are removed; the test tables and functions stay,
            // and test_ws_item is emptied again at the next setup.
            Sql("delete from tb_ws_proc where ws_id like 'TEST_WS_%'; delete from tb_taltelio_file where file_id in (4900, 5001, 5002, 5003)");
        }
    }

    public class WebServiceTests : IClassFixture<WsFixture>
    {
        static readonly string Url = Environment.GetEnvironmentVariable("WS_URL") ?? "http://127.0.0.1:8085";
        /// <summary>
        /// Redirects are not followed, so Location sees the 302 response itself.
        /// </summary>
        static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

        static string Request(string wsId, object cond, int curPage = 0, int pageSize = 0)
        {
            // Every request carries user u1 and sorts on name with rule 1. Page and size are 0
            // when a test gives none.
            return JsonHelper.ToJson(new { ws = new { wsId, logId = "t1", userId = "u1", sortField = "name", sortRule = 1, curPage, pageSize }, cond });
        }

        /// <summary>callService over HTTP POST on the running site.</summary>
        static JObject Call(string wsId, object cond, int curPage = 0, int pageSize = 0)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "json", Request(wsId, cond, curPage, pageSize) } });
            string xml = Http.PostAsync(Url + "/WSService.asmx/callService", form).Result.Content.ReadAsStringAsync().Result;
            // The reply is an XML document whose root text is the JSON result, so the root's value
            // is what gets parsed.
            return JObject.Parse(XDocument.Parse(xml).Root.Value);
        }

        /// <summary>SpManager in this process, with the tests' Sp mapping file.</summary>
        static JObject Exec(string wsId, object cond, int curPage = 0, int pageSize = 0)
        {
            // Serialising the request and reading it back as CommonDataCond gives SpManager the
            // same condition object the site would build.
            return JObject.FromObject(SpManager.Execute(JsonHelper.FromJson<CommonDataCond>(Request(wsId, cond, curPage, pageSize))));
        }

        static string Location(string path)
        {
            HttpResponseMessage resp = Http.GetAsync(Url + path).Result;
            return resp.StatusCode == HttpStatusCode.Found ? new Uri(new Uri(Url), resp.Headers.Location).AbsolutePath : null;
        }

        [Fact]
        public void MappedProcedures_ReturnModelPageListCountAndTransactionFlag()
        {
            // With list_name "query,list", the model puts the first cursor's row under query and
            // the second cursor's rows under list, beside total 3.
            JObject model = (JObject)Call("TEST_WS_MODEL", new { })["list"];
            Assert.Equal(3, (int)model["total"]);
            Assert.Equal(3, (int)model["query"][0]["total"]);
            Assert.Equal(new[] { 1, 2, 3 }, model["list"].Select(r => (int)r["id"]));
            // Page 2 of size 2 over three items holds only the third item. ms reports 3 items in 2
            // pages.
            JObject page = Call("TEST_WS_PAGE", new { }, 2, 2);
            Assert.Equal(new[] { "垫片" }, page["list"].Select(r => (string)r["name"]));
            Assert.Equal(new[] { 3, 2, 2, 2 }, new[] { "totalCount", "pageCount", "curPage", "pageSize" }.Select(k => (int)page["ms"][k]));
            Assert.Equal(new[] { 1, 2, 3 }, Call("TEST_WS_LIST", new { })["list"].Select(r => (int)r["id"]));
            long qty = (long)WsFixture.Sql("select sum(qty) from test_ws_item", true);
            // The touch procedure adds 1 to each of the three rows, so the sum rises by 3.
            Assert.Equal("0", (string)Call("TEST_WS_TOUCH", new { })["ms"]["code"]);
            Assert.Equal(qty + 3, (long)WsFixture.Sql("select sum(qty) from test_ws_item", true));
            JObject save = Call("TEST_WS_SAVE", new { head = new { name = "x" } });
            // A run of several procedures reports methodName "auto" and puts true in list when it
            // commits.
            Assert.Equal("auto", (string)save["ms"]["methodName"]);
            Assert.True((bool)save["list"]);
        }

        [Fact]
        public void ReflectedMethod_ListsLaterFiles_AndAThrowGivesCode1()
        {
            // A bare number is no dictionary, so the reflected method serves the call and returns
            // the rows with greater ids.
            JObject files = Call("SPACEFILELIST", 5001);
            Assert.Equal("QueryByGreaterThanID", (string)files["ms"]["methodName"]);
            Assert.Contains(5002L, files["list"].Select(f => (long)f["FILE_ID"]));
            // Row 4900's TEAM_ID does not fit the model's int, so the method throws.
            JObject failed = Call("SPACEFILELIST", 4899);
            Assert.Equal(new[] { "1", "异常", "QueryByGreaterThanID" }, new[] { "code", "msg", "methodName" }.Select(k => (string)failed["ms"][k]));
        }

        [Fact]
        public void UnknownWsId_GivesCode1()
        {
            JObject ms = (JObject)Call("TEST_WS_NONE", new { })["ms"];
            Assert.Equal("1", (string)ms["code"]);
            Assert.Equal(" 找不到方法：TEST_WS_NONE", (string)ms["msg"]);
        }

        [Fact]
        public void AuthModule_RedirectsGuardedPathsWithoutSession()
        {
            // A path with an admin segment in any letter case, or a report path whose name is all
            // digits, redirects to the login page. "12a" and public paths do not redirect, and the
            // service page itself stays open.
            Assert.Equal("/login.htm", Location("/admin/a.htm"));
            Assert.Equal("/login.htm", Location("/x/ADMIN/a.htm"));
            Assert.Equal("/login.htm", Location("/report/12.htm"));
            Assert.Null(Location("/report/12a.htm"));
            Assert.Null(Location("/public/a.htm"));
            Assert.Equal(HttpStatusCode.OK, Http.GetAsync(Url + "/WSService.asmx").Result.StatusCode);
        }

        [Fact]
        public void Rule_ProcedureComesBeforeReflection_ReflectionWhenCondIsNoDictionary()
        {
            // The same ws id resolves to its procedure when cond is an object, but to the
            // reflected Echo method when cond is a bare number.
            Assert.Equal("auto", (string)Exec("TEST_WS_LIST", new { })["ms"]["methodName"]);
            Assert.Equal("Echo", (string)Exec("TEST_WS_LIST", 42)["ms"]["methodName"]);
        }

        [Fact]
        public void Rule_ParametersBoundByNameThenTypeThenParsedOrJson()
        {
            JObject echo = Exec("TEST_WS_ECHO", 42, 3, 10);
            // userId is bound by name from the request, page and order by type, and id from cond.
            Assert.Equal("u1|3/10|name 1|42", (string)echo["list"]);
            Assert.Equal(7, (int)echo["ms"]["totalCount"]);
            // itemId arrives as the string "7" and must be parsed; the item comes back carrying
            // its name.
            Assert.Equal("螺栓", (string)Exec("TEST_WS_ITEM", new { itemId = "7", itemName = "螺栓" })["list"]["itemName"]);
        }

        [Fact]
        public void Rule_ResponseInfoCarriesItsOwnStateMessageAndPaging()
        {
            // The request asks for page 9 of size 9, yet the paging reported is the method's own.
            JObject r = Exec("TEST_WS_RESPONSE", new { }, 9, 9);
            Assert.Equal(new[] { "2", "部分成功" }, new[] { "code", "msg" }.Select(k => (string)r["ms"][k]));
            Assert.Equal("d", (string)r["list"]);
            Assert.Equal(new[] { 3, 11, 1, 5 }, new[] { "pageCount", "totalCount", "curPage", "pageSize" }.Select(k => (int)r["ms"][k]));
        }

        [Fact]
        public void Rule_ModelWithoutListNameIsFirstRow()
        {
            JObject model = (JObject)Call("TEST_WS_MODEL1", new { })["list"];
            Assert.Equal(3, (int)model["total"]);
            // Without list_name, the model is the first row of the first cursor, so there is no
            // query key.
            Assert.Null(model["query"]);
        }

        [Fact]
        public void Rule_SeveralProcedures_RollBackOnFailure_AndNeedTheirParaKey()
        {
            object before = WsFixture.Sql("select count(*) from test_ws_log", true);
            // test_ws_add inserts first, then test_ws_fail throws. A false list and an unchanged
            // log count show the insert was rolled back.
            Assert.False((bool)Call("TEST_WS_SAVEFAIL", new { })["list"]);
            Assert.Equal(before, WsFixture.Sql("select count(*) from test_ws_log", true));
            // The first step of TEST_WS_SAVE needs para key "head", so a cond without it finds no
            // method and gets the not-found message.
            Assert.Equal(" 找不到方法：TEST_WS_SAVE", (string)Call("TEST_WS_SAVE", new { other = 1 })["ms"]["msg"]);
        }
    }
}
