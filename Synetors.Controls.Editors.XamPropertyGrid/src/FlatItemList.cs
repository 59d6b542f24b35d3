using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Editors
{
	internal class FlatItemList : Documents.RichText.TreeList<FlatItemList.PropertyGridItemNode, PropertyGridItem>
	{
		#region PropertyGridCategoryItemComparer

		internal class PropertyGridCategoryItemComparer : System.Collections.Generic.IComparer<PropertyGridCategoryItem>
		{
			#region IComparer<PropertyGridCategoryItem> Members

			public int Compare( PropertyGridCategoryItem x, PropertyGridCategoryItem y )
			{
				return x.SortOrder != y.SortOrder
					? ( x.SortOrder - y.SortOrder )
					: string.Compare( x.DisplayName, y.DisplayName, false ); // Name is a localized string. This is a display string not a stored key string.
			}

			#endregion IComparer<PropertyGridCategoryItem> Members
		}

		#endregion PropertyGridCategoryItemComparer

		#region PropertyGridPropertyItemComparer

		internal class PropertyGridPropertyItemComparer : System.Collections.Generic.IComparer<PropertyGridPropertyItem>
		{
			#region IComparer<PropertyGridItem> Members
			#region Compare

			public int Compare( PropertyGridPropertyItem x, PropertyGridPropertyItem y )
			{
				return x.SortOrder != y.SortOrder
					? ( x.SortOrder - y.SortOrder )
					: string.Compare( x.DisplayName, y.DisplayName, false ); // Name is a localized string. This is a display string not a stored key string.
			}

			#endregion Compare
			#endregion IComparer<PropertyGridItem> Members
		}

		#endregion PropertyGridPropertyItemComparer

		#region Member Variables

		private bool _notificationsSuspended;

		#endregion Member Variables
		#region Constructor
		internal FlatItemList( XamPropertyGrid propertyGrid )
			: base()
		{
			CoreUtilities.ValidateNotNull( propertyGrid, "propertyGrid" );

			this.PropertyGrid = propertyGrid;
		}

		#endregion Constructor
		#region Base class overrides

		protected override bool NodeHasParentOverride
		{
			get { return true; }
		}

		protected override bool TrackNodesOnItemsOverride
		{
			get { return true; }
		}

		protected override FlatItemList.PropertyGridItemNode GetItemNode( PropertyGridItem item )
		{
			return item.ParentTreeListNode;
		}

		protected override void NotifyCollectionChanged( NotifyCollectionChangedEventArgs args )
		{
			if ( _notificationsSuspended )
				return;

			RaiseCollectionChanged( args );
		}

		protected override void SetItemNode( PropertyGridItem item, FlatItemList.PropertyGridItemNode parentNode )
		{
			item.ParentTreeListNode = parentNode;
		}

		#endregion // Base class overrides
		#region Internal Properties

		internal XamPropertyGrid PropertyGrid
		{
			get;
			set;
		}

		internal double TotalDisplayableActualItemHeight
		{
			get { return null == _root ? 0.0 : _root.TotalDisplayableItemActualHeight; }
		}

		internal double TotalDisplayableItemHeight
		{
			get { return null == _root ? 0.0 : _root.TotalDisplayableItemHeight; }
		}

		internal int TotalDisplayableItemsThatAreVisible
		{
			get { return ( null == _root ) ? 0 : _root.TotalDisplayableItems; }
		}

		internal int TotalDisplayableItemsWithActualHeight
		{
			get { return ( null == _root ) ? 0 : _root.TotalDisplayableItemsWithActualHeight; }
		}

		#endregion Internal Properties
		#region Internal Methods

		internal void ApplyItemFilters( Synetors.Windows.Controls.ICondition filterCondition, bool raiseChangeNotification = true )
		{
			foreach ( var item in this )
			{
				item.ApplyFilterCondition( filterCondition );
			}

			// After applying the filter condition, determine if any category items need to be hidden
			// because of all their descendents are hidden because of that filter condition.
			foreach ( var categoryItem in this )
			{
				var catItem = categoryItem as PropertyGridCategoryItem;
				if ( catItem != null )
				{
					// Since the category items are stored in their own flat list while having
					// their descendent items in another flat list, the isIndented filter will
					// not hide the category when it should, so we need to check for any descendents
					// that are not hidden.
					var foundADescendentNotHidden = false;

					foreach ( var descendent in this )
					{
						var propItem = descendent as PropertyGridPropertyItem;

						if ( propItem != null
							&& !propItem.IsFilteredOut
							&& propItem.NestingLevel == 0
							&& propItem.CategoryName == catItem.DisplayName )
						{
							foundADescendentNotHidden = true;
							break;
						}
					}

					catItem.IsFilteredOut = !foundADescendentNotHidden;
				}
			}

			this.InvalidateAggregateInfoOnAllNodes();

			if ( raiseChangeNotification )
			{
				//// With this specialized collection changed arguments, the control knows to reset the list,
				//// but try to avoid collapsing the root item(s) if there were any, attempting to retain the expansion state.
				this.RaiseCollectionChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Move,
																				   this[ 0 ],
																				   0,
																				   0 ) );
			}
		}

		internal void BeginUpdate()
		{
			if ( _notificationsSuspended ) // Don't allow stacking of BeginUpdates.
				return;

			_notificationsSuspended = true;
		}

		internal void ClearAndDisposeItems()
		{
			// Dispose of all the items, so they can unhook from whatever needs unhooking.
			// If we don't do this, all the custom editor's will still be listening
			// to the changes on the SourceObject and causing errors when the new item list
			// is populated because there will be two item/editor instances listening to changes
			// on the source object, such as for itom visibility.  This will cause issues.
			foreach ( var item in this )
			{
				item.Dispose();
			}

			this.Clear();
		}

		internal void EndUpdate( NotifyCollectionChangedEventArgs args = null )
		{
			if ( false == _notificationsSuspended )
				return;

			_notificationsSuspended = false;

			// Ensure filters are taken into consideration before raising the changed notification which causes things to get rebuilt.
			this.ApplyItemFilters( PropertyGrid.ItemFiltersResolved, false );

			if ( args == null )
			{
				args = new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset );
			}

			this.RaiseCollectionChanged( args );
		}

		internal PropertyGridPropertyItem FindPropertyItem( object sourceObject, string propertyName )
		{
			if ( sourceObject == null || string.IsNullOrEmpty( propertyName ) )
				return null;

			for ( int i = 0; i < this.Count; i++ )
			{
				var propertyItem = this[ i ] as PropertyGridPropertyItem;
				if ( propertyItem != null && propertyItem.IsDisplayableResolved && propertyItem.SourceObject == sourceObject && propertyItem.PropertyName == propertyName )
				{
					// We found the displayed item for the supplied source object and property name.
					return propertyItem;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the next or previous item from the provided item, if it exists.
		/// </summary>
		internal PropertyGridItem GetAdjacentItem( bool previousItem, PropertyGridItem relativeToItem, bool adjacentItemMustBeDisplayable = true, ItemType? itemType = null )
		{
			var myIndex = IndexOf( relativeToItem );
			var index = previousItem
				? --myIndex
				: ++myIndex;

			var min = 0;
			var max = this.Count - 1;
			var increment = previousItem
				? -1
				: 1;

			for ( var i = index;
				  i >= min && i <= max;
				  i += increment )
			{
				var item = this[ i ];

				if ( itemType.HasValue
					&& item.ItemType != itemType.Value )
				{
					continue;
				}

				if ( adjacentItemMustBeDisplayable )
				{
					if ( item.IsDisplayableResolved )
						return item;
				}
				else
					return item;
			}

			return null;
		}

		internal PropertyGridItem GetFirstOrLastDisplayableItem( bool first )
		{
			var index = first
				? 0
				: this.Count - 1;

			var min = 0;
			var max = this.Count - 1;
			var increment = first
				? 1
				: -1;

			for ( var i = index;
				  i >= min && i <= max;
				  i += increment )
			{
				var item = this[ i ];

				if ( item.IsDisplayableResolved )
					return item;
			}

			return null;
		}

		internal bool GetHasDisplayableItems()
		{
			foreach ( var item in this )
			{
				if ( item.IsDisplayableResolved )
					return true;
			}

			return false;
		}

		internal double GetOverallVerticalOffsetThatPositionsItemAtBottom( PropertyGridItem targetItem,
																		   double? verticalOffsetOfItem,
																		   double viewportHeight )
		{
			// Use the supplied argument if possible, so avoid having to do recursion over and over.
			// Only do this if we know we need this method's return value.
			var verticalOffsetOfItemResolved = verticalOffsetOfItem.HasValue
				? verticalOffsetOfItem.Value
				: this.GetVerticalOffsetOfItem( targetItem );

			var totalHeightToReachBottom = verticalOffsetOfItemResolved + targetItem.Height;

			return totalHeightToReachBottom - viewportHeight;
		}

		internal double GetOverallVerticalOffsetThatPositionsItemAtTop( PropertyGridItem targetItem )
		{
			return this.GetVerticalOffsetOfItem( targetItem );
		}

		internal double GetVerticalOffsetOfItem( PropertyGridItem item )
		{
			var node = item.ParentTreeListNode;

			return GetVerticalOffsetOfItemHelper( node );
		}

		internal double GetVerticalOffsetOfItemHelper( FlatItemList.PropertyGridItemNode n )
		{
			if ( null == n )
			{
				return 0.0;
			}

			// Internal nodes store the total height of all items in their left subtree.
			double offset = n.LeftTotalDisplayableItemHeight;

			// Walk up the tree...
			do
			{
				FlatItemList.PropertyGridItemNode p = n.Parent;

				// If Parent is not null...
				if ( null != p )
				{
					// If our node is the Parents right node...
					if ( n == p._right )
					{
						// Add the heights of the Parent node and its left subtree to our height.
						offset += p.LeftTotalDisplayableItemHeight + p.DisplayableItemHeight;
					}
					else if ( n != p._left )
					{
						return 0.0;
					}
				}
				else if ( _root != n )
				{
					return 0.0;
				}

				n = p;
			} while ( null != n );

			return offset;
		}

		/// <summary>
		/// Inserts the supplied collection of items into this collection, after the item that is already in this collection.
		/// </summary>
		/// <param name="item">The item to find in this collection - after this item, the <paramref name="items"/> will be inserted.</param>
		/// <param name="items">The collection of items to insert after the item that has already been inserted into this collection.</param>
		/// <param name="nestingLevel">The nesting level of all the children provided in the collection.</param>
		/// <returns>True if the item was found, otherwise false.</returns>
		internal bool InsertItemsAfterItem( PropertyGridPropertyItem item, IEnumerable<PropertyGridPropertyItem> items, int nestingLevel )
		{
			var indexOfItem = this.IndexOf( item );

			if ( indexOfItem != -1 )
			{
				this.BeginUpdate();

				try
				{
					this.InsertRange( indexOfItem + 1, items );

					var propertyGrid = this.PropertyGrid;
					var panel = propertyGrid.ItemLayoutPanel;
					var estimatedHeight = null != panel
											  ? panel.EstimatedItemHeight
											  : 30.0;

					foreach ( var childItem in items )
					{
						this.InitializePropertyItem( childItem, estimatedHeight, nestingLevel, propertyGrid );

						// Setups up the aggregate info for the newly inserted subtree.
						this.InvalidateAggregateInfo( childItem.TreeListNode );
					}
				}
				finally
				{
					var args = new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Move,
																	 this[ 0 ],
																	 0,
																	 0 );

					this.EndUpdate( args );
				}

				return true;
			}

			return false;
		}

		internal void PopulateFromGeneratedItems( List<PropertyGridItem> generatedItemList,
												  bool generatedPropertyItemsAreNew )
		{
			this.BeginUpdate();

			try
			{
				var propertyGrid = this.PropertyGrid;

				if ( generatedPropertyItemsAreNew )
				{
					this.ClearAndDisposeItems();
				}
				else
				{
					this.Clear();
				}

				if ( generatedItemList == null || generatedItemList.Count < 1 )
					return;

				var panel = propertyGrid.ItemLayoutPanel;
				var estimatedHeight = null != panel
										? panel.EstimatedItemHeight
										: 30.0;

				// Since the category items are held in their own list in the XamPropertyGrid,
				// The first item will be a category item if the items are grouped into categories.
				if ( generatedItemList[ 0 ] is PropertyGridCategoryItem )
				{
					foreach ( PropertyGridCategoryItem categoryItem in generatedItemList )
					{
						// Setup all category items - the child property items will get setup below.
						this.InitializeCategoryItem( categoryItem,
													 estimatedHeight,
													 0,
													 propertyGrid,
													 null,
													 true,
													 true );

						// Add all the category items to the item list.
						this.Add( categoryItem );

						// Sort the child items.
						categoryItem.ChildrenInternal.Sort( propertyGrid.PropertySortComparerResolved );

						// Now add all the child properties.
						this.AddPropertyItems( categoryItem.Children, estimatedHeight, propertyGrid, categoryItem );
					}
				}
				else
				{
					// If the items are not grouped, then simply set them all up, add them, and then process their children if necessary.
					this.AddPropertyItems( generatedItemList, estimatedHeight, propertyGrid, null );
				}
			}
			finally
			{
				// Indicates the control needs to refresh the item list, probably, and does not need to attempt to retain the item expansion state.
				this.EndUpdate();
			}
		}

		internal bool RemoveItemsAfterItem( PropertyGridPropertyItem item, int totalToRemove )
		{
			// Don't bother doing anything if there are no items to remove.
			if ( totalToRemove == 0 )
				return false;

			if ( item == null )
				return false;

			var index = IndexOf( item );

			if ( index != -1 )
			{
				this.BeginUpdate();

				try
				{
					RemoveRange( index + 1, totalToRemove );

					// Insures that the next invocation of TotalNodesWithActualHeight, CurrentVerticalOffset,
					// or other getter that uses the aggregate info doesn't crash because of unexpected
					// aggregate info being in the nodes.
					this.InvalidateAggregateInfoOnAllNodes();
				}
				finally
				{
					var args = new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Move,
																	 this[ 0 ],
																	 0,
																	 0 );

					this.EndUpdate( args );
				}

				return true;
			}

			return false;
		}

		#endregion Internal Methods
		#region Private Methods

		private void AddChildItemsIfNecessary( PropertyGridPropertyItem propertyItem )
		{
			if ( propertyItem.IsExpandableResolved && propertyItem.IsExpanded && propertyItem.HasChildren )
			{
				var propertyGrid = this.PropertyGrid;
				var panel = propertyGrid.ItemLayoutPanel;
				var estimatedHeight = null != panel
										? panel.EstimatedItemHeight
										: 30.0;

				foreach ( var childPropertyItem in propertyItem.Children )
				{
					this.InitializePropertyItem( childPropertyItem, estimatedHeight, propertyItem.NestingLevel + 1, propertyGrid );

					this.Add( childPropertyItem );

					// Recursion alert.
					AddChildItemsIfNecessary( childPropertyItem );
				}
			}
		}

		/// <summary>
		/// Adds the supplied items to this collection while also calling Initialize on them.
		/// And inserting any child property items if necessary.  The only reason categoryItem
		/// is passed is so the control knows not to check to see if any of the items are categories.
		/// If any children items are added, then all the specified values are used to initialize
		/// those children items as well.
		/// </summary>
		private void AddPropertyItems( IEnumerable<PropertyGridItem> propertyItemList,
									   double estimatedItemHeight,
									   XamPropertyGrid propertyGrid,
									   PropertyGridCategoryItem categoryItem )
		{
			foreach ( PropertyGridPropertyItem propertyItem in propertyItemList )
			{
				this.InitializePropertyItem( propertyItem,
											 estimatedItemHeight,
											 0,
											 propertyGrid,
											 categoryItem,
											 propertyItem.IsExpandable,
											 propertyItem.IsExpanded );

				this.Add( propertyItem );

				// Now, add any child items if necessary.
				this.AddChildItemsIfNecessary( propertyItem );
			}
		}

		internal PropertyGridItem GetItemContainingVerticalOffset( double offsetY )
		{
			PropertyGridItemNode node = _root;

			while ( null != node )
			{
				// Internal nodes store the total height of all items in their left subtree.
				double n = node.LeftTotalDisplayableItemHeight;

				if ( n > 0.0 )
				{
					if ( offsetY < n )
					{
						// The given vertical offset is at or contained within the left subtree.
						// Traverse left...
						node = node._left;
						continue;
					}
					else // We know ( offsetY >= height ) if this runs so...
					{
						// Move the given offset to be relative to the current node.
						offsetY -= n;
					}
				}

				// This node's item, might be the one we're looking for as it is between the left and right subtrees. If the offsetY
				// is larger than the node's item, then this will not run, but if it is less, then we know we found the item we're after.
				if ( offsetY < node.DisplayableItemHeight )
				{
					// We've found the node whose item contains the arbitrary vertical offset.
					return node._item;
				}
				else
				{
					// Move the given offset to be relative to this node's right subtree. This just means to remove the portion of
					// the offset that was the current node's item, because that has already been checked, and if it was less than it, we wouldn't have made it to here.
					offsetY -= node.DisplayableItemHeight;
				}

				// This will cause a traversal to the right subtree if the vertical offset couldn't be found within this node's item.
				// It makes sense that it would be within the right subtree if it couldn't be within the left subtree because the right
				// subtree usually has items with larger pixel coordinates.
				if ( offsetY <= node.RightTotalDisplayableItemHeight )
				{
					// Traverse right...
					node = node._right;
					continue;
				}
				else
				{
					// The offset lies beyond the items of this subtree.
					break;
				}
			}

			return null;
		}

		/// <summary>
		/// After this method has run, you should call <see cref="InitializePropertyItem(PropertyGridPropertyItem, XamPropertyGrid)"/>
		/// which is what takes care of the whole subtree's initialization, this just specifically handles the category's
		/// initialization.  If you don't follow it up with the call to the <see cref="InitializePropertyItem(PropertyGridPropertyItem, XamPropertyGrid)"/>
		/// method, then the height of every item will be 0 height, which isn't ideal.
		/// </summary>
		private void InitializeCategoryItem( PropertyGridCategoryItem categoryItem,
											 double estimatedHeight,
											 int nestingLevel,
											 XamPropertyGrid propertyGrid,
											 PropertyGridItem parentItem,
											 bool isExpandable,
											 bool isExpanded )
		{
			// Always assign the estimated height to the height, then, if we have a different calculated height elsewhere,
			// we'll apply that later on.
			categoryItem.Height = estimatedHeight;
			categoryItem.HeightIsActual = false;

			categoryItem.NestingLevel = nestingLevel;
			categoryItem.PropertyGrid = propertyGrid;
			categoryItem.ParentItem = parentItem;
			categoryItem.IsExpandable = isExpandable;
			categoryItem.IsExpanded = isExpanded;
		}

		private void InitializePropertyItem( PropertyGridPropertyItem propertyItem,
											 double estimatedHeight,
											 int nestingLevel,
											 XamPropertyGrid propertyGrid,
											 PropertyGridItem parentItem,
											 bool isExpandable,
											 bool isExpanded )

		{
			InitializePropertyItem( propertyItem, estimatedHeight, nestingLevel, propertyGrid );

			propertyItem.ParentItem = parentItem;
			propertyItem.IsExpandable = isExpandable;
			propertyItem.IsExpanded = isExpanded;
		}

		private void InitializePropertyItem( PropertyGridPropertyItem propertyItem,
											 double estimatedHeight,
											 int nestingLevel,
											 XamPropertyGrid propertyGrid )

		{
			this.InitializePropertyItem( propertyItem, propertyGrid );

			// Always assign the estimated height to the height, then, if we have a different calculated height elsewhere,
			// we'll apply that later on.
			var height = estimatedHeight;
			var heightIsActual = false;

			// If the item already has a height, but not the estimated height, then use that and set HeightIsActual to true.
			if ( propertyItem.Height != 0.0 )
			{
				height = propertyItem.Height;

				if ( height != 30.0 )
				{
					heightIsActual = true;
				}
			}

			propertyItem.Height = height;
			propertyItem.HeightIsActual = heightIsActual;

			propertyItem.NestingLevel = nestingLevel;
		}

		private void InitializePropertyItem( PropertyGridPropertyItem propertyItem,
											 XamPropertyGrid propertyGrid )
		{
			propertyItem.PropertyGrid = propertyGrid;
		}
		#endregion Private Methods
		#region Implementation of CollectionChanged event

		internal event EventHandler<NotifyCollectionChangedEventArgs> CollectionChanged;

		private void RaiseCollectionChanged( NotifyCollectionChangedEventArgs args )
		{
			EventHandler<NotifyCollectionChangedEventArgs> collectionChanged = this.CollectionChanged;
			if ( collectionChanged != null )
			{
				collectionChanged( this, args );
			}
		}

		#endregion Implementation of CollectionChanged event

		#region PropertyGridItemNode

		/// <summary>
		/// Because the items have specific members that deal with heights, IsDisplayable, and the like,
		/// they all cannot simply be stored as plain old <see cref="PropertyGridItem" />'s.
		/// 
		/// The same concept applies for the <see cref="TreeList&lt;T, I&gt;.Node"/> base type, where T is
		/// just a node type that could be from a b-tree, binary tree, red black tree, etc, but happens to 
		/// need special members because of the stuff we require with specific heights, IsDisplayable, etc.
		/// </summary>
		internal class PropertyGridItemNode : Documents.RichText.TreeList<PropertyGridItemNode, PropertyGridItem>.Node
		{
			internal double DisplayableItemHeight
			{
				get;
				private set;
			}

			internal double DisplayableItemActualHeight
			{
				get;
				private set;
			}

			internal int DisplayableItemsWithActualHeight
			{
				get;
				private set;
			}

			internal int DisplayableItems
			{
				get;
				private set;
			}

			internal double TotalDisplayableItemHeight
			{
				get;
				private set;
			}

			internal double TotalDisplayableItemActualHeight
			{
				get;
				private set;
			}

			internal int TotalDisplayableItemsWithActualHeight
			{
				get;
				private set;
			}

			internal int TotalDisplayableItems
			{
				get;
				private set;
			}


			internal double LeftTotalDisplayableItemHeight
			{
				get { return _left == null ? 0 : _left.TotalDisplayableItemHeight; }
			}

			internal double RightTotalDisplayableItemHeight
			{
				get { return _right == null ? 0 : _right.TotalDisplayableItemHeight; }
			}

			internal double LeftTotalDisplayableItemActualHeight
			{
				get { return _left == null ? 0 : _left.TotalDisplayableItemActualHeight; }
			}

			internal double RightTotalDisplayableItemActualHeight
			{
				get { return _right == null ? 0 : _right.TotalDisplayableItemActualHeight; }
			}

			internal int LeftTotalDisplayableItemsWithActualHeight
			{
				get { return _left == null ? 0 : _left.TotalDisplayableItemsWithActualHeight; }
			}

			internal int RightTotalDisplayableItemsWithActualHeight
			{
				get { return _right == null ? 0 : _right.TotalDisplayableItemsWithActualHeight; }
			}

			internal int LeftTotalDisplayableItems
			{
				get { return _left == null ? 0 : _left.TotalDisplayableItems; }
			}

			internal int RightTotalDisplayableItems
			{
				get { return _right == null ? 0 : _right.TotalDisplayableItems; }
			}


			internal override void Aggregate_Insert( PropertyGridItemNode node )
			{
				base.Aggregate_Insert( node );

				TotalDisplayableItemHeight += node.TotalDisplayableItemHeight;
				TotalDisplayableItemActualHeight += node.TotalDisplayableItemActualHeight;
				TotalDisplayableItemsWithActualHeight += node.TotalDisplayableItemsWithActualHeight;
				TotalDisplayableItems += node.TotalDisplayableItems;
			}

			internal override void Aggregate_Remove( PropertyGridItemNode node )
			{
				base.Aggregate_Remove( node );

				TotalDisplayableItemHeight -= node.TotalDisplayableItemHeight;
				TotalDisplayableItemActualHeight -= node.TotalDisplayableItemActualHeight;
				TotalDisplayableItemsWithActualHeight -= node.TotalDisplayableItemsWithActualHeight;
				TotalDisplayableItems -= node.TotalDisplayableItems;
			}

			internal override void InitializeAggregateInfo()
			{
				base.InitializeAggregateInfo();

				if ( _item != null )
				{
					_item.TreeListNode = this;
				}

				// These next 2 variables are easy to follow with the ternary operator.
				var isDisplayable = _item != null && _item.IsDisplayableResolved;
				var heightIsActual = _item != null && _item.HeightIsActual;

				// Local height is zero for items that are hidden.
				DisplayableItemHeight = isDisplayable ? _item.Height : 0;

				// Total height includes sum of descendants heights, which are initialized to 0.
				TotalDisplayableItemHeight = DisplayableItemHeight + LeftTotalDisplayableItemHeight + RightTotalDisplayableItemHeight;

				// Local height of actual items is zero for not-yet-initialized items.
				DisplayableItemActualHeight = isDisplayable && heightIsActual ? _item.Height : 0;

				// Total height of actual items includes sum of descendants' heights, which are initialized to 0.
				TotalDisplayableItemActualHeight = DisplayableItemActualHeight + LeftTotalDisplayableItemActualHeight + RightTotalDisplayableItemActualHeight;

				// Keep count of number of items with actual (measured) heights.
				DisplayableItemsWithActualHeight = isDisplayable && heightIsActual ? 1 : 0;

				// Similarly, total number of items with actual heights includes sum of those of descendants, which are initialized to 0.
				TotalDisplayableItemsWithActualHeight = DisplayableItemsWithActualHeight + LeftTotalDisplayableItemsWithActualHeight + RightTotalDisplayableItemsWithActualHeight;

				DisplayableItems = isDisplayable ? 1 : 0;
				TotalDisplayableItems = DisplayableItems + LeftTotalDisplayableItems + RightTotalDisplayableItems;
			}


			internal override FlatItemList.PropertyGridItemNode Parent
			{
				get;
				set;
			}
		}
		#endregion PropertyGridItemNode
	}
}
