using System;
using System.Collections.ObjectModel;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a collection of selected items. 
	/// </summary>
	/// <remarks>If you merely need to get the list of selected items, you should use the 
	/// <see cref="SeriesViewer.GetSelection"/> method or <see cref="XamDataChart.SelectedItems"/> 
	/// property rather than instantiating a new `ChartSelectedItemCollection`.</remarks>
    [System.Runtime.CompilerServices.TSWidgetAttribute]
    [System.Runtime.CompilerServices.JAVAWidgetAttribute]
    [System.Runtime.CompilerServices.HybridJavaWidgetAttribute]
	public class ChartSelectedItemCollection : ObservableCollection<ChartSelection>
	{
		/// <summary>
		/// Occurs when the collection is about to reset.
		/// Workaround for a bug in ObservableCollection that causes
		/// the collection to reset after the event and the event invokation
		/// resets again when there are no more items.
		/// </summary>
		public event EventHandler<EventArgs> CollectionResetting;

        /// <summary>
        /// Initializes a new instance of the <see cref="Synetors.Controls.Charts.ChartSelectedItemCollection"/> class.
        /// </summary>
		public ChartSelectedItemCollection()
		{
		}

		/// <summary>
		/// Clears all items from the collection.
		/// </summary>
		protected override void ClearItems()
		{
			// Raised before the base call so handlers still see the items about to be cleared.
			if (CollectionResetting != null)
			{
				// Handlers receive null rather than EventArgs.Empty.
				CollectionResetting(this, null);
			}

			base.ClearItems();
		}
	}
}
