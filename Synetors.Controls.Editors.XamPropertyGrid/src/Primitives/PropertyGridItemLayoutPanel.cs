using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Collections.Specialized;
using System.ComponentModel;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// An internal <see cref="Panel"/> class that is used to host the elements for the child <see cref="PropertyGridItem"/> instances.
	/// </summary>
	public class PropertyGridItemLayoutPanel : Panel
	{
		#region Constants

		internal const double ESTIMATED_ITEM_HEIGHT = 30.0;
		internal const double PANEL_WIDTH_WHEN_INFINITY = 400.0;
		internal const double LEVEL_INDENT = 15.0;
		internal const double CATEGORIZED_ROOT_PROPERTYITEM_INDENT = 10.0;

		#endregion //Constants

		#region Fields

		// The PropertyGridRecyclingManager instance that we use for recycling/reusing elements.
		private PropertyGridRecyclingManager _recyclingManager;

		// Model for scrolling related information
		private ScrollInfo _scrollInfo;
		private double _verticalOffset;

		private double _topItemVerticalOffsetAdjustment;
		private List<FrameworkElement> _childElementsInDisplayOrder;
		private double _viewportHeight;
		private double _measureOverrideLastVerticalOffset;
		private bool? _measureOverrideLayoutMetricsChanged;
		private double _measureOverrideLastAvailableHeight;
		private int _measureOverrideLastTotalItemsMeasured;
		private int _measureOverrideLastFlatItemListCount;
		private double _measureOverrideLastDisplayableItemHeight;

		#endregion //Fields

		#region Constructor

		/// <summary>
		/// Instantiates a <see cref="PropertyGridItemLayoutPanel"/>
		/// </summary>
		public PropertyGridItemLayoutPanel()
		{
			this.EstimatedItemHeight = PropertyGridItemLayoutPanel.ESTIMATED_ITEM_HEIGHT;
			this.ClipToBounds = true;
		}

		#endregion //Constructor

		#region Base class overrides

		#region ArrangeOverride

		/// <summary>
		/// Arranges</summary>
		/// <param name="finalSize">A <see cref="Size"/> that represents the area within which to arrange.</param>
		/// <returns>The size to use within the specified arrangement area.</returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			var childrenInDisplayOrder = this.ChildElementsInDisplayOrder;
			int count = childrenInDisplayOrder.Count;
			// Items above the fold are never realized, so the first child starts at zero or a
			// negative offset equal to how much of the top item is scrolled off, e.g. item at 90
			// with offset 100 gives -10.
			double verticalPos = _topItemVerticalOffsetAdjustment;

			// Arrange the elements according to their order in the child collection.
			for (int i = 0; i < count; i++)
			{
				FrameworkElement child = childrenInDisplayOrder[i];
				double itemHeight = child.DesiredSize.Height;
				// Each child gets exactly the height it asked for in measure, so positions here
				// line up with the vertical offsets the FlatItemList computes from item heights.
				child.Arrange(new Rect(0, verticalPos, finalSize.Width, itemHeight));
				verticalPos += itemHeight;
			}

			// If any measureOverride layout metric (scroll offset, item heights, etc) has changed 
			// in the most recent layout pass, recalculate the ScrollInfo properties.
			if (_measureOverrideLayoutMetricsChanged.HasValue && _measureOverrideLayoutMetricsChanged.Value)
			{
				// Scroll data is recomputed only when measure flagged a change; a null flag means
				// measure has not run since the last arrange.
				this.VerifyScrollData(finalSize.Height);
			}

			this.PropertyGrid.ResolveNameColumnWidth(false, false);

			this.PropertyGrid.UpdateColumnResizeThumbVisibility(count > 0);

			// Elements not used in this pass stay in Children, so they must still be arranged
			// somewhere or they would keep their old on-screen position.
			var quiescedElements = this.RecyclingManager.QuiescedElements;
			if (quiescedElements != null)
			{
				foreach (var element in quiescedElements)
				{
					// Arrange the existing elements offscreen so that they don't show during any animations from quiesced elements to/from the main area.
					element.Arrange(new Rect(
						-5000,
						-5000,
						element.DesiredSize.Width,
						element.DesiredSize.Height));
				}
			}

			if (this.PostArrangeAction != null)
				this.PostArrangeAction();

			// Resetting to null makes the next measure recompare its saved state instead of
			// reusing this pass's verdict.
			_measureOverrideLayoutMetricsChanged = null;

			return finalSize;
		}

		#endregion //ArrangeOverride

		#region MeasureOverride

		/// <summary>
		/// Measures the child elements of a <see cref="PropertyGridItemLayoutPanel"/> in anticipation of arranging them during the <see cref="M:ArrangeOverride"/> pass.</summary>
		/// <returns>The desired size of the <see cref="PropertyGridItemLayoutPanel"/>.</returns>
		/// <param name="availableSize">The <see cref="Size"/> indicating the available layout space for the <see cref="PropertyGridItemLayoutPanel"/>. This panel can choose to return any desired size under or over this value.<BR /><BR /><NOTE>Child elements can potentially be measured multiple times by system- or user-defined layout rounding; for more information, see "Remarks" in <ms:link TargetID="M_System_Windows_FrameworkElement_MeasureOverride" platform="WPF">FrameworkElement.MeasureOverride(System.Windows.Size)</ms:link>.</NOTE></param>
		protected override Size MeasureOverride(Size availableSize)
		{
			double verticalPos = 0;

			var list = this.FlatItemList;
			var manager = this.RecyclingManager;

			manager.BeginLayout();

			try
			{
				int itemCount = list.Count;

				// A negative offset is clamped so the lookup never asks for an item above the top
				// of the list.
				var item = list.GetItemContainingVerticalOffset(Math.Max(0, _verticalOffset));

				// Determine the starting item.
				int startingItemIndex;
				if (item != null)
				{
					startingItemIndex = list.IndexOf(item);

					// This vertical offset adjustment is the pixel space between the top of the top item and the vertical scroll offset. 
					_topItemVerticalOffsetAdjustment = list.GetVerticalOffsetOfItem(item) - _verticalOffset;
				}
				else
				{
					startingItemIndex = 0;
					_topItemVerticalOffsetAdjustment = 0;
				}

				// The display list is rebuilt every pass; arrange relies on it holding exactly the
				// elements measured here, top to bottom.
				this.ChildElementsInDisplayOrder.Clear();

				// Measure each item within the display area of the panel.
				for (int i = startingItemIndex; i < itemCount; i++)
				{
					var currentItem = list[i];

					// Hidden items, for example children of a collapsed category, get no element
					// and add no height.
					if (currentItem.IsDisplayableResolved)
					{
						bool isNewlyRealized;
						// The manager may return an element that was in the last pass, a quiesced
						// one, or a new one; every path must go through BeginLayout and EndLayout.
						var currentElement = manager.GetElementForItem(currentItem, this.OnCreateElementForItem, out isNewlyRealized);

						// Measure the child.
						currentElement.Measure(availableSize);

						double itemHeight = currentElement.DesiredSize.Height;

						verticalPos += itemHeight;

						this.ChildElementsInDisplayOrder.Add(currentElement);

						// If the currentItem height is different than the one obtained from the measure then
						// update the item height with the new value. Also mark HeightIsActual as true so we 
						// can more easily calculate averages for any items which haven't been displayed yet in the measure
						if (PropertyGridUtilities.DoublesAreClose(currentItem.Height, itemHeight) == false ||
							currentItem.HeightIsActual == false)
						{
							currentItem.Height = itemHeight;
							currentItem.HeightIsActual = true;

							// signal the FlatItemList to invalidate its currentItem its aggregate items so that they can be updated on a subsequent
							// measure pass
							list.InvalidateAggregateInfo(currentItem.TreeListNode);
						}

						// With an unbounded or NaN height every displayable item from the start is
						// realized; otherwise realization stops at the first item whose bottom
						// passes the available height, so one partly visible item is included.
						if (double.IsNaN(availableSize.Height) == false &&
							double.IsInfinity(availableSize.Height) == false &&
							verticalPos + _topItemVerticalOffsetAdjustment > availableSize.Height)
						{
							break;
						}
					}
				}
			}
			finally
			{
				// EndLayout must run even if measuring a child throws, or the manager would stay
				// in layout mode and refuse later lookups.
				manager.EndLayout(OnElementDiscardedForItem);
			}

			// Only want to call UpdateItemMetrics() when necessary. i.e. whenever a layout performed that changes the layout's metrics.
			// We deduce that on each layout pass by detecting a change in a number of state variables that effect layout.
			// If the layout pass is triggered by state change which doesn't change any of those variables (such as a change 
			// to a background of an item), the item heights we calculated in this layout pass are still valid.  There is no 
			// need to recaluclate again.
			if (_measureOverrideLayoutMetricsChanged == null)
			{
				// This condition should always change if the vertical offset changes, because:
				// - if we scrolled a little but are still on the same item, some change is required to display less of the upper item and more of the
				//   lower item.
				// - if we scrolled enough to see a different item at the top, we now have a different top item, so there will be layout changes in this
				//   pass.
				if (_verticalOffset != _measureOverrideLastVerticalOffset ||
					// Ensure no availableSize.Height has changed.  That would mean the user has resized the PropertyGrid, requiring new calcuations.
					availableSize.Height != _measureOverrideLastAvailableHeight ||
					// This condition indicates whether the count of items measured and/or the actual heights of elements used in our average height calcuation has changed.
					// If those are unchanged, skip calculating metrics.
					this.ChildElementsInDisplayOrder.Count != _measureOverrideLastTotalItemsMeasured ||
					// This condition ensures we recalculate item heights on filtering/grouping changes.
					this.FlatItemList.Count != _measureOverrideLastFlatItemListCount ||
					// This condition ensures we recalculate item heights based on any changes to the FlatItemList which would 
					// necessitate a change to the scrollbar extents.
					this.FlatItemList.TotalDisplayableItemHeight != _measureOverrideLastDisplayableItemHeight)
				{
					// If any of those states changed, we need to change the panel's extent.
					_measureOverrideLayoutMetricsChanged = true;

					// Save those variables for comparison next layout pass.
					_measureOverrideLastVerticalOffset = _verticalOffset;
					_measureOverrideLastAvailableHeight = availableSize.Height;
					_measureOverrideLastTotalItemsMeasured = this.ChildElementsInDisplayOrder.Count;
					_measureOverrideLastFlatItemListCount = this.FlatItemList.Count;
					_measureOverrideLastDisplayableItemHeight = this.FlatItemList.TotalDisplayableItemHeight;
				}
				else
				{
					// This state is hit on each layout pass where there is no change to scroll offset, availableSize.Height, 
					// items measured count, FlatItemList.Count or FlatItemList.Height.
					_measureOverrideLayoutMetricsChanged = false;
				}
			}

			if (_measureOverrideLayoutMetricsChanged.Value)
			{
				this.UpdateItemMetrics();
			}

			// Set the Height/Width of the availableSize to the measured size.
			if (double.IsInfinity(availableSize.Height) || verticalPos < availableSize.Height)
				availableSize.Height = verticalPos;

			// If the width is infinite, default to 400px.
			if (double.IsInfinity(availableSize.Width))
				availableSize.Width = PANEL_WIDTH_WHEN_INFINITY;

			return availableSize;
		}

		#endregion //MeasureOverride

		#region OnRenderSizeChanged

		/// <summary>
		/// Invoked when <see cref="UIElement.RenderSize"/> changes.
		/// </summary>
		/// <param name="sizeInfo">Provides information regarding the size change.</param>
		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);

			// if our size changes we need to verify the range of scrollbar values
			this.VerifyScrollData(sizeInfo.NewSize.Height);
		}

		#endregion //OnRenderSizeChanged

		#endregion //Base class overrides
		
		#region Properties

		#region EstimatedItemHeight



		internal double EstimatedItemHeight { get; set; }

		#endregion //EstimatedItemHeight	
	
		#region IsQuiesced

		/// <summary>
		/// Attached and read-only: only code holding the key, the recycling manager, can mark an
		/// element as quiesced.
		/// </summary>
		internal static readonly DependencyPropertyKey IsQuiescedPropertyKey =
			DependencyPropertyUtilities.RegisterAttachedReadOnly("IsQuiesced",
				typeof(bool), typeof(PropertyGridItemLayoutPanel),
				KnownBoxes.FalseBox, null
				);

		internal static readonly DependencyProperty IsQuiescedProperty = IsQuiescedPropertyKey.DependencyProperty;

		internal static bool GetIsQuiesced(DependencyObject d)
		{
			return (bool)d.GetValue(PropertyGridItemLayoutPanel.IsQuiescedProperty);
		}

		#endregion //IsQuiesced

		#region PostArrangeAction

		internal Action PostArrangeAction { get; set; }

		#endregion //PostArrangeAction	
    
		#region PropertyGrid

		internal XamPropertyGrid PropertyGrid { get; private set; }

		#endregion //PropertyGrid

		#region RecyclingManager
		/// <summary>
		/// Created on first use so the panel can be constructed before any layout runs.
		/// </summary>
		internal PropertyGridRecyclingManager RecyclingManager
		{
			get
			{
				if (_recyclingManager == null)
				{
					_recyclingManager = new PropertyGridRecyclingManager(this);
				}
				return _recyclingManager;
			}
		}
		#endregion // RecyclingManager

		#region ScrollInfo
		internal ScrollInfo ScrollInfo
		{
			get
			{
				return _scrollInfo;
			}
			private set
			{
				if (_scrollInfo != null)
				{
					_scrollInfo.PropertyChanged -= OnScrollInfoPropertyChanged;
				}
				_scrollInfo = value;
				// No null check on the new value; assigning null throws here after unhooking the
				// old instance.
				_scrollInfo.PropertyChanged += OnScrollInfoPropertyChanged;
			}
		}
		#endregion //ScrollInfo	
    
		#region ChildElementsInDisplayOrder
		private List<FrameworkElement> ChildElementsInDisplayOrder
		{
			get
			{
				if (_childElementsInDisplayOrder == null)
					_childElementsInDisplayOrder = new List<FrameworkElement>(20);

				return _childElementsInDisplayOrder;
			}
		} 
		#endregion //ChildElementsInDisplayOrder	
    
		#region FlatItemList

		private FlatItemList FlatItemList { get { return this.PropertyGrid.FlatItemList; } } 

		#endregion //FlatItemList	
	
		#region LineHeight

		private double LineHeight
		{
			get
			{
				var flatItemList = this.FlatItemList;

				// Average height per item including hidden ones, e.g. 600 px over 20 items gives
				// 30; falls back to the estimate when the list is empty.
				return flatItemList.Count > 0 ? flatItemList.TotalDisplayableItemHeight / flatItemList.Count : PropertyGridItemLayoutPanel.ESTIMATED_ITEM_HEIGHT;
			}
		}

		#endregion //LineHeight

		#region MouseWheelSize
		private double MouseWheelSize
		{
			get
			{
				// One wheel notch moves three average lines, e.g. 90 px when items average 30.
				return this.LineHeight * 3;
			}
		}
		#endregion //MouseWheelSize

		#endregion //Properties

		#region Methods

		#region Internal Methods

		#region EnsureItemIsInView

		/// <summary>
		/// Returns true only when it changed the offset; false means the item was already visible
		/// by the chosen rule.
		/// </summary>
		internal bool EnsureItemIsInView(PropertyGridItem targetItem, bool mustBeFullyInView = true)
		{
			var flatItemList = this.FlatItemList;

			// check if the items are already in view
			var firstElement = GetFirstOrLastDisplayedItem(true, mustBeFullyInView);
			// With nothing displayed the range defaults to everything, 0 to int.MaxValue.
			int first = 0;
			if (firstElement != null)
				first = flatItemList.IndexOf(firstElement);

			var lastElement = GetFirstOrLastDisplayedItem(false, mustBeFullyInView);
			int last = int.MaxValue;
			if (lastElement != null)
				last = flatItemList.IndexOf(lastElement);

			int targetIndex = flatItemList.IndexOf(targetItem);

			if (mustBeFullyInView)
			{
				var itemOffset = flatItemList.GetVerticalOffsetOfItem(targetItem);
				if (itemOffset >= _verticalOffset &&
					itemOffset + targetItem.Height <= _verticalOffset + (this.ActualHeight))
				{
					return false;
				}
			}
			else if (targetIndex >= first && targetIndex <= last)
			{
				// already in view, so there is nothing to update
				return false;
			}

			// set the new offset
			if (targetIndex <= first)
				_verticalOffset = flatItemList.GetOverallVerticalOffsetThatPositionsItemAtTop(targetItem);
			else
				_verticalOffset = flatItemList.GetOverallVerticalOffsetThatPositionsItemAtBottom(targetItem, null, viewportHeight:this.ActualHeight);

			this.ScrollInfo.ScrollTo(_verticalOffset);

			return true;

		}
		#endregion //EnsureItemIsInView

		#region GetFirstOrLastDisplayedItem

		internal PropertyGridItem GetFirstOrLastDisplayedItem(bool first, bool mustBeFullyInView = true)
		{
			var flatItemList = this.FlatItemList;

			PropertyGridItem item = null;

			if (first)
			{
				// get the item below the top
				item = flatItemList.GetItemContainingVerticalOffset(Math.Max(0, _verticalOffset + 2));

				if (item != null)
				{
					if (mustBeFullyInView &&
						flatItemList.GetVerticalOffsetOfItem(item) < _verticalOffset)
					{
						var nextItem = flatItemList.GetAdjacentItem(false, item, true);

						if (nextItem != null)
							item = nextItem;
					}
				}
			}
			else
			{
				var children = this.ChildElementsInDisplayOrder;
				var count = children.Count;

				var lastElement = count > 0 ? children[count - 1] : null;
				
				// ItemFromElement returns null while a layout is in progress, so this only answers
				// between passes.
				item = this.RecyclingManager.ItemFromElement(lastElement);

				if (item != null)
				{
					if (mustBeFullyInView)
					{
						double offset = flatItemList.GetVerticalOffsetOfItem(item);
						// The bottom uses the estimated height, not the item's own height, so a
						// tall last item may still be counted as fully visible.
						double bottom = offset + this.EstimatedItemHeight;

						var difference = bottom - (_verticalOffset + this.ActualHeight);

						// A tolerance of 1 px keeps rounding from pushing the last item out.
						if (difference > 1)
						{
							var prevItem = flatItemList.GetAdjacentItem(true, item, true);
							if (prevItem != null)
								item = prevItem;
						}
					}
				}
			}
			
			return item;
		}
		#endregion //GetFirstOrLastDisplayedItem

		#region Initialize

		internal void Initialize(XamPropertyGrid propertyGrid, ScrollInfo scrollInfo)
		{
			this.PropertyGrid = propertyGrid;
			this.ScrollInfo = scrollInfo;

			// Every list change discards all elements and remeasures, see
			// OnFlatItemListCollectionChanged.
			propertyGrid.FlatItemList.CollectionChanged += OnFlatItemListCollectionChanged;
		}
		#endregion //Initialize

		#endregion //Internal Methods

		#region Private Methods

		#region OnCreateElementForItem
		private FrameworkElement OnCreateElementForItem(PropertyGridItem item)
		{
			if (item.ItemType == ItemType.Category)
				return new PropertyGridCategoryItemView() { DataContext = item };

			if (item.ItemType == ItemType.Property)
				return new PropertyGridPropertyItemView() { DataContext = item };

			// Item types other than category and property produce no element.
			return null;
		}
		#endregion //OnCreateElementForItem

		#region OnElementDiscardedForItem
		private void OnElementDiscardedForItem(PropertyGridItem item)
		{

		}

		#endregion //OnElementDiscardedForItem

		#region OnFlatItemListCollectionChanged
		private void OnFlatItemListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// call this to ensure that all the elements are considered unused
			this.RecyclingManager.ClearElementsInUse();

			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				// A reset scrolls back to the top because the old offset may point past the new
				// content.
				_verticalOffset = 0;
				// must reinitialize the scroll info
				this.ScrollInfo.Initialize(this._viewportHeight, this.FlatItemList.TotalDisplayableItemHeight, _verticalOffset);
			}  

			this.InvalidateMeasure();
		}
		#endregion //OnFlatItemListCollectionChanged

		#region OnScrollInfoPropertyChanged

		private void OnScrollInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (string.IsNullOrEmpty(e.PropertyName))
			{
				// If the property name is not specified, assume the Offset has changed (since that's all scrollinfo implementations are currently capable of doing)
				_verticalOffset = this.ScrollInfo.Offset;
				this.InvalidateMeasure();
				return;
			}
			switch (e.PropertyName)
			{
				case "Offset":
					// cache the current vertical offset
					_verticalOffset = this.ScrollInfo.Offset;
					this.InvalidateMeasure();
					break;
			}
		}
		#endregion //OnScrollInfoPropertyChanged

		#region ScrollLineDown/Line/Page Up/Down
		internal void ScrollLineDown()
		{
			this.ScrollInfo.Scroll(ScrollInfoAmount.SmallIncrement);
		}

		internal void ScrollLineUp()
		{
			this.ScrollInfo.Scroll(ScrollInfoAmount.SmallDecrement);
		}

		internal void ScrollPageDown()
		{
			this.ScrollInfo.Scroll(ScrollInfoAmount.LargeIncrement);
		}

		internal void ScrollPageUp()
		{
			this.ScrollInfo.Scroll(ScrollInfoAmount.LargeDecrement);
		}
		#endregion //ScrollLineDown/Line/Page Up/Down	

		#region UpdateItemMetrics

		private void UpdateItemMetrics()
		{
			var list = this.FlatItemList;

			// Update the EstimatedItemHeight to be the average height of all the items
			// in the list which has realized its extents
			if (list.TotalDisplayableItemsWithActualHeight > 0)
				this.EstimatedItemHeight = list.TotalDisplayableActualItemHeight / list.TotalDisplayableItemsWithActualHeight;

			double itemHeight = this.EstimatedItemHeight;

			var totalDisplayed = list.TotalDisplayableItemsThatAreVisible;
			var totalDisplayedWithoutActualHeight = totalDisplayed - list.TotalDisplayableItemsWithActualHeight;

			// if over 80% of the items have realized their heights then 
			// invalidate everything
			bool invalidateEverything = totalDisplayedWithoutActualHeight < totalDisplayed * 0.2;

			// we can just set the estimated heights here and not invalidate their aggregates
			// until we determine that we are going to invalidate them all....
			foreach (var item in list)
			{
				if (item.HeightIsActual == false)
				{
					item.Height = itemHeight;

					// invalidate them here if we are going to update a lot of them
					if (invalidateEverything)
						list.InvalidateAggregateInfo(item.TreeListNode);
				}
			}

			// if not every node has been measures we want to recalc the values now since
			// it is most likely pretty cheap and we need accurate values for the thumb sizes
			if (invalidateEverything == false && totalDisplayedWithoutActualHeight > 0)
				list.InvalidateAggregateInfoOnAllNodes();
		}
		#endregion //UpdateItemMetrics	
    
		#region VerifyScrollData
		private void VerifyScrollData(double viewportHeight)
		{
			// Totals are rebuilt first so the extent passed to ScrollInfo reflects current
			// heights.
			this.FlatItemList.InvalidateAggregateInfoOnAllNodes();
			_viewportHeight = viewportHeight;
			this.ScrollInfo.Initialize(_viewportHeight, this.FlatItemList.TotalDisplayableItemHeight, _verticalOffset);
			this.ScrollInfo.SmallChange = this.LineHeight; 
		}
		#endregion //VerifyScrollData

		#endregion //Private Methods

		#endregion //Methods
	}
}
