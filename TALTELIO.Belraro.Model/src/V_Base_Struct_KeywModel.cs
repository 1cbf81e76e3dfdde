/*
 * Data holder for one row describing a table, made of four string name fields and an integer
 * keyword count. Each property simply stores and returns its private field, and the existing
 * comments name only each column's kind, Char or Int.
 */
using System;


namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// V_Base_Struct_KeywModel
    /// </summary>
    public class V_Base_Struct_KeywModel
    {
        private string tableCnName;
        private string tableEnName;
        private string tableProcName;
        /// <summary>
        /// Keyw_Cnt is a plain int, so it reads 0 when unset and nothing stops a negative value,
        /// while the string fields read null until assigned.
        /// </summary>
        private int keywCnt;
        private string tableCatName;
        /// <summary>
        /// Char
        /// </summary>		
        public string Table_CN_Name
        {
            get { return tableCnName; }
            set { tableCnName = value; }
        }
        /// <summary>
        /// Char
        /// </summary>		
        public string Table_EN_Name
        {
            get { return tableEnName; }
            set { tableEnName = value; }
        }
        /// <summary>
        /// Char
        /// </summary>		
        public string Table_Proc_Name
        {
            get { return tableProcName; }
            set { tableProcName = value; }
        }
        /// <summary>
        /// Int
        /// </summary>		
        public int Keyw_Cnt
        {
            get { return keywCnt; }
            set { keywCnt = value; }
        }
        /// <summary>
        /// Char
        /// </summary>		
        public string Table_Cat_Name
        {
            get { return tableCatName; }
            set { tableCatName = value; }
        }

    }
}
