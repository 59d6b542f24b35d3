using System.Collections.ObjectModel;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents a composite with a collection of MDX elements.
    /// </summary>
    public interface IMdxCollectionElement : IMdxElement, IMdxExpression
    {
        /// <summary>
        /// Add an element to a collection.
        /// </summary>
        /// <param name="mdxElement">Element to add.</param>
        void AddElement(IMdxElement mdxElement);
        /// <summary>
        /// Collection of elements.
        /// </summary>
        ReadOnlyCollection<IMdxElement> CollectionElements { get; }
    }
}
