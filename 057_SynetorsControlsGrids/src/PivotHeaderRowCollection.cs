using System;
using Synetors.Collections;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// A collection of <see cref="PivotHeaderRow"/> instances.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// A collection containing <see cref="PivotHeaderRow"/> instances which describe the row headers for 
	/// each row within the <see cref="XamPivotGrid"/>'s data layout area. Missing items are created on demand.
	/// </para>
	/// </remarks>
	public class PivotHeaderRowCollection : CollectionBase<PivotHeaderRow>
	{
		/// <summary>
		/// Layout handed to every row this collection creates on demand.
		/// </summary>
		private readonly PivotGridLayout _owner;
		/// <summary>
		/// Creates a new instance of the <see cref="PivotHeaderRowCollection"/> class.
		/// </summary>
		/// <param name="owner">The <see cref="PivotGridLayout"/> that owns this collection.</param>
		public PivotHeaderRowCollection(PivotGridLayout owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// Returns the instance at the specified position.
		/// </summary>
		/// <param name="index">The index of the instance to return.</param>
		/// <returns>The <see cref="PivotHeaderRow"/> instance at the specified index.</returns>
		protected override PivotHeaderRow GetItem(int index)
		{
			// A missing slot yields null, and a new row is created and stored at that index so
			// later reads return the same instance.
			var item = base.GetItem(index);
			if (item == null)
			{
				var newItem = new PivotHeaderRow(_owner);
				newItem.Index = index;

				// Added silently so creating rows on read raises no collection-changed
				// notification.
				this.AddItemSilently(index, newItem);
				return newItem;
			}
			// The index is reassigned on every read so it follows the item's current position
			// after inserts or removals.
			item.Index = index;

			return item;
		}
	}
}
