namespace Synetors.Olap.Data
{
	using System.Collections.ObjectModel;

	/// <summary>
	/// Represents items which describe unordered collection of different tuples, which may have different dimensionality and 
	/// another collection of members for exclusion.
	/// </summary>
	public interface ITuplesSet
	{
		/// <summary>
		/// Gets collection of tuples which described rows or columns on the pivot grid.
		/// </summary>
		ReadOnlyCollection<ITuple> Tuples { get; }

		/// <summary>
		/// Gets optional members which describe except clause on the pivot grid axis.
		/// </summary>
		OlapElementCollection<IMember> ExceptMembers { get; }

	}
}
