/*
 * Holds one tree node: its id, name, parent id, type and type description, a sequence number, a
 * validity flag, and create/update times kept as strings. All members are plain get/set pairs; a
 * new instance has numeric fields 0, IsValid false and the strings null.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    /// <summary>
    /// 数据实体类TB_Tree_ObjectInfo
    /// </summary>
    [Serializable]
    public class TB_Tree_ObjectInfo
    {
        private Int32 _ObjectID;
        public Int32 ObjectID
        {
            set { _ObjectID = value; }
            get { return _ObjectID; }
        }
        private string _ObjectName;
        public string ObjectName
        {
            set { _ObjectName = value; }
            get { return _ObjectName; }
        }
        /// <summary>
        /// Parent ids arriving from TB_TreeObjectEditCond as Int64 must fit the Int32 range to be
        /// stored here.
        /// </summary>
        private Int32 _PObjectID;
        public Int32 PObjectID
        {
            set { _PObjectID = value; }
            get { return _PObjectID; }
        }
        private Int32 _ObjectType;
        public Int32 ObjectType
        {
            set { _ObjectType = value; }
            get { return _ObjectType; }
        }
        private String _ObjectTypeDesc;
        public String ObjectTypeDesc
        {
            set { _ObjectTypeDesc = value; }
            get { return _ObjectTypeDesc; }
        }
        private Int32 _SN;
        public Int32 SN
        {
            set { _SN = value; }
            get { return _SN; }
        }
        private Boolean _IsValid;
        public Boolean IsValid
        {
            set { _IsValid = value; }
            get { return _IsValid; }
        }
        /// <summary>
        /// Strings, so no date parsing happens in this class.
        /// </summary>
        private string _CreateTime;
        public string CreateTime
        {
            set { _CreateTime = value; }
            get { return _CreateTime; }
        }
        private string _UpdateTime;
        public string UpdateTime
        {
            set { _UpdateTime = value; }
            get { return _UpdateTime; }
        }
    }
}
