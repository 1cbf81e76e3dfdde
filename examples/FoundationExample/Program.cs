/*
 * Prints the files whose ID is above a number given on the command line, read through
 * SpaceFileBiz. It then builds a DbDependency over tb_taltelio_file and reads its cache twice. The
 * two reads are compared by reference, and the rows of the first read are printed.
 */
using System;
using TALTELIO.Belraro.DataSync.Biz;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Utils;

namespace FoundationExample
{
    /// <summary>
    /// 示例：mono FoundationExample.exe [fileID] 列出文件ID大于fileID的文件，再读两次依赖缓存
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // With no argument the threshold is 0, and a non-numeric argument makes long.Parse
            // throw.
            long fileID = args.Length > 0 ? long.Parse(args[0]) : 0;
            foreach (var file in new SpaceFileBiz().QueryByGreaterThanID(fileID))
                Console.WriteLine("{0}\t{1}\t{2}", file.FILE_ID, file.FILE_NAME, file.SAVE_PATH);

            // The delegate turns each DataRow from the select into a FileRow, reading the two
            // columns the select names.
            DbDependency<FileRow> dependency = DataSyncConfig.BelraroDbProvider.CreateDbDependency<FileRow>(
                "select file_id, file_name from tb_taltelio_file order by file_id",
                (out FileRow row, System.Data.DataRow dr) => row = new FileRow { Id = ParseHelper.Parse<long>(dr["file_id"]), Name = ParseHelper.Parse<string>(dr["file_name"]) });
            var first = dependency.GetCacheData();
            // Prints whether the second GetCacheData call returned the very same list object as
            // the first.
            Console.WriteLine("cache: {0} rows, same list on second read: {1}", first.Count, ReferenceEquals(first, dependency.GetCacheData()));
            foreach (var row in first)
                Console.WriteLine("{0}\t{1}", row.Id, row.Name);
        }
    }

    class FileRow
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
