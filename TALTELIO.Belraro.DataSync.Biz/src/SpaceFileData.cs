/*
 * Reads rows of tb_taltelio_file into TALTELIOFileInfo objects. QueryByGreaterThanID runs a text
 * query through DbCmdHelper and DbManager.GetInfoList, which hands each row of the first result
 * table to Fill. Because the result is ordered by file_id, passing the largest ID already held
 * returns only the newer rows, oldest first.
 */
using System.Collections.Generic;
using System.Data;
using TALTELIO.Belraro.Model;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Utils;

namespace TALTELIO.Belraro.DataSync.Data
{
    /// <summary>
    /// 空间文件数据访问
    /// </summary>
    public class SpaceFileData
    {
        private readonly DbProvider _provider;

        /// <summary>
        /// Has the single DbProvider constructor argument that SpHelper.InitSpMethod passes when it
        /// creates configured classes by reflection.
        /// </summary>
        public SpaceFileData(DbProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// 查询文件ID大于fileID的所有文件，按文件ID排序
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public List<TALTELIOFileInfo> QueryByGreaterThanID(long fileID)
        {
            // fileID is the only value and fills the one parameter created for "fileid"; for
            // example, 100 returns files 101, 102 and so on, and an ID at or above the largest
            // stored one returns an empty list.
            var helper = new DbCmdHelper(_provider,
                "select * from tb_taltelio_file where file_id > :p_fileid order by file_id",
                () => DbCmdHelper.CreateParameters(_provider, "fileid").ToArray());
            helper.DbCmdInfo.CommandType = CommandType.Text;
            helper.SetParamValues(fileID);
            return DbManager.GetInfoList<TALTELIOFileInfo>(helper, Fill);
        }

        private static void Fill(out TALTELIOFileInfo info, DataRow row)
        {
            // Every column is read by name, so a result missing any of them fails on the row
            // indexer; FILE_CRT_TIME is taken from the FILE_CRT_DATE column, and DOWN_AMOUNT is
            // parsed as decimal while FILE_SIZE stays a string.
            info = new TALTELIOFileInfo
            {
                FILE_ID = ParseHelper.Parse<long>(row["FILE_ID"]),
                TEAM_ID = ParseHelper.Parse<int>(row["TEAM_ID"]),
                FILE_NAME = ParseHelper.Parse<string>(row["FILE_NAME"]),
                FILE_EXT = ParseHelper.Parse<int>(row["FILE_EXT"]),
                FILE_ABST = ParseHelper.Parse<string>(row["FILE_ABST"]),
                FILE_AUTHOR = ParseHelper.Parse<string>(row["FILE_AUTHOR"]),
                KEYW = ParseHelper.Parse<string>(row["KEYW"]),
                FILE_CRT_TIME = ParseHelper.Parse<System.DateTime>(row["FILE_CRT_DATE"]),
                FILE_VERSION = ParseHelper.Parse<string>(row["FILE_VERSION"]),
                FILE_SIZE = ParseHelper.Parse<string>(row["FILE_SIZE"]),
                DOWN_AMOUNT = ParseHelper.Parse<decimal>(row["DOWN_AMOUNT"]),
                DEST_OBJ = ParseHelper.Parse<long>(row["DEST_OBJ"]),
                BIZ_OBJ = ParseHelper.Parse<long>(row["BIZ_OBJ"]),
                SECRET_LVL = ParseHelper.Parse<string>(row["SECRET_LVL"]),
                LANG_TYPE = ParseHelper.Parse<string>(row["LANG_TYPE"]),
                FILE_TYPE = ParseHelper.Parse<string>(row["FILE_TYPE"]),
                SAVE_PATH = ParseHelper.Parse<string>(row["SAVE_PATH"]),
                USER_ID = ParseHelper.Parse<string>(row["USER_ID"]),
                STATUS = ParseHelper.Parse<int>(row["STATUS"]),
                CREATE_TIME = ParseHelper.Parse<System.DateTime>(row["CREATE_TIME"]),
                UPD_TIME = ParseHelper.Parse<System.DateTime>(row["UPD_TIME"])
            };
        }
    }
}
