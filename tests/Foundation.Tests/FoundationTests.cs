/*
 * Checks the data layer against the configured Belraro database. It covers raw SQL through
 * DbCmdHelper and DbManager, SpaceFileBiz's id query, a cached dependency built from the provider,
 * parameter naming per provider, ParseHelper conversions and XML serialisation of the file model.
 * The static constructor runs once before any test of the class: it clears file rows 9001 to 9010
 * and inserts three known rows.
 */
using System;
using System.Data;
using System.Linq;
using TALTELIO.Belraro.DataSync.Biz;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Utils;
using Xunit;

namespace Foundation.Tests
{
    public class FoundationTests
    {
        static DbProvider Provider { get { return DataSyncConfig.BelraroDbProvider; } }

        static int Sql(string sql, params object[] values)
        {
            // Creates one parameter per value, named v0, v1 and so on, in the same order
            // SetParamValues fills them.
            var names = Enumerable.Range(0, values.Length).Select(i => "v" + i).ToArray();
            var helper = new DbCmdHelper(Provider, sql, () => DbCmdHelper.CreateParameters(Provider, names).ToArray());
            helper.DbCmdInfo.CommandType = CommandType.Text;
            helper.SetParamValues(values);
            return DbManager.ExecNonQuery(helper);
        }

        static FoundationTests()
        {
            Sql("delete from tb_taltelio_file where file_id between 9001 and 9010");
            Sql("insert into tb_taltelio_file(file_id, file_name, file_ext, save_path) values (9001, 'a.txt', 5, 'a.txt'), (9002, 'b.docx', 2, null), (9003, 'c.pdf', 4, 'c.pdf')");
        }

        [Fact]
        public void QueryByGreaterThanID_ReturnsOnlyLaterFiles()
        {
            // Rows outside 9001..9010 may exist in the shared table, so they are filtered out.
            // Only ids strictly greater than 9001 come back: 9002 and 9003.
            var files = new SpaceFileBiz().QueryByGreaterThanID(9001).Where(f => f.FILE_ID <= 9010).ToList();
            Assert.Equal(new long[] { 9002, 9003 }, files.Select(f => f.FILE_ID));
            Assert.Equal("b.docx", files[0].FILE_NAME);
            // Row 9002's null save_path stays null in the model.
            Assert.Null(files[0].SAVE_PATH);
        }

        [Fact]
        public void OdpDependency_MapsRowsAndServesThemFromCache()
        {
            // The mapper fills one FileRow per data row through its out parameter.
            var dependency = Provider.CreateDbDependency<FileRow>("select file_id from tb_taltelio_file where file_id in (9001, 9003) order by file_id",
                (out FileRow row, DataRow dr) => row = new FileRow { Id = ParseHelper.Parse<long>(dr["file_id"]) });
            var first = dependency.GetCacheData();
            Assert.Equal(new long[] { 9001, 9003 }, first.Select(r => r.Id));
            // A second call returns the very same list instance, which shows the data is served
            // from the cache, not queried again.
            Assert.Same(first, dependency.GetCacheData());
        }

        [Fact]
        public void Parameters_TakeProviderPrefixAndPagingGoesFirst()
        {
            // With paging on, the five paging parameters come before the caller's names. The
            // default provider prefixes names with p_, while SqlDbProvider uses @. The fifth
            // parameter, the record count, is an output parameter.
            Assert.Equal(new[] { "p_sortfield", "p_sortrule", "p_curpage", "p_pagesize", "p_records", "p_id" },
                DbCmdHelper.CreateParameters(Provider, true, "id").Select(p => p.ParameterName));
            var sql = new SqlDbProvider("");
            var ps = DbCmdHelper.CreateParameters(sql, true, "id");
            Assert.Equal("@id", ps.Last().ParameterName);
            Assert.Equal(ParameterDirection.Output, ps[4].Direction);
        }

        [Fact]
        public void Parse_GivesDefaultsForDbNullAndConverts()
        {
            // DBNull and null give the type's default: 0 for int, null for string and for int?.
            // Other values are converted: "12" becomes 12L, and 7L becomes int? 7.
            Assert.Equal(0, ParseHelper.Parse<int>(DBNull.Value));
            Assert.Null(ParseHelper.Parse<string>(null));
            Assert.Null(ParseHelper.Parse(DBNull.Value, typeof(int?)));
            Assert.Equal(12L, ParseHelper.Parse<long>("12"));
            Assert.Equal(7, ParseHelper.Parse(7L, typeof(int?)));
        }

        [Fact]
        public void FileRecord_SerializesToXml()
        {
            var writer = new System.IO.StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(TALTELIO.Belraro.Model.TB_TALTELIO_FILEInfo))
                .Serialize(writer, new TALTELIO.Belraro.Model.TB_TALTELIO_FILEInfo { TEAM_ID = 5 });
            Assert.Contains("<TEAM_ID>5</TEAM_ID>", writer.ToString());
        }

        public class FileRow
        {
            public long Id { get; set; }
        }
    }
}
