/*
 * Holds one entry of a table-and-column dictionary. Each entry pairs English and Chinese names for
 * a table and one of its columns with the column's display width, alignment, order and sort flag,
 * plus creation and update times.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 表列名查询实体类
    /// </summary>
    public class BaseTableColumnDictInfo
    {
        public long DictID { get; set; }
         public string Tab_Eng_Name { get; set; }
         public string Tab_CN_Name { get; set; }
         public string Col_Eng_Name { get; set; }
         public string Col_CN_Name { get; set; }
         public int Col_Width { get; set; }
         public string Col_Align { get; set; }
         public int Col_Order { get; set; }
         public bool Col_Sort { get; set; }
         public DateTime CreateTime { get; set; }
         public DateTime UpdateTime { get; set; }
    }
}
