/*
 * Exposes the section's failurl attribute and its rule list to the module, which reads both once.
 */
using System.Configuration;

namespace TALTELIO.AuthModule
{
    //自定义的配置节，一个AuthSection对应一个自定义配置节
    public class AuthSection : ConfigurationSection
    {
        [ConfigurationProperty("failurl")]
        public string FailUrl
        {
            get
            {
                return base["failurl"].ToString();
            }
            set
            {
                base["failurl"] = value;
            }
        }

        /// <summary>
        /// IsDefaultCollection lets the add entries sit directly inside the section element,
        /// without a wrapping authPath element.
        /// </summary>
        [ConfigurationProperty("authPath", IsDefaultCollection = true)]
        public AuthPathCollection AuthPathList
        {
            get
            {
                return (AuthPathCollection)base["authPath"] ?? new AuthPathCollection();
            }
        }
    }
}
