using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Provides an interface for describing the behavior of user-defined notifications on an <see cref="IDataSource"/>.
	/// </summary>
	[DontHide]
	[TSWidget]
	public interface IDataSourceUpdateNotifier
	{
		/// <summary>
		/// Reports that the items from startIndex to endIndex have been actualized.
		/// </summary>
		void RangeActualized(int startIndex, int endIndex);

		/// <summary>
		/// Reports that the item at index was replaced.
		/// </summary>
		void NotifySetItem(int index, object oldItem, object newItem);

		/// <summary>
		/// Reports that all items were removed.
		/// </summary>
		void NotifyClearItems();

		/// <summary>
		/// Reports that newItem was inserted at index.
		/// </summary>
		void NotifyInsertItem(int index, object newItem);

		/// <summary>
		/// Reports that oldItem was removed from index.
		/// </summary>
		void NotifyRemoveItem(int index, object oldItem);
	}
}
