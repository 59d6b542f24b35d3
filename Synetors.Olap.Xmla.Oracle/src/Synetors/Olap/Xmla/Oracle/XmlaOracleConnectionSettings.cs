/*
 * Its static constructor registers four compositions keyed by this settings type: in OlapContainer
 * for IOlapViewModel, IDataProvider, IFilterViewModel and IMeasureViewModel. Each one chains this
 * settings class to XmlaOracleConnection and then to XmlaDataProvider. The view-model and filter
 * or measure compositions add their top part on top of that chain, along with the cube, hierarchy
 * or measure types they need. A fresh OlapComposition is made for each container, so no
 * composition is shared between registrations.
 */
using System.Windows;
using System.Windows.Markup;
using System.Xaml;
using Synetors.Olap;
using System.ComponentModel.Design;
using System.Xml.Serialization;

namespace Synetors.Olap.Xmla.Oracle
{
	#region XmlaOracleConnectionSettings
    //Settings for the XMLA oracle connection.
	public class XmlaOracleConnectionSettings : XmlaConnectionSettings
	{
		#region Constructors

		static XmlaOracleConnectionSettings()
		{
			// IOlapViewModel registration
			var composition = new OlapComposition();

			// The listed type matches the IDataProvider parameter of the XmlaOracleDataSource
			// constructor.
			composition.AddOlapPart<XmlaOracleDataSource>(typeof(Synetors.Olap.IDataProvider));
			composition.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
			// The listed type matches the parameter of XmlaOracleConnection's constructor.
			composition.AddOlapPart<XmlaOracleConnection>(typeof(IConnectionSettings));
			// No types are listed, and this class has a parameterless constructor.
			composition.AddOlapPart<XmlaOracleConnectionSettings>(); // this type

			OlapContainer<IOlapViewModel>.Instance.Register(typeof(XmlaOracleConnectionSettings), composition);


			// IDataProvider registration
			composition = new OlapComposition();

			composition.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
			composition.AddOlapPart<XmlaOracleConnection>(typeof(IConnectionSettings));
			composition.AddOlapPart<XmlaOracleConnectionSettings>(); // this type

			OlapContainer<IDataProvider>.Instance.Register(typeof(XmlaOracleConnectionSettings), composition);


			// IFilterViewModel registration
			composition = new OlapComposition();

			// The filter view model is listed with four types: view model, data provider, cube and
			// hierarchy. Data.Base.Cube and Data.Base.Hierarchy are added as parts below.
			composition.AddOlapPart<FilterViewModelBase>(
				typeof(IOlapViewModel), typeof(IDataProvider), typeof(Data.ICube), typeof(Data.IHierarchy));
			composition.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
			composition.AddOlapPart<XmlaOracleConnection>(typeof(IConnectionSettings));
			composition.AddOlapPart<XmlaOracleConnectionSettings>();
            composition.AddOlapPart<Data.Base.Cube>();
            composition.AddOlapPart<Data.Base.Hierarchy>();

			OlapContainer<IFilterViewModel>.Instance.Register(typeof(XmlaOracleConnectionSettings), composition);


            // IMeasureViewModel registration
            composition = new OlapComposition();

            // Same layout as the filter registration, with Data.Base.Measure in place of the
            // hierarchy part.
            composition.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(Data.ICube), typeof(Data.IMeasure));
            composition.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            composition.AddOlapPart<XmlaOracleConnection>(typeof(IConnectionSettings));
            composition.AddOlapPart<XmlaOracleConnectionSettings>();
            composition.AddOlapPart<Data.Base.Cube>();
            composition.AddOlapPart<Data.Base.Measure>();

            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(XmlaOracleConnectionSettings), composition);
		}

		/// <summary>
		/// Creating an instance triggers the static constructor first, so all four registrations
		/// exist by the time settings are used.
		/// </summary>
		public XmlaOracleConnectionSettings()
		{
		}
		#endregion // Constructors
	}
	#endregion
}
