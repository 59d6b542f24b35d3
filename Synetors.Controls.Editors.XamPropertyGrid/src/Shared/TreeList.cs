using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Synetors.Documents.RichText
{
	/// <summary>
	/// A list kept as a binary tree in list order, so that every node can carry aggregate
	/// information about its subtree (at least the item count, which gives indexed access in
	/// logarithmic time). Derived lists add their own aggregates through the node overrides.
	/// Items are appended as leaves; a tree that grows too deep, and any removal, rebuilds it
	/// balanced.
	/// </summary>
	internal abstract class TreeList<TNode, TItem> : IList<TItem>
		where TNode : TreeList<TNode, TItem>.Node, new()
	{
		#region Node

		internal class Node
		{
			internal TNode _left;
			internal TNode _right;
			internal TItem _item;
			internal int _count;

			internal virtual TNode Parent { get; set; }

			/// <summary>
			/// Adds a subtree that now lies below this node to this node's aggregates.
			/// </summary>
			internal virtual void Aggregate_Insert(TNode node)
			{
				_count += node._count;
			}

			/// <summary>
			/// Takes a subtree that no longer lies below this node out of this node's aggregates.
			/// </summary>
			internal virtual void Aggregate_Remove(TNode node)
			{
				_count -= node._count;
			}

			/// <summary>
			/// Computes this node's aggregates from its item and its children's aggregates.
			/// </summary>
			internal virtual void InitializeAggregateInfo()
			{
				_count = 1 + (_left != null ? _left._count : 0) + (_right != null ? _right._count : 0);
			}
		}

		#endregion // Node

		protected TNode _root;

		#region Overridables

		/// <summary>
		/// Whether nodes keep their parent, which lets an item's index be found from its node.
		/// </summary>
		protected virtual bool NodeHasParentOverride
		{
			get { return false; }
		}

		/// <summary>
		/// Whether items remember the node that holds them (<see cref="GetItemNode"/>, <see cref="SetItemNode"/>).
		/// </summary>
		protected virtual bool TrackNodesOnItemsOverride
		{
			get { return false; }
		}

		protected virtual TNode GetItemNode(TItem item)
		{
			return null;
		}

		protected virtual void SetItemNode(TItem item, TNode node)
		{
		}

		protected virtual void NotifyCollectionChanged(NotifyCollectionChangedEventArgs args)
		{
		}

		#endregion // Overridables

		#region Aggregates

		/// <summary>
		/// Recomputes the aggregates of the node and of every node above it.
		/// </summary>
		internal void InvalidateAggregateInfo(TNode node)
		{
			for (TNode n = node; n != null; n = n.Parent)
				n.InitializeAggregateInfo();
		}

		internal void InvalidateAggregateInfoOnAllNodes()
		{
			InitializeSubtree(_root);
		}

		private static void InitializeSubtree(TNode node)
		{
			if (node == null)
				return;

			InitializeSubtree(node._left);
			InitializeSubtree(node._right);
			node.InitializeAggregateInfo();
		}

		#endregion // Aggregates

		#region IList<TItem>

		public int Count
		{
			get { return _root != null ? _root._count : 0; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public TItem this[int index]
		{
			get { return this.GetNode(index)._item; }
			set
			{
				TNode node = this.GetNode(index);
				TItem oldItem = node._item;
				this.SetNodeItem(node, value, oldItem);
				this.InvalidateAggregateInfo(node);
				this.NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldItem, index));
			}
		}

		public int IndexOf(TItem item)
		{
			if (this.NodeHasParentOverride && this.TrackNodesOnItemsOverride)
			{
				TNode node = item != null ? this.GetItemNode(item) : null;
				if (node == null)
					return -1;

				int index = SubtreeCount(node._left);
				TNode n = node;
				for (TNode p = n.Parent; p != null; n = p, p = p.Parent)
				{
					if (n == p._right)
						index += SubtreeCount(p._left) + 1;
				}

				// A node of another list does not lead up to this root.
				return n == _root ? index : -1;
			}

			int i = 0;
			foreach (TItem existing in this)
			{
				if (EqualityComparer<TItem>.Default.Equals(existing, item))
					return i;

				i++;
			}

			return -1;
		}

		public bool Contains(TItem item)
		{
			return this.IndexOf(item) >= 0;
		}

		public void Add(TItem item)
		{
			this.Insert(this.Count, item);
		}

		public void Insert(int index, TItem item)
		{
			if (index < 0 || index > this.Count)
				throw new ArgumentOutOfRangeException("index");

			TNode node = new TNode();
			this.SetNodeItem(node, item, default(TItem));
			node.InitializeAggregateInfo();

			if (_root == null)
			{
				_root = node;
			}
			else
			{
				// The new item goes before the item now at the index: as that node's left child,
				// or after the last item of its left subtree. At the end it follows the last item.
				TNode parent;
				bool asLeft;
				if (index == this.Count)
				{
					parent = Last(_root);
					asLeft = false;
				}
				else
				{
					TNode next = this.GetNode(index);
					asLeft = next._left == null;
					parent = asLeft ? next : Last(next._left);
				}

				if (asLeft)
					parent._left = node;
				else
					parent._right = node;

				node.Parent = parent;
				int depth = 1;
				for (TNode p = parent; p != null; p = p.Parent, depth++)
					p.Aggregate_Insert(node);

				if (depth > 2 * Math.Log(this.Count + 1, 2) + 2)
					this.Rebuild(this.ToList());
			}

			this.NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
		}

		public void InsertRange(int index, IEnumerable<TItem> items)
		{
			if (index < 0 || index > this.Count)
				throw new ArgumentOutOfRangeException("index");

			List<TItem> list = this.ToList();
			List<TItem> inserted = new List<TItem>(items);
			list.InsertRange(index, inserted);
			this.Rebuild(list);
			this.NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, inserted, index));
		}

		public bool Remove(TItem item)
		{
			int index = this.IndexOf(item);
			if (index < 0)
				return false;

			this.RemoveAt(index);
			return true;
		}

		public void RemoveAt(int index)
		{
			this.RemoveRange(index, 1);
		}

		public void RemoveRange(int index, int count)
		{
			if (index < 0 || count < 0 || index + count > this.Count)
				throw new ArgumentOutOfRangeException("index");

			List<TItem> list = this.ToList();
			List<TItem> removed = list.GetRange(index, count);
			list.RemoveRange(index, count);
			foreach (TItem item in removed)
				this.SetItemNode(item, null);

			this.Rebuild(list);
			this.NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed, index));
		}

		public void Clear()
		{
			foreach (TItem item in this)
				this.SetItemNode(item, null);

			_root = null;
			this.NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public void CopyTo(TItem[] array, int arrayIndex)
		{
			foreach (TItem item in this)
				array[arrayIndex++] = item;
		}

		public IEnumerator<TItem> GetEnumerator()
		{
			// In order, without recursion.
			Stack<TNode> pending = new Stack<TNode>();
			TNode node = _root;
			while (node != null || pending.Count > 0)
			{
				for (; node != null; node = node._left)
					pending.Push(node);

				node = pending.Pop();
				yield return node._item;
				node = node._right;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion // IList<TItem>

		#region Private

		private static int SubtreeCount(TNode node)
		{
			return node != null ? node._count : 0;
		}

		private static TNode Last(TNode node)
		{
			while (node._right != null)
				node = node._right;

			return node;
		}

		private TNode GetNode(int index)
		{
			if (index < 0 || index >= this.Count)
				throw new ArgumentOutOfRangeException("index");

			TNode node = _root;
			while (true)
			{
				int left = SubtreeCount(node._left);
				if (index < left)
				{
					node = node._left;
				}
				else if (index == left)
				{
					return node;
				}
				else
				{
					index -= left + 1;
					node = node._right;
				}
			}
		}

		private void SetNodeItem(TNode node, TItem item, TItem oldItem)
		{
			if (oldItem != null)
				this.SetItemNode(oldItem, null);

			node._item = item;
			if (item != null)
				this.SetItemNode(item, node);
		}

		private List<TItem> ToList()
		{
			return new List<TItem>(this);
		}

		/// <summary>
		/// Replaces the tree with a balanced one holding the items in order.
		/// </summary>
		private void Rebuild(List<TItem> items)
		{
			_root = this.Build(items, 0, items.Count - 1, null);
		}

		private TNode Build(List<TItem> items, int first, int last, TNode parent)
		{
			if (first > last)
				return null;

			int middle = (first + last) / 2;
			TNode node = new TNode();
			node.Parent = parent;
			this.SetNodeItem(node, items[middle], default(TItem));
			node._left = this.Build(items, first, middle - 1, node);
			node._right = this.Build(items, middle + 1, last, node);
			node.InitializeAggregateInfo();
			return node;
		}

		#endregion // Private
	}
}
