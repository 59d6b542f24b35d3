/*
 * Holds what an XMLA connection reads: the server address, credentials, encoding and the Discover
 * and Execute property collections. The static constructor builds four compositions and registers
 * each one under the XmlaConnectionSettings type with a different container. Each composition
 * links the same chain of parts, provider to connection and connection to settings. Filter and
 * measure compositions add the cube and hierarchy or measure parts they need. ServerUri and
 * Encoding carry type converters, so both can be set from strings.
 */
using System;
using System.Text;
using System.ComponentModel;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Xmla.SqlAnalysisServices2008;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Connection settings for xmla conenction.
	/// </summary>
	public class XmlaConnectionSettings : IConnectionSettings
	{
		/// <summary>
		/// The language runs this once, before the first instance is created or any static member
		/// is used, so the registrations exist as soon as the type is touched.
		/// </summary>
		static XmlaConnectionSettings()
        {
            OlapComposition dataSourceComposition = new OlapComposition();
            dataSourceComposition.AddOlapPart<XmlaDataSource>(typeof(IDataProvider));
            dataSourceComposition.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            dataSourceComposition.AddOlapPart<XmlaConnection>(typeof(IConnectionSettings));
            dataSourceComposition.AddOlapPart<XmlaConnectionSettings>();

			// The settings type is the key passed to all four Register calls, and each container
			// gets its own composition.
			OlapContainer<IOlapViewModel>.Instance.Register(
                    typeof(XmlaConnectionSettings),
                    dataSourceComposition);

            // This is the same chain as the first composition without the data source part,
            // registered with the data provider container.
            OlapComposition dataSourceComposition_2 = new OlapComposition();
            dataSourceComposition_2.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            dataSourceComposition_2.AddOlapPart<XmlaConnection>(typeof(IConnectionSettings));
            dataSourceComposition_2.AddOlapPart<XmlaConnectionSettings>();

			OlapContainer<IDataProvider>.Instance.Register(
					typeof(XmlaConnectionSettings),
					dataSourceComposition_2);


            OlapComposition dataFilterComposition = new OlapComposition();
            // The filter view model lists ICube and IHierarchy among its types, so Cube and
            // Hierarchy parts are added below.
            dataFilterComposition.AddOlapPart<FilterViewModelBase>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IHierarchy));
            dataFilterComposition.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            dataFilterComposition.AddOlapPart<XmlaConnection>(typeof(IConnectionSettings));
            dataFilterComposition.AddOlapPart<XmlaConnectionSettings>();
            dataFilterComposition.AddOlapPart<Cube>();
            dataFilterComposition.AddOlapPart<Hierarchy>();

			OlapContainer<IFilterViewModel>.Instance.Register(
                    typeof(XmlaConnectionSettings),
                    dataFilterComposition);

            OlapComposition dataMeasureComposition = new OlapComposition();
            // This mirrors the filter composition, with Measure in place of Hierarchy.
            dataMeasureComposition.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
            dataMeasureComposition.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            dataMeasureComposition.AddOlapPart<XmlaConnection>(typeof(IConnectionSettings));
            dataMeasureComposition.AddOlapPart<XmlaConnectionSettings>();
            dataMeasureComposition.AddOlapPart<Cube>();
            dataMeasureComposition.AddOlapPart<Measure>();

			OlapContainer<IMeasureViewModel>.Instance.Register(
                    typeof(XmlaConnectionSettings),
                    dataMeasureComposition);
		}
		/// <summary>
		/// Creates new instance of <see cref="XmlaConnectionSettings"/>
		/// </summary>
		public XmlaConnectionSettings()
		{
			// Both collections are created once and exposed only through getters, so callers fill
			// them rather than replace them.
			_discoverProperties = new XmlaPropertiesCollection();
			_executeProperties = new XmlaPropertiesCollection();
            // UTF-8 matches what StringToEncodingConverter returns when a name cannot be resolved.
            Encoding = System.Text.Encoding.UTF8;
		}

		private XmlaPropertiesCollection _discoverProperties;
		private XmlaPropertiesCollection _executeProperties;

		/// <summary>
		/// Gets or sets the uri of Xmla Server.
		/// </summary>
		[TypeConverter(typeof(UriTypeConverter))]
		public Uri ServerUri { get; set; }

		/// <summary>
		/// Gets or sets the authentication credentials for Xmla Server.
		/// </summary>
		public XmlaNetworkCredential Credentials { get; set; }
		/// <summary>
		/// Gets or sets Encoding.
		/// </summary>
        [TypeConverter(typeof(StringToEncodingConverter))]
		public Encoding Encoding { get; set; }
		/// <summary>
		/// Gets Discover properties.
		/// </summary>
		public XmlaPropertiesCollection DiscoverProperties { get { return _discoverProperties; } }

		/// <summary>
		/// Gets Execute properties.
		/// </summary>
		public XmlaPropertiesCollection ExecuteProperties { get { return _executeProperties; } }
    }
}
