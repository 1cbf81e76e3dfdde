/*
 * Returns the file records whose IDs come after a given ID. It reads them through a data object
 * bound to the shared configured database.
 */
using System.Collections.Generic;
using TALTELIO.Belraro.Model;
using TALTELIO.Belraro.DataSync.Data;

namespace TALTELIO.Belraro.DataSync.Biz
{
    public class SpaceFileBiz
    {
        /// <summary>
        /// 根据文件ID获取其后所有的文件
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public List<TALTELIOFileInfo> QueryByGreaterThanID(long fileID)
        {
            // A new data object is built on each call, so no state carries over between queries.
            var data = new SpaceFileData(DataSyncConfig.BelraroDbProvider);
            return data.QueryByGreaterThanID(fileID);
        }
    }
}
