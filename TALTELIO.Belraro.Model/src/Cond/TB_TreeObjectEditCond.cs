/*
 * Carries the fields for adding or changing one tree object: an action, a type id, and the
 * object's id, name, parent id, type, type description, sequence number and validity value. Every
 * member is a value type or a string with a plain get/set, so a new instance has all numbers 0 and
 * both strings null.
 */
using System;

namespace TALTELIO.Belraro.Model.Cond
{
    /// <summary>
    /// 数据实体类TB_TreeObjectEditCond
    /// </summary>
    [Serializable]
    public class TB_TreeObjectEditCond
    {
        private Int32 _action;
        public Int32 action
        {
            set { _action = value; }
            get { return _action; }
        }
        private Int32 _TypeID;
        public Int32 TypeID
        {
            set { _TypeID = value; }
            get { return _TypeID; }
        }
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
        /// Int64 here, while TB_Tree_ObjectInfo.PObjectID is Int32, so copying a value above
        /// 2147483647 into that class needs a narrowing cast.
        /// </summary>
        private Int64 _PObjectID;
        public Int64 PObjectID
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
        private string _ObjectTypeDesc;
        public string ObjectTypeDesc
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
        /// <summary>
        /// An Int32 here, whereas TB_Tree_ObjectInfo.IsValid is a Boolean, so moving between the
        /// two needs a conversion.
        /// </summary>
        private Int32 _IsValid;
        public Int32 IsValid
        {
            set { _IsValid = value; }
            get { return _IsValid; }
        }
    }
}
