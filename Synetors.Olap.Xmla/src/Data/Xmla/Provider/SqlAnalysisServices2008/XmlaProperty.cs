/*
 * One name/text pair taken from a child element; the name is the element's local name and the text
 * its flattened value.
 */
namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class XmlaProperty
    {
        public XmlaProperty(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }
}
