using System.Collections.Generic;

namespace Synetors.Olap.Data
{
	/// <summary>
	/// Interface wich represents contract for data wrappers which supports filters.
	/// </summary>
	public interface ISupportFilters
	{
		/// <summary>
		/// Gets a vector of supported label filter conditions which are specific for each data base provider type.
		/// </summary>
		IEnumerable<LabelFilterCondition> SupportedLabelConditions { get; }

		/// <summary>
		/// Gets a vector of supported date filter conditions which are specific for each data base provider type.
		/// </summary>
		IEnumerable<DateFilterConditions> SupportedDateConditions { get; }

		/// <summary>
		/// Gets a vector of supported value filter conditions which are specific for each data base provider type.
		/// </summary>
		IEnumerable<ValueFilterCondition> SupportedValueConditions { get; }
		
		/// <summary>
		/// Gets a vector of supported top conditions which are specific for each data base provider type.
		/// </summary>
		IEnumerable<TopValueFilterCondition> SupportedTopValueConditions { get; }
		
		/// <summary>
		/// Gets or sets filter expressions.
		/// </summary>
		IEnumerable<IFilterExpression> FilterExpressions { get; set; }

		/// <summary>
		/// Finds the most bottom visible level for the given hierarchy
		/// </summary>
		/// <param name="hierarchy">The hierarchy is the source for finding the bottom visible level</param>
		/// <returns>The bottom visible level of the given hierarchy</returns>
		ILevel GetMostBottomVisibleLevelForHierarchy( IHierarchy hierarchy );
	}
}
