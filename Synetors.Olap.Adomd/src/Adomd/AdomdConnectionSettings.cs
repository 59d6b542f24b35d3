using System;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using Synetors.Olap.Xmla;
using System.ComponentModel;
namespace Synetors.Olap.Adomd
{
    /// <summary>
    /// AdomdConnectionSettings object represents connection settings for the Adomd connection used to connect using AdomdConnection to Microsoft(R) SQL Server(TM) Analysis Services or an XML for Analysis (XMLA) provider.
    /// </summary>
    /// <seealso cref="Synetors.Olap.IOlapConnectionSettings" />
    public class AdomdConnectionSettings : IOlapConnectionSettings
    { 
        #region Constructors
        /// <summary>
        /// Runs once before first use of the type and registers, keyed by this settings type, which
        /// parts to put together for each kind of consumer.
        /// </summary>
        static AdomdConnectionSettings()
        {
            OlapComposition composition = new OlapComposition();
            composition.AddOlapPart<AdomdDataSource>(typeof(IDataProvider));
            composition.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
            composition.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
            composition.AddOlapPart<AdomdConnectionSettings>();

            // The general view model gets the whole chain: data source from provider, provider
            // from connection, connection from settings.
            OlapContainer<IOlapViewModel>.Instance.Register(typeof(AdomdConnectionSettings), composition);

            OlapComposition composition2 = new OlapComposition();
            composition2.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
            composition2.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
            composition2.AddOlapPart<AdomdConnectionSettings>();

            // Data providers get the same chain, leaving out the data source.
            OlapContainer<IDataProvider>.Instance.Register(typeof(AdomdConnectionSettings), composition2);

            OlapComposition composition3 = new OlapComposition();
            // Filter view models are built from the view model, data provider, cube and hierarchy,
            // so Cube and Hierarchy are registered as well.
            composition3.AddOlapPart<FilterViewModelBase>(typeof(IOlapViewModel),
                                                          typeof(IDataProvider),
                                                          typeof(ICube),
                                                          typeof(IHierarchy));
            composition3.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
            composition3.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
            composition3.AddOlapPart<AdomdConnectionSettings>();
            composition3.AddOlapPart<Cube>();
            composition3.AddOlapPart<Hierarchy>();
            OlapContainer<IFilterViewModel>.Instance.Register(typeof(AdomdConnectionSettings), composition3);

            OlapComposition composition4 = new OlapComposition();
            // Measure view models use the same pattern with a measure in place of a hierarchy.
            composition4.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel),
                                                          typeof(IDataProvider),
                                                          typeof(ICube),
                                                          typeof(IMeasure));
            composition4.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
            composition4.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
            composition4.AddOlapPart<AdomdConnectionSettings>();
            composition4.AddOlapPart<Cube>();
            composition4.AddOlapPart<Measure>();

            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(AdomdConnectionSettings), composition4);
        }

        #endregion

        /// <summary>
        /// Gets or sets the server URL.
        /// </summary>
        /// <value>
        /// The server URL.
        /// </value>
        [TypeConverter(typeof(UriTypeConverter))]
        public Uri ServerUrl { get; set; }
        /// <summary>
        /// Gets or sets the name of the catalog.
        /// </summary>
        /// <value>
        /// The name of the catalog.
        /// </value>
        public string CatalogName { get; set; }

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public string ConnectionString { get; set; }


        /// <summary>
        /// Gets a value indicating whether a connection string has been set.
        /// </summary>
        /// <value>
        ///   <c>true</c> if a connection string has been set; otherwise, <c>false</c>.
        /// </value>
        public bool HasConnectionSettings
        {
            // Only ConnectionString is checked; ServerUrl and CatalogName have no effect on this
            // value. Whitespace alone still counts as set.
            get
            {
                return !string.IsNullOrEmpty(this.ConnectionString);
            }
        }
    }
}
