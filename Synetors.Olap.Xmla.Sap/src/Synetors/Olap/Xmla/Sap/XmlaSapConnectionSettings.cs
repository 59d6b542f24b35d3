/*
 * A static constructor runs once before this type is first used and registers four compositions
 * under this settings type. They go into the containers for view models, data providers, filter
 * view models and measure view models. Each composition lists its parts together with the
 * dependency types each part is registered with. Together they form a chain: these settings build
 * the SAP connection, the connection builds the XMLA data provider, and the provider builds the
 * parts above it.
 */
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;

namespace Synetors.Olap.Xmla.Sap
{
    public class XmlaSapConnectionSettings : XmlaConnectionSettings
    {
        static XmlaSapConnectionSettings()
        {
            OlapComposition comp;

            // For view models, the SAP data source sits on the XMLA data provider, which wraps the
            // SAP connection built from these settings.
            comp = new OlapComposition();
            comp.AddOlapPart<XmlaSapDataSource>(typeof(IDataProvider));
            comp.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            comp.AddOlapPart<XmlaSapConnection>(typeof(IConnectionSettings));
            comp.AddOlapPart<XmlaSapConnectionSettings>();
            OlapContainer<IOlapViewModel>.Instance.Register(typeof(XmlaSapConnectionSettings), comp);

            // This is the same chain without the data source, used when only a data provider is
            // resolved.
            comp = new OlapComposition();
            comp.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            comp.AddOlapPart<XmlaSapConnection>(typeof(IConnectionSettings));
            comp.AddOlapPart<XmlaSapConnectionSettings>();
            OlapContainer<IDataProvider>.Instance.Register(typeof(XmlaSapConnectionSettings), comp);

            comp = new OlapComposition();
            // Filter view models also depend on a cube and a hierarchy, so Cube and Hierarchy are
            // added at the end.
            comp.AddOlapPart<FilterViewModelBase>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IHierarchy));
            comp.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            comp.AddOlapPart<XmlaSapConnection>(typeof(IConnectionSettings));
            comp.AddOlapPart<XmlaSapConnectionSettings>();
            comp.AddOlapPart<Cube>();
            comp.AddOlapPart<Hierarchy>();
            OlapContainer<IFilterViewModel>.Instance.Register(typeof(XmlaSapConnectionSettings), comp);

            comp = new OlapComposition();
            // This mirrors the filter composition, with Measure in place of Hierarchy.
            comp.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
            comp.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            comp.AddOlapPart<XmlaSapConnection>(typeof(IConnectionSettings));
            comp.AddOlapPart<XmlaSapConnectionSettings>();
            comp.AddOlapPart<Cube>();
            comp.AddOlapPart<Measure>();
            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(XmlaSapConnectionSettings), comp);
        }
    }
}
