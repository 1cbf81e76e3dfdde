/*
 * Holds a Lucene Query made by static factories; Eq builds a TermQuery, so the value must equal
 * the indexed token exactly, case included, with no analysis applied.
 */
using Lucene.Net.Index;
using Lucene.Net.Search;

namespace TALTELIO.Utils
{
    /// <summary>
    /// Lucene查询条件
    /// </summary>
    public class LuceneQuery
    {
        /// <summary>
        /// Lucene查询
        /// </summary>
        public Query LuQuery { get; private set; }

        /// <summary>
        /// 字段等于指定值（不分词）
        /// </summary>
        public static LuceneQuery Eq(string field, string value)
        {
            return new LuceneQuery { LuQuery = new TermQuery(new Term(field, value)) };
        }
    }
}
