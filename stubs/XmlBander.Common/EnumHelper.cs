// Stand-in for XmlBander.Common.Enum.EnumHelper (outside code that can't be had), with the members Tasker calls.
// It reads an enum file in this plain form:
//   <Enums><Enum Name="Timers"><Item Class="..." Available="true" Interval="60000" .../></Enum></Enums>
// GetEnum(name) fills EnumItems with one row per Item of that Enum and one column per attribute name.
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace XmlBander.Common.Enum
{
    public class EnumHelper
    {
        private readonly string path;

        public EnumHelper(string path)
        {
            this.path = path;
        }

        public DataTable EnumItems { get; private set; }

        public void GetEnum(string name)
        {
            var items = XDocument.Load(path).Root.Elements("Enum").First(e => (string)e.Attribute("Name") == name).Elements("Item");
            var table = new DataTable(name);
            foreach (var attribute in items.SelectMany(i => i.Attributes()))
            {
                if (!table.Columns.Contains(attribute.Name.LocalName))
                    table.Columns.Add(attribute.Name.LocalName);
            }
            foreach (var item in items)
            {
                var row = table.NewRow();
                foreach (var attribute in item.Attributes())
                    row[attribute.Name.LocalName] = attribute.Value;
                table.Rows.Add(row);
            }
            EnumItems = table;
        }
    }
}
