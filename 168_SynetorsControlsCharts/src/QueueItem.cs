/*
 * Bundles a data item with its index and parent TreemapNodeInfo as one value type, so assignment
 * copies all three fields together.
 */
namespace Synetors.Controls.Charts
{
	internal struct QueueItem
	{
		private object _item;
		internal object Item
		{
			get { return _item; }
			set { _item = value; }
		}

		private int _itemIndex;
		internal int ItemIndex
		{
			get { return _itemIndex; }
			set { _itemIndex = value; }
		}

		private TreemapNodeInfo _parent;
		internal TreemapNodeInfo Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
	}
}
