/*
 * Walks ElasticSearchDataAccess through its calls against the index named by the connection: it
 * indexes six sample files four different ways, then queries, filters, groups, suggests and
 * finally deletes. The access object carries state from call to call. HighLightList, Order and
 * Fields are set on it along the way and stay there until the delete section clears Order and
 * Fields. Every paged call receives total by ref. Because C# evaluates arguments left to right,
 * each Show call reads total only after the query in the same argument list has updated it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALTELIO.Belraro.Model;
using TALTELIO.Framework.ElasticSearch;

namespace ElasticSearchExample
{
    /// <summary>
    /// 示例：mono ElasticSearchExample.exe 建索引，查询，分组统计，悬浮提示，按查询删除
    /// </summary>
    class Program
    {
        /// <summary>
        /// The type name passed to every index, query and delete call below.
        /// </summary>
        const string Type = "talteliofileinfo";

        static void Main()
        {
            var access = new ElasticSearchDataAccess(new ElasticSearchConnection("127.0.0.1", 9200, "xmkfileindex", ConnectionType.NetHttp));
            string db = access.Connection.Database;
            // Filled through ref by each paged call, so it always holds the count from the most
            // recent one.
            long total = 0;

            // 建索引
            Console.WriteLine("Index: {0}", access.Index(File(1, "需求说明.docx", "开发人员的需求说明", "u1", 2), db, Type));
            // Wait blocks until the async call finishes, so the indexing steps stay in order ahead
            // of the first query.
            access.IndexAsync(File(2, "季度报告.pdf", "第一季度销售报告", "u1", 4), db, Type).Wait();
            access.IndexMany(new[] { File(3, "接口文档.docx", "开发人员接口文档", "u2", 2), File(4, "预算.xlsx", "年度预算", "u1", 3) }, db, Type);
            // Files 5 and 6 are the only ones whose abstracts contain "red" or "shoe", the words
            // the MultiMatch query below searches for.
            access.IndexManyAsync(new[] { File(5, "周报.txt", "开发周报 red shoe", "u2", 1), File(6, "图片.png", "red hat", "u3", 9) }, db, Type).Wait();
            Show("IndexMany/IndexManyAsync, all documents", access.ExecuteQuery<TALTELIOFileInfo>(null, Type, 1, 10, ref total), total);

            // 查询
            Show("ExecuteQuery Lk(fILE_ABST, 开发人员)", access.ExecuteQuery<TALTELIOFileInfo>(ElasticSearchQuery.Lk("fILE_ABST", "开发人员", "mmseg"), Type, 1, 10, ref total), total);
            // Added to the access object, so the highlight setting is in place for the
            // ExecuteQueryResponse call that follows.
            access.HighLightList.Add(new ElasticSearchHighlight { FieldName = "fILE_ABST", PreTags = "<b>", PostTags = "</b>", MaxSize = 100 });
            var response = access.ExecuteQueryResponse<TALTELIOFileInfo>(ElasticSearchQuery.MultiMatch(new[] { "fILE_NAME", "fILE_ABST" }, "red shoe"), Type, 1, 10, ref total);
            Show("ExecuteQueryResponse MultiMatch(red shoe)", response.Documents, total);
            // Flattens each document's highlight map into pairs of field name and fragments, then
            // prints one line per pair.
            foreach (var h in response.Highlights.SelectMany(d => d.Value))
                Console.WriteLine("  highlight {0}: {1}", h.Key, string.Join(" | ", h.Value));
            // Order and Fields set here stay on access, so the suggest call further down keeps the
            // same two fields and only replaces the order.
            access.Order = new ElasticSearchOrder().AddDescending("fILE_ID");
            access.Fields = new ElasticSearchFields();
            access.Fields.Fields.AddRange(new[] { "fILE_ID", "fILE_NAME" });
            // User u1 owns files 1, 2 and 4. With two files per page that makes two pages, and the
            // second page, read on the next line, holds the single remaining file.
            Show("ExecuteFilter Eq(uSER_ID, u1), fILE_ID desc, fields fILE_ID fILE_NAME, page 1 of 2", access.ExecuteFilter<TALTELIOFileInfo>(ElasticSearchFilter.Eq("uSER_ID", "u1"), Type, 1, 2, ref total), total);
            Show("ExecuteFilterResponse same filter, page 2 of 2", access.ExecuteFilterResponse<TALTELIOFileInfo>(ElasticSearchFilter.Eq("uSER_ID", "u1"), Type, 2, 2, ref total).Documents, total);

            // 分组统计
            var facets = access.ExecuteQueryFacet<TALTELIOFileInfo>(1, 10, ElasticSearchQuery.Gte("fILE_ID", 2), new List<string> { "uSER_ID", "fILE_EXT" });
            // Files 2 to 6 satisfy fILE_ID >= 2. Of these, u1 owns 2 and 4, u2 owns 3 and 5, and
            // u3 owns 6, and their fILE_EXT values are 4, 2, 3, 1 and 9.
            foreach (var facet in facets)
                Console.WriteLine("ExecuteQueryFacet fILE_ID >= 2, {0}: {1}", facet.Key, string.Join(", ", facet.Value.Select(t => t.Key + "=" + t.Value)));

            // 悬浮提示
            access.Order = new ElasticSearchOrder().AddAscending("fILE_NAME");
            Show("ExecuteSuggest (fILE_NAME asc, same fields)", access.ExecuteSuggest<TALTELIOFileInfo>(1, 10, ref total), total);

            // 按查询删除
            access.Order = null;
            // Order and Fields are cleared so that the deletes and the last query run without the
            // sort and field list set above.
            access.Fields = null;
            Console.WriteLine("Delete(null): {0}", access.Delete(null, Type));
            // u2 owns files 3 and 5.
            Console.WriteLine("Delete(Eq(uSER_ID, u2)): {0}", access.Delete(ElasticSearchQuery.Eq("uSER_ID", "u2"), Type));
            Show("after delete", access.ExecuteQuery<TALTELIOFileInfo>(null, Type, 1, 10, ref total), total);
        }

        /// <summary>
        /// Maps its arguments one to one onto a new TALTELIOFileInfo.
        /// </summary>
        static TALTELIOFileInfo File(long id, string name, string abst, string user, int ext)
        {
            return new TALTELIOFileInfo { FILE_ID = id, FILE_NAME = name, FILE_ABST = abst, USER_ID = user, FILE_EXT = ext };
        }

        /// <summary>
        /// Prints the title with the total, then one tab-separated line per file with its ID, name,
        /// user and abstract.
        /// </summary>
        static void Show(string title, IEnumerable<TALTELIOFileInfo> files, long total)
        {
            Console.WriteLine("{0} (total {1}):", title, total);
            foreach (var f in files)
                Console.WriteLine("  {0}\t{1}\t{2}\t{3}", f.FILE_ID, f.FILE_NAME, f.USER_ID, f.FILE_ABST);
        }
    }
}
