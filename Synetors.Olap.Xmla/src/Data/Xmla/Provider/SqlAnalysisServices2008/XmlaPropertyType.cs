/*
 * Names a property and its declared type, used by metadata classes; the constant names the
 * attribute carrying that type.
 */
namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class XmlaPropertyType
    {
        public const string TypeAttributeName = "type";
        public XmlaPropertyType(string name, string type)
        {
            Name = name;
            PropertyType = type;
        }

        public string Name { get; private set; }
        public string PropertyType { get; private set; }
    }
}
