/*
 * Pairs a RoleID string with a list of FileRightsInfo, both null until set. The getter hands out
 * the stored list itself, so changes made through it show up in this object.
 */
using System.Collections.Generic;

namespace TALTELIO.Belraro.Model.Cond
{
    [System.Serializable()]
    public class TargetFileRightCond
    {
        private string _RoleID;
        private List<FileRightsInfo> _FileRightsList;


        public string RoleID
        {
            get { return _RoleID; }
            set { _RoleID = value; }
        }

        public List<FileRightsInfo> FileRightsList
        {
            get { return _FileRightsList; }
            set { _FileRightsList = value; }
        }
    }
}
