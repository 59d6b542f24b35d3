/*
 * Registers the part compositions that four OLAP containers use when asked for
 * GroupingConnectionSettings: view models, data providers, filter view models and measure view
 * models. Each container gets its own new OlapComposition keyed by this type. Every one of those
 * compositions names GroupingFlatDataModelProvider and GroupingConnectionSettings.
 */
using System.Windows.Markup;

using Synetors.Olap.Data;
using Synetors.Olap;


using Synetors.Olap.FlatData;

using Synetors.Olap.Data.Base;

namespace Synetors.Controls.Grids.Grouping
{
	/// <summary>
	/// A connection settings object, for use with an <see cref="XamGroupByControl"/>, that enables working with a flat data source.
	/// </summary>
	public class GroupingConnectionSettings : FlatDataConnectionSettings
	{ 
		#region Constructor

		/// <summary>
		/// A static constructor runs once, before the first instance is created, so these
		/// registrations are in place by the time any instance is in use.
		/// </summary>
		static GroupingConnectionSettings() 
        {
            OlapComposition composition = new OlapComposition();
            composition.AddOlapPart<GroupingFlatDataSource>(typeof(IDataProvider));
            composition.AddOlapPart<GroupingFlatDataModelProvider>(typeof(IConnectionSettings));
            composition.AddOlapPart<GroupingConnectionSettings>();
            OlapContainer<IOlapViewModel>.Instance.Register(typeof(GroupingConnectionSettings), composition);

            // Unlike the view-model composition, the data-provider composition has no
            // GroupingFlatDataSource part.
            composition = new OlapComposition();
            composition.AddOlapPart<GroupingFlatDataModelProvider>(typeof(IConnectionSettings));
            composition.AddOlapPart<GroupingConnectionSettings>();
            OlapContainer<IDataProvider>.Instance.Register(typeof(GroupingConnectionSettings), composition);

            composition = new OlapComposition();
            // The filter composition adds its view model with Cube and Hierarchy parts. The
            // measure composition below follows the same pattern with Measure in place of
            // Hierarchy.
            composition.AddOlapPart<FlatDataFilterViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IHierarchy));
            composition.AddOlapPart<GroupingFlatDataModelProvider>(typeof(IConnectionSettings));
            composition.AddOlapPart<GroupingConnectionSettings>();
            composition.AddOlapPart<Cube>();
            composition.AddOlapPart<Hierarchy>();
            OlapContainer<IFilterViewModel>.Instance.Register(typeof(GroupingConnectionSettings), composition);

            composition = new OlapComposition();
            composition.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
            composition.AddOlapPart<GroupingFlatDataModelProvider>(typeof(IConnectionSettings));
            composition.AddOlapPart<GroupingConnectionSettings>();
            composition.AddOlapPart<Cube>();
            composition.AddOlapPart<Measure>();
            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(GroupingConnectionSettings), composition);
		} 

		#endregion //Constructor
	}
}
