using System;
using System.ComponentModel;

using Synetors.Olap.Data;

namespace Synetors.Olap.Adomd
{
	/// <summary>
	/// Class AdomdConnectionSettings.
	/// </summary>
	public class AdomdConnectionSettings : IOlapConnectionSettings, IConnectionSettings
	{
		/// <summary>
		/// Registers the compositions that tell each container which provider, connection and
		/// settings types go together. View models, data providers, filter and measure view models
		/// can then be built from these settings alone.
		/// </summary>
		static AdomdConnectionSettings()
		{
			// association for ViewModel
			OlapComposition vmComp = new OlapComposition();
			vmComp.AddOlapPart<AdomdDataSource>(typeof(IDataProvider));
			vmComp.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
			vmComp.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
			vmComp.AddOlapPart<AdomdConnectionSettings>();
			OlapContainer<IOlapViewModel>.Instance.Register(typeof(AdomdConnectionSettings), vmComp);

			// association for IDataProvider
			OlapComposition dpComp = new OlapComposition();
			dpComp.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
			dpComp.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
			dpComp.AddOlapPart<AdomdConnectionSettings>();
			OlapContainer<IDataProvider>.Instance.Register(typeof(AdomdConnectionSettings), dpComp);

			// association for IFilterViewModel
			OlapComposition filterComp = new OlapComposition();
			// The filter view model is built from the view model, provider, cube and hierarchy, in
			// that order of parameter types.
			filterComp.AddOlapPart<FilterViewModelBase>(typeof(IOlapViewModel),
				typeof(IDataProvider), typeof(ICube), typeof(IHierarchy));
			filterComp.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
			filterComp.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
			filterComp.AddOlapPart<AdomdConnectionSettings>();
			filterComp.AddOlapPart<Synetors.Olap.Data.Base.Cube>();
			filterComp.AddOlapPart<Synetors.Olap.Data.Base.Hierarchy>();
			OlapContainer<IFilterViewModel>.Instance.Register(typeof(AdomdConnectionSettings), filterComp);

			// association for IMeasureViewModel
			OlapComposition measureComp = new OlapComposition();
			// The measure view model takes a measure in place of a hierarchy. Otherwise it uses
			// the same parts as the filter.
			measureComp.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel),
				typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
			measureComp.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
			measureComp.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
			measureComp.AddOlapPart<AdomdConnectionSettings>();
			measureComp.AddOlapPart<Synetors.Olap.Data.Base.Cube>();
			measureComp.AddOlapPart<Synetors.Olap.Data.Base.Measure>();
			OlapContainer<IMeasureViewModel>.Instance.Register(typeof(AdomdConnectionSettings), measureComp);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AdomdConnectionSettings"/> class.
		/// </summary>
		public AdomdConnectionSettings()
		{ }

		/// <summary>
		/// Gets or sets the server URL.
		/// </summary>
		/// <value>The server URL.</value>
		[TypeConverter(typeof(UriTypeConverter))]
		public Uri ServerUrl { get; set; }

		/// <summary>
		/// Gets or sets the name of the catalog.
		/// </summary>
		/// <value>The name of the catalog.</value>
		public string CatalogName { get; set; }

		/// <summary>
		/// Gets or sets the connection string.
		/// </summary>
		/// <value>The connection string.</value>
		public string ConnectionString { get; set; }

		/// <summary>
		/// Gets a value indicating whether this instance has connection settings.
		/// </summary>
		/// <value><c>true</c> if this instance has connection settings; otherwise, <c>false</c>.</value>
		public bool HasConnectionSettings
		{
			get
			{
				// Only the connection string counts. ServerUrl and CatalogName are ignored by this
				// check.
				return !string.IsNullOrEmpty(ConnectionString);
			}
		}
	}
}
