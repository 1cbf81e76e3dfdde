/*
 * Turns the add child elements of the auth section into AuthPathInfoElement objects keyed by their
 * pathInfo attribute. As a BasicMap, entries are listed directly, without remove or clear
 * elements.
 */
using System.Configuration;

namespace TALTELIO.AuthModule
{
    public class AuthPathCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new AuthPathInfoElement();
        }
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((AuthPathInfoElement)element).PathInfo;
        }
        protected override string ElementName
        {
            get
            {
                return "add";
            }
        }
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMap;
            }
        }
    }
}
