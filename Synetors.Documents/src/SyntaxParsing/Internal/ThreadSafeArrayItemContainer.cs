using System;
using System.Collections;
using System.Collections.Generic;

namespace Synetors.SyntaxParsing.Internal
{
	/// <summary>
	/// A node of the rope-like tiered array that holds a buffer's lines and a large syntax node's
	/// children. Its children are items (ItemCount 1) or other containers; Length, ItemCount and
	/// BitFlag sum up the children. A container is never changed by an edit: InsertItems,
	/// RemoveItems, ReplaceItem(Block) copy the path to the edited item and return a new
	/// container, so readers of an older version keep seeing their own items. Only FinalizeItems
	/// refreshes the cached sums in place, after placeholder items were filled in.
	/// </summary>
	internal abstract class ThreadSafeArrayItemContainer<T, W> : IThreadSafeArrayItemContainer<T, W>
		where T : class, IThreadSafeArrayItem<T>
		where W : struct
	{
		#region Member Variables

		private readonly T[] _children;
		private readonly Func<T, bool> _bitFlagGetter;
		private int _length;
		private int _itemCount;
		private bool _bitFlag;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// The children are copied, since the tiering helper reuses its list for every container.
		/// bitFlagGetter gives the per-child flag that BitFlag combines; null leaves BitFlag false.
		/// </summary>
		protected ThreadSafeArrayItemContainer(IList<T> children, Func<T, bool> bitFlagGetter)
		{
			_children = new T[children.Count];
			children.CopyTo(_children, 0);
			_bitFlagGetter = bitFlagGetter;

			this.CalculateSums();
		}

		#endregion //Constructor

		#region Properties

		public int Length
		{
			get { return _length; }
		}

		public int ItemCount
		{
			get { return _itemCount; }
		}

		public T ItemToUse
		{
			get { return this as T; }
		}

		public int ChildCount
		{
			get { return _children.Length; }
		}

		/// <summary>
		/// True when the flag is set on any child.
		/// </summary>
		protected bool BitFlag
		{
			get { return _bitFlag; }
		}

		#endregion //Properties

		#region Methods

		#region Read access

		public void AddChildrenTo(List<T> list)
		{
			foreach (T child in _children)
			{
				ThreadSafeArrayItemContainer<T, W> container = child as ThreadSafeArrayItemContainer<T, W>;
				if (container != null)
					container.AddChildrenTo(list);
				else
					list.Add(child);
			}
		}

		public T GetChildAtIndex(int childIndex)
		{
			return _children[childIndex];
		}

		public T[] GetChildren()
		{
			return (T[])_children.Clone();
		}

		public T GetItemAtIndex(int itemIndex)
		{
			int offset, index;
			return this.FindItemByIndex(itemIndex, out index, out offset);
		}

		/// <summary>
		/// Wraps the item at relativeIndex or, when relativeIndex is negative, the item holding
		/// relativeOffset. The overall values are added to the item's position inside this
		/// container. Asking for the position just past the last item gives an empty wrapper.
		/// </summary>
		public W GetItemWrapper(IThreadSafeArray<T, W> tsArray, int relativeIndex, int relativeOffset, int overallIndex, int overallOffset)
		{
			int index, offset;
			T item = relativeIndex >= 0
				? this.FindItemByIndex(relativeIndex, out index, out offset)
				: this.FindItemByOffset(relativeOffset, out index, out offset);

			if (item == null)
				return tsArray.CreateItemWrapper();

			return tsArray.CreateItemWrapper(item, overallOffset + offset, overallIndex + index);
		}

		/// <summary>
		/// The offset of the item's start; an index at or past the end gives the total length.
		/// </summary>
		public int GetOffsetOfItem(int itemIndex)
		{
			int offset = 0;
			ThreadSafeArrayItemContainer<T, W> container = this;

			while (container != null)
			{
				ThreadSafeArrayItemContainer<T, W> next = null;

				foreach (T child in container._children)
				{
					int childItems = child.ItemCount;
					if (itemIndex < childItems)
					{
						next = child as ThreadSafeArrayItemContainer<T, W>;
						if (next == null)
							return offset;

						break;
					}

					itemIndex -= childItems;
					offset += child.Length;
				}

				container = next;
			}

			return offset;
		}

		/// <summary>
		/// The index of the item holding the offset. An offset on the boundary of two items gives
		/// the earlier one, an offset below 1 gives 0 and one past the end gives -1.
		/// </summary>
		public int GetIndexOfOffset(int offset)
		{
			if (offset < 1)
				return 0;

			if (offset > _length)
				return -1;

			int index = 0;
			ThreadSafeArrayItemContainer<T, W> container = this;

			while (container != null)
			{
				ThreadSafeArrayItemContainer<T, W> next = null;

				foreach (T child in container._children)
				{
					int childLength = child.Length;
					if (childLength >= offset)
					{
						next = child as ThreadSafeArrayItemContainer<T, W>;
						if (next == null)
							return index;

						break;
					}

					offset -= childLength;
					index += child.ItemCount;
				}

				if (next == null)
					return -1;

				container = next;
			}

			return -1;
		}

		internal IEnumerable<W> GetItemEnumerable(IThreadSafeArray<T, W> tsArray, int startIndex, bool enumerateBackwards)
		{
			return new ItemEnumerable(this, tsArray, startIndex, enumerateBackwards);
		}

		/// <summary>
		/// Starts on the item at startIndex and walks to the last item, or to the first one when
		/// enumerating backwards.
		/// </summary>
		internal IEnumerator<W> GetItemEnumerator(IThreadSafeArray<T, W> tsArray, int startIndex, bool enumerateBackwards)
		{
			int offset = this.GetOffsetOfItem(startIndex);

			if (enumerateBackwards)
			{
				for (int i = Math.Min(startIndex, _itemCount - 1); i >= 0; i--)
				{
					T item = this.GetItemAtIndex(i);
					if (i < startIndex)
						offset -= item.Length;

					yield return tsArray.CreateItemWrapper(item, offset, i);
				}
			}
			else
			{
				for (int i = Math.Max(startIndex, 0); i < _itemCount; i++)
				{
					T item = this.GetItemAtIndex(i);
					yield return tsArray.CreateItemWrapper(item, offset, i);
					offset += item.Length;
				}
			}
		}

		private T FindItemByIndex(int itemIndex, out int index, out int offset)
		{
			index = 0;
			offset = 0;

			if (itemIndex < 0 || itemIndex >= _itemCount)
				return null;

			ThreadSafeArrayItemContainer<T, W> container = this;

			while (true)
			{
				ThreadSafeArrayItemContainer<T, W> next = null;

				foreach (T child in container._children)
				{
					int childItems = child.ItemCount;
					if (itemIndex < childItems)
					{
						next = child as ThreadSafeArrayItemContainer<T, W>;
						if (next == null)
							return child;

						break;
					}

					itemIndex -= childItems;
					index += childItems;
					offset += child.Length;
				}

				if (next == null)
					return null;

				container = next;
			}
		}

		private T FindItemByOffset(int charOffset, out int index, out int offset)
		{
			index = 0;
			offset = 0;

			if (charOffset < 0 || charOffset >= _length)
				return null;

			ThreadSafeArrayItemContainer<T, W> container = this;

			while (true)
			{
				ThreadSafeArrayItemContainer<T, W> next = null;

				foreach (T child in container._children)
				{
					int childLength = child.Length;
					if (charOffset < childLength)
					{
						next = child as ThreadSafeArrayItemContainer<T, W>;
						if (next == null)
							return child;

						break;
					}

					charOffset -= childLength;
					index += child.ItemCount;
					offset += childLength;
				}

				if (next == null)
					return null;

				container = next;
			}
		}

		#endregion //Read access

		#region Edits (each returns a new container)

		/// <summary>
		/// Inserts the items before the item at index (at the end when index equals ItemCount).
		/// A container that grows to twice the load factor is split into a tier of smaller
		/// containers. depthCreated is raised to the depth of the edited path, which the caller
		/// compares with RequiresRebalancing.
		/// </summary>
		internal T InsertItems(IThreadSafeArray<T, W> tsArray, int index, T[] items, ref int depthCreated)
		{
			return this.InsertItems(tsArray, index, items, 1, ref depthCreated);
		}

		private T InsertItems(IThreadSafeArray<T, W> tsArray, int index, T[] items, int depth, ref int depthCreated)
		{
			List<T> children = new List<T>(_children);
			int position = children.Count;

			for (int i = 0; i < children.Count; i++)
			{
				T child = children[i];
				int childItems = child.ItemCount;
				ThreadSafeArrayItemContainer<T, W> container = child as ThreadSafeArrayItemContainer<T, W>;

				// Items go into a container child when the index falls inside it, or just past
				// its end when it is the last child.
				if (container != null && (index < childItems || (index == childItems && i == children.Count - 1)))
				{
					children[i] = container.InsertItems(tsArray, index, items, depth + 1, ref depthCreated);
					return this.CreateContainer(tsArray, children, depth, ref depthCreated);
				}

				if (index < childItems)
				{
					position = i;
					break;
				}

				index -= childItems;
			}

			children.InsertRange(position, items);
			return this.CreateContainer(tsArray, children, depth, ref depthCreated);
		}

		/// <summary>
		/// Removes count items from index. removedItems, when given, receives them in order;
		/// depth is the level of this container below the one the caller started from.
		/// </summary>
		internal T RemoveItems(IThreadSafeArray<T, W> tsArray, List<T> removedItems, int depth, int index, int count)
		{
			List<T> children = new List<T>(_children.Length);

			foreach (T child in _children)
			{
				int childItems = child.ItemCount;

				if (count <= 0 || index >= childItems)
				{
					children.Add(child);
					index -= childItems;
					continue;
				}

				ThreadSafeArrayItemContainer<T, W> container = child as ThreadSafeArrayItemContainer<T, W>;
				int removeHere = Math.Min(count, childItems - index);

				if (container != null && removeHere < childItems)
				{
					T rest = container.RemoveItems(tsArray, removedItems, depth + 1, index, removeHere);
					if (rest.ItemCount > 0)
						children.Add(rest);
				}
				else if (container != null)
				{
					if (removedItems != null)
						container.AddChildrenTo(removedItems);
				}
				else if (removedItems != null)
					removedItems.Add(child);

				count -= removeHere;
				index = 0;
			}

			return tsArray.CreateItemContainer(children);
		}

		internal T ReplaceItem(IThreadSafeArray<T, W> tsArray, int index, T newItem)
		{
			int depthCreated = 0;
			return this.ReplaceItemBlock(tsArray, index, new T[] { newItem }, ref depthCreated);
		}

		/// <summary>
		/// Replaces as many items as newItems holds, starting at index.
		/// </summary>
		internal T ReplaceItemBlock(IThreadSafeArray<T, W> tsArray, int index, T[] newItems, ref int depthCreated)
		{
			T[] children = (T[])_children.Clone();
			int itemIndex = 0;

			for (int i = 0; i < children.Length && itemIndex < newItems.Length; i++)
			{
				T child = children[i];
				int childItems = child.ItemCount;

				if (index < childItems)
				{
					ThreadSafeArrayItemContainer<T, W> container = child as ThreadSafeArrayItemContainer<T, W>;
					int replaceHere = Math.Min(newItems.Length - itemIndex, childItems - index);

					if (container != null)
					{
						T[] part = new T[replaceHere];
						Array.Copy(newItems, itemIndex, part, 0, replaceHere);
						children[i] = container.ReplaceItemBlock(tsArray, index, part, ref depthCreated);
					}
					else
						children[i] = newItems[itemIndex];

					itemIndex += replaceHere;
					index = 0;
				}
				else
					index -= childItems;
			}

			return tsArray.CreateItemContainer(children);
		}

		/// <summary>
		/// Builds a new, evenly tiered root over all the items.
		/// </summary>
		internal T CreateRebalancedRoot(IThreadSafeArray<T, W> tsArray)
		{
			List<T> items = new List<T>(_itemCount);
			this.AddChildrenTo(items);

			int depthCreated = 0;
			return tsArray.CreateItemContainer(tsArray.CreateItemContainerTiers(items, ref depthCreated));
		}

		private T CreateContainer(IThreadSafeArray<T, W> tsArray, List<T> children, int depth, ref int depthCreated)
		{
			int tiers = 0;
			IList<T> tiered = children.Count >= tsArray.LoadFactor * 2
				? tsArray.CreateItemContainerTiers(children, ref tiers)
				: children;

			depthCreated = Math.Max(depthCreated, depth + tiers);
			return tsArray.CreateItemContainer(tiered);
		}

		#endregion //Edits (each returns a new container)

		#region FinalizeItems

		/// <summary>
		/// Refreshes, in place, the sums of the containers that hold the items at the one-based
		/// positions fromIndex through thruIndex, after those (placeholder) items were filled in.
		/// </summary>
		internal void FinalizeItems(int fromIndex, int thruIndex)
		{
			int position = 1;

			foreach (T child in _children)
			{
				int childItems = child.ItemCount;
				ThreadSafeArrayItemContainer<T, W> container = child as ThreadSafeArrayItemContainer<T, W>;

				if (container != null && position <= thruIndex && position + childItems > fromIndex)
					container.FinalizeItems(fromIndex - position + 1, thruIndex - position + 1);

				position += childItems;
			}

			this.CalculateSums();
			this.OnItemsFinalized(fromIndex, thruIndex);
		}

		protected virtual void OnItemsFinalized(int fromIndex, int thruIndex)
		{
		}

		private void CalculateSums()
		{
			int length = 0, itemCount = 0;
			bool bitFlag = false;

			foreach (T child in _children)
			{
				length += child.Length;
				itemCount += child.ItemCount;

				if (!bitFlag && _bitFlagGetter != null)
					bitFlag = _bitFlagGetter(child);
			}

			_length = length;
			_itemCount = itemCount;
			_bitFlag = bitFlag;
		}

		#endregion //FinalizeItems

		#endregion //Methods

		#region ItemEnumerable

		private class ItemEnumerable : IEnumerable<W>
		{
			private readonly ThreadSafeArrayItemContainer<T, W> _container;
			private readonly IThreadSafeArray<T, W> _tsArray;
			private readonly int _startIndex;
			private readonly bool _enumerateBackwards;

			internal ItemEnumerable(ThreadSafeArrayItemContainer<T, W> container, IThreadSafeArray<T, W> tsArray, int startIndex, bool enumerateBackwards)
			{
				_container = container;
				_tsArray = tsArray;
				_startIndex = startIndex;
				_enumerateBackwards = enumerateBackwards;
			}

			public IEnumerator<W> GetEnumerator()
			{
				return _container.GetItemEnumerator(_tsArray, _startIndex, _enumerateBackwards);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}

		#endregion //ItemEnumerable
	}
}
