/*
 * Serializable pair of an object ID and an integer rights level, both plain get/set properties.
 */
using System;

namespace TALTELIO.Belraro.Model.Cond
{
    [Serializable]
    public class FileRightsInfo
    {
        private string objId;
        /// <summary>
        /// The rights level reads 0 when never set, and the class places no range on it.
        /// </summary>
        private int rightsLevel;
        public string ObjID
        {
            get => this.objId;
            set => this.objId = value;
        }

        public int RightsLevel
        {
            get => this.rightsLevel;
            set => this.rightsLevel = value;
        }
    }
}
