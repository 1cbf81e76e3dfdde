/*
 * Holds one configured add rule: the path text, whether it is a regular expression, and the check
 * flags later copied into UrlPathRuleInfo.
 */
using System.Configuration;

namespace TALTELIO.AuthModule
{
    public class AuthPathInfoElement : ConfigurationElement
    {
        /// <summary>
        /// pathInfo and isCheckSession must appear on every entry, or loading the section fails.
        /// </summary>
        [ConfigurationProperty("pathInfo", IsRequired = true)]
        public string PathInfo { get { return (string)this["pathInfo"]; } set { this["pathInfo"] = value; } }
        [ConfigurationProperty("isCheckSession", IsRequired = true)]
        public bool IsCheckSession { get { return (bool)this["isCheckSession"]; } set { this["isCheckSession"] = value; } }
        /// <summary>
        /// Optional; when absent, the property reads as false.
        /// </summary>
        [ConfigurationProperty("isCheckAuthorization")]
        public bool IsCheckAuthorization
        {
            get
            {
                return (bool)this["isCheckAuthorization"];
            }
            set
            {
                this["isCheckAuthorization"] = value;
            }
        }
        /// <summary>
        /// Optional; when absent, the path is matched as a plain substring rather than a regex.
        /// </summary>
        [ConfigurationProperty("isReg")]
        public bool IsReg
        {
            get
            {
                return (bool)this["isReg"];
            }
            set
            {
                this["isReg"] = value;
            }
        }

    }

}
