using System.Collections.ObjectModel;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents a special type of MDX structure that serves as a 
    /// filter to govern axis content.
    /// </summary>
    public interface IAxisFilterElement : IMdxElement, IMdxExpression
    {
        /// <summary>
        /// Adds element to filter collection.
        /// </summary>
        /// <param name="filterCollection">Collection of elements to add to.</param>
        /// <param name="addToSingleCollection">Flag that indicates whether or not
        /// to add an element to a collection of single element.</param>
        void AddFilterPart( IMdxCollectionElement filterCollection, bool addToSingleCollection );

        /// <summary>
        /// Filter element collection.
        /// </summary>
        ReadOnlyCollection<IMdxElement> FilterCollection { get; }
        /// <summary>
        /// A collection of filter elements that do not consist of composite elements.
        /// </summary>
        ReadOnlyCollection<IMdxElement> SingleFilterElements { get; }
    }
}
