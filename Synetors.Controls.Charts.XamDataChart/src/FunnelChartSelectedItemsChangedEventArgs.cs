using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
namespace Synetors.Controls.Charts
{
	/// <summary>
	/// The event arguments for the XamDataChart FunnelChart SelectedItemsChanged event.
	/// </summary>
	[WFWidget]
	[XamWidget]
	[UwpWidget]
	[TSWidget]


	[EditorBrowsable(EditorBrowsableState.Never)]
	public class FunnelChartSelectedItemsChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the collection of the items that were changed before this event.
		/// </summary>
		[BlazorByValueArray]
		public FunnelChartSelectedItemsCollection OldItems
		{ 
			// Items that left the selection with this change, as opposed to CurrentItems, which is
			// the whole selection after it.
			get;
			internal set;
		}

		/// <summary>
		/// Gets the collection of the items that were changed with this event.
		/// </summary>
		[BlazorByValueArray]
		public FunnelChartSelectedItemsCollection NewItems
		{		
			get;
			internal set;
		}

		/// <summary>
		/// Gets the collection of the items which are currently included in the selected items collection.
		/// </summary>
		[BlazorByValueArray]
		public FunnelChartSelectedItemsCollection CurrentItems
		{
			get;
			internal set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FunnelChartSelectedItemsChangedEventArgs"/> class.
		/// </summary>
		/// <param name="oldItems">The old items.</param>
		/// <param name="newItems">The new items.</param>
		/// <param name="currentItems">The current items.</param>
		public FunnelChartSelectedItemsChangedEventArgs(
			FunnelChartSelectedItemsCollection oldItems,
			FunnelChartSelectedItemsCollection newItems,
			FunnelChartSelectedItemsCollection currentItems)
		{
			// The three collections are stored as passed. The setters are internal, so handlers
			// can read them but cannot replace them.
			this.OldItems = oldItems;
			this.NewItems = newItems;
			this.CurrentItems = currentItems;
		}
	}
}
