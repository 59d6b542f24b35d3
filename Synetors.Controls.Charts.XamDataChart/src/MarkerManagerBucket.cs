using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using Synetors.Collections;
using System.ComponentModel;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Helper class used to keep track of markers that are avaliable to be used
	/// one of these managers is needed for each series.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class MarkerManagerBucket
	{
		/// <summary>
		/// Both lists are created on first access, so Items and PriorityItems never return null.
		/// </summary>
		private List<Int32> _items;
		private List<Int32> _priorityItems;

		/// <summary>
		/// Gets the list of items that are available, these indexes are interpreted as indexes into
		/// the pool associated with each manager.
		/// </summary>
		public List<Int32> Items
		{
			get
			{
				if (this._items == null)
				{
					this._items = new List<int>();
				}
				return this._items;
			}
		}

		/// <summary>
		/// Gets a list items that should be used first.
		/// </summary>
		public List<Int32> PriorityItems
		{
			get
			{
				if (this._priorityItems == null)
				{
					this._priorityItems = new List<int>();
				}
				return this._priorityItems;
			}
		}

		/// <summary>
		/// Gets an item from the appropriate list
		/// </summary>
		/// <param name="wasPriority">will be true if the item came from the PriorityItems,
		/// false if it orginated from the Items list.</param>
		public int GetItem(out bool wasPriority)
		{
			// Priority indexes are always handed out before ordinary ones. Each list acts as a
			// stack, so the last index added is returned first. Check IsEmpty before calling: on
			// an empty bucket, indexing Items at -1 throws.
			if (this.PriorityItems.Count > 0)
			{
				int i = this.PriorityItems[this.PriorityItems.Count - 1];
				this.PriorityItems.RemoveAt(this.PriorityItems.Count - 1);
				wasPriority = true;
				return i;
			}
			else
			{
				int i = this.Items[this.Items.Count - 1];
				this.Items.RemoveAt(this.Items.Count - 1);
				wasPriority = false;
				return i;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the manager still has any available markers.
		/// </summary>
		public bool IsEmpty
		{
			get { return (this.Items.Count == 0 && this.PriorityItems.Count == 0); }
		}
	}

}
