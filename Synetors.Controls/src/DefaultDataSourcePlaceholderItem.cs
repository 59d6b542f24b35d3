namespace Synetors.Controls
{
	/// <summary>
	/// A class representing a placeholder item.
	/// </summary>
	class DefaultDataSourcePlaceholderItem : IDataSourcePlaceholderItem
	{
		/// <summary>
		/// Creates an instance of this class.
		/// </summary>
		public DefaultDataSourcePlaceholderItem()
		{

		}
	}
}
