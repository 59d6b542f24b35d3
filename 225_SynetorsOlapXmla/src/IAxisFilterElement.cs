using System.Collections.ObjectModel;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Defines a filter element i.e. Axis0 in a WHERE clause.
	/// </summary>
	public interface IAxisFilterElement : IMdxElement, IMdxExpression
	{
		/// <summary>
		/// Adds a filter part to the axis.
		/// </summary>
		/// <param name="filterCollection">The filter collection to add.</param>
		/// <param name="addToSingleCollection">True if the filter collection should be added to SingleFilterElements, false otherwise.</param>
		void AddFilterPart(IMdxCollectionElement filterCollection, bool addToSingleCollection);

		/// <summary>
		/// Returns the elements in the FilterCollection.
		/// </summary>
		ReadOnlyCollection<IMdxElement> FilterCollection { get; }

		/// <summary>
		/// Returns the single filter elements.
		/// </summary>
		ReadOnlyCollection<IMdxElement> SingleFilterElements { get; }
	}
}
