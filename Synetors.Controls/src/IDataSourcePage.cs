namespace Synetors.Controls
{
	/// <summary>
	/// A common interface for requesting portions of a larger set of data via pages.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public interface IDataSourcePage
	{
		/// <summary>
		/// Returns a zero-based numbers corresponding to the pageIndex for which the request was issued. If the page is not yet available, this zero-based number represents the pageIndex the page will ultimately handle, once it becomes available.
		/// </summary>
		int PageIndex();

		/// <summary>
		/// Returns the actual number of items in this page.
		/// </summary>
		int Count();

		/// <summary>
		/// A helper method that returns the value of the item at the specified index in this page as identified by the string name of the value to retrieve.
		/// </summary>
		/// <param name="index">The index of the item for which to return its value.</param>
		/// <param name="valueName">The name of the value to retrieve for the specified item.</param>
		object GetItemValueAtIndex( int index, string valueName );

		/// <summary>
		/// Returns the item in this page at the specified index.
		/// </summary>
		/// <param name="index">The index of the record to get.</param>
		object GetItemAtIndex( int index );

		/// <summary>
		/// Returns the schema that describes the strongly-typed values that each record represents.
		/// </summary>
		IDataSourceSchema Schema();
	}
}
