/*
 * Links SAP command creation to this connection type through a static constructor, which runs once
 * before the type is first used.
 */
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla.Sap
{
    public class XmlaSapConnection : XmlaConnection
    {
        static XmlaSapConnection()
        {
            OlapComposition comp = new OlapComposition();
            // Registers XmlaSapCommand with an XmlaSapConnection dependency, which matches the
            // command's constructor.
            comp.AddOlapPart<XmlaSapCommand>(typeof(XmlaSapConnection));
            comp.AddOlapPart<XmlaSapConnection>();
            OlapContainer<XmlaSapCommand>.Instance.Register(typeof(XmlaSapConnection), comp);
        }

        public XmlaSapConnection(IConnectionSettings settings)
            : base(settings)
        {
        }
    }
}
