using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Controls
{
	/// <summary>
	/// An interface that is implemented by objects that can notify
	/// it when the underlying data has changed.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public interface ISupportsDataChangeNotifications
	{
		#region Data Changes
		/// <summary>
		/// Called to notify the data source that the contents of the data source has been set.
		/// </summary>
		/// <param name="index">The zero-based index of the set operation.</param>
		/// <param name="oldItem">The old values associated with the set operation.</param>
		/// <param name="newItem">The new value for the existing item.</param>
		void NotifySetItem( int index, Object oldItem, Object newItem );

		/// <summary>
		/// Called to notify the data source that the contents of the data source has been cleared.
		/// </summary>
		void NotifyClearItems();

		/// <summary>
		/// Called to notify the data source that the contents of the data source has had a new item inserted.
		/// </summary>
		/// <param name="index">The zero-based index at which the item was inserted.</param>
		/// <param name="newItem">The new item that was inserted in the data source.</param>
		void NotifyInsertItem( int index, Object newItem );

		/// <summary>
		/// Called to notify the data source that the contents of the data source has had an item removed from it.
		/// </summary>
		/// <param name="index">The zero-based index of the item that was removed.</param>
		/// <param name="oldItem">The old item that was removed from the data source.</param>
		void NotifyRemoveItem( int index, Object oldItem );

		/// <summary>
		/// Called to notify the data source that one or more items have been set in the data source.
		/// </summary>
		/// <param name="startingIndex">The first index of the items that were set.</param>
		/// <param name="oldItems">The old items that were replaced, if they are known.</param>
		/// <param name="newItems">The new items that were inserted.</param>
		void NotifySetItems( int startingIndex, IList oldItems, IList newItems );

		/// <summary>
		/// Called to notify the data source that one or more items have been inserted in the data source.
		/// </summary>
		/// <param name="startingIndex">The first index of the items that were added.</param>
		/// <param name="newItems">The new items that were inserted.</param>
		void NotifyInsertItems( int startingIndex, IList newItems );
		
		/// <summary>
		/// Called to notify the data source that one or more items have been removed from the data source.
		/// </summary>
		/// <param name="startingIndex">The first index of the items that were removed.</param>
		/// <param name="oldItems">The items that were removed, if they are available.</param>
		void NotifyRemoveItems( int startingIndex, IList oldItems );

		#endregion // Data Changes
	}
}
