namespace Synetors.Controls
{
	/// <summary>
	/// ISectionInformation interface is a container object describing a section
	/// of items for objects that partition their items.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public interface ISectionInformation
	{
		/// <summary>
		/// This property returns the first index in the set of items that begins
		/// the section represented by this instance of the information object.
		/// </summary>
		int StartIndex { get; }

		/// <summary>
		/// Returns a value representing the value associated with the partitioner for this section.
		/// </summary>
		object SectionKey { get; }
	}
}
