using System.Collections.Generic;
using System.IO;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.Util;

namespace TALTELIO.Utils
{
    /// <summary>
    /// Lucene索引库访问
    /// </summary>
    public class LuceneAccess
    {
        /// <summary>
        /// Lucene allows one open writer per index folder, so every LuceneAccess on a folder shares
        /// its writer until a caller disposes it; the next GetIndexWriter then opens a new one.
        /// </summary>
        private static readonly Dictionary<string, IndexWriter> writers = new Dictionary<string, IndexWriter>();

        private readonly string indexPath;

        /// <summary>
        /// 索引库目录
        /// </summary>
        public LuceneAccess(string indexPath)
        {
            this.indexPath = Path.GetFullPath(indexPath);
        }

        /// <summary>
        /// 取得索引库的写入器
        /// </summary>
        public IndexWriter GetIndexWriter()
        {
            lock (writers)
            {
                IndexWriter writer;
                if (!writers.TryGetValue(indexPath, out writer) || writer.IsClosed)
                {
                    writer = new IndexWriter(FSDirectory.Open(indexPath),
                        new IndexWriterConfig(LuceneVersion.LUCENE_48, new StandardAnalyzer(LuceneVersion.LUCENE_48)));
                    writers[indexPath] = writer;
                }
                return writer;
            }
        }

        /// <summary>
        /// 删除符合条件的文档并提交
        /// </summary>
        public void ExecuteDelete(LuceneQuery query)
        {
            var writer = GetIndexWriter();
            writer.DeleteDocuments(query.LuQuery);
            writer.Commit();
        }

        /// <summary>
        /// 添加文档并提交
        /// </summary>
        public void ExecuteIndex(Document doc)
        {
            var writer = GetIndexWriter();
            writer.AddDocument(doc);
            writer.Commit();
        }
    }
}
