using System.Collections.ObjectModel;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Defines an MDX collection element i.e. Set
	/// </summary>
	public interface IMdxCollectionElement : IMdxElement, IMdxExpression
	{
		/// <summary>
		/// Returns the contained elements.
		/// </summary>
		ReadOnlyCollection<IMdxElement> CollectionElements { get; }

		/// <summary>
		/// Adds an element to CollectionElements
		/// </summary>
		/// <param name="mdxElement">The element to add.</param>
		void AddElement(IMdxElement mdxElement);
	}
}
