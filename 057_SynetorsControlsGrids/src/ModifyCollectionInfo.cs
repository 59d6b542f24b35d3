/*
 * A plain mutable record of one collection change: the target PivotPartType, the index, the action
 * and the affected items.
 */
using System.Collections.ObjectModel;

namespace Synetors.Controls.Grids
{
	public class ModifyCollectionInfo
	{
		public int Index { get; set; }


		public PivotPartType PivotPartType { get; set; }


		public NeedChangeAction ChangeAction { get; set; }


		private Collection<object> _items;
		public System.Collections.Generic.ICollection<object> Items
		{
			get
			{
				// Items is created on first read, so it is never null.
				if (_items == null)
				{
					_items = new Collection<object>();
				}
				return _items;
			}
		}
	}
}
