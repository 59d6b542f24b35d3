/*
 * Lays out the owning tile manager's tiles through grid-bag layout managers, one set for normal
 * mode and one for maximized mode, and tracks scroll state across measure passes. A panel measure
 * pass brackets its work with BeginGeneration and EndGeneration, and both receive the same
 * generation cache. BeginGeneration reads the current mode settings, shifts rects recorded in the
 * previous pass and empties the per-pass layout lists. EndGeneration runs the chosen overall
 * layout and, after a scroll, offsets the starting rects of new tiles and moves previously
 * arranged tiles out of the viewable rect. Item info objects are cached per item in a weak map and
 * created on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using Synetors.Collections;

using Synetors.Controls.Layouts.Primitives;

namespace Synetors.Controls.Layouts
{
	/// <summary>
	/// Handles laying out of tiles
	/// </summary>
	internal partial class TileLayoutManager : ILayoutContainer
	{
		#region Constants

		private const int NON_TILE_SCROLL_SMALL_CHANGE = 10;

		#endregion // Constants

		#region Member variables

		private TileAreaPanel _panel;
		private XamTileManager _owningManager;
		/// <summary>
		/// Each grid-bag manager is created lazily by its matching property; only the two
		/// maximized-mode managers are set to expand to fit width and height.
		/// </summary>
		private GridBagLayoutManager _gridBagLayoutNormal;
		private GridBagLayoutManager _gridBagLayoutMaximized;
		private GridBagLayoutManager _gridBagLayoutMinimized;
		/// <summary>
		/// Its only layout items are the maximized and minimized tile areas, added once when the
		/// property first creates it; BeginGeneration never clears it.
		/// </summary>
		private GridBagLayoutManager _gridBagLayoutMaximizedModeOverall;
		/// <summary>
		/// BeginGeneration hands this instance to the generation cache and nulls the field, so each
		/// pass lazily builds a fresh one.
		/// </summary>
		private GridBagLayoutManager _gridBagLayoutNormalModeOverall;

		private TileAreaLayoutItem _maximizedTileArea;
		private TileAreaLayoutItem _minimizedTileArea;

		private List<object> _itemsInOriginalOrder;

		/// <summary>
		/// These four fields hold values for the current pass only and are reset to null at the end
		/// of EndGeneration.
		/// </summary>
		private DependencyObject _lastTile;
		private ITileConstraints _lastElementConstraints;
		private ITileConstraints _lastElementDefaultConstraints;
		private TileState? _lastElementState;

		private WeakDictionary<XamTile, object> _containerToItemMap =
			new WeakDictionary<XamTile, object>(true, false);

		private MaximizedTileLocation _maximizedTileLocation;
		private MaximizedTileLayoutOrder _maximizedTileLayoutOrder;
		private TileLayoutOrder _tileLayoutOrder;
		private ExplicitLayoutTileSizeBehavior _explicitTileSizeBehavior;

		// will be set to the max of each rows height or max of each columns width
		private Size? _synchronizedItemSize;
		// holds the column width and rowheight combined in one Size (width & height respectively)
		private Size? _synchronizedSize;

		private HorizontalAlignment _lastHorizontalTileAreaAlignment;
		private VerticalAlignment _lastVerticalTileAreaAlignment;

		private double _explicitMinimizedAreaExtent;
		private bool _isInMaximizedMode;

		private bool _lastShowAllTiles;

		/// <summary>
		/// The two arrange offsets are reset to zero vectors whenever BeginGeneration sees the mode
		/// switch between normal and maximized.
		/// </summary>
		private Vector _scrollSmallChange = new Vector();
		private Vector _scrollLargeChange = new Vector();
		private Vector _scrollMaxOffset = new Vector();
		private Vector _arrangeOffset = new Vector();
		private Vector _arrangeOffsetForMaxmizedTiles = new Vector();

		private bool _wasLastScrollableItemGened;

		/// <summary>
		/// BeginGeneration compares _scrollPosition with _lastScrollPosition to choose the scroll
		/// direction; EndGeneration queues SynchLastScrollPosition while they, or the logical
		/// offsets, differ.
		/// </summary>
		private int _scrollPosition;
		private int _scrollPositionOfLastArrangedItem;

		private int _scrollLogicalOffset;
		private int _scrollLogicalOffsetOfLastArrangedItem;

		private int _lastScrollPosition;
		private int _lastScrollLogicalOffset;

		private int _lastNormalModeItemsPerRowColumn;
		private int _normalModeItemsPerRowColumn;
		private int _normalModeItemsPerRowColumnActual;
		private int _normalModeRowColumnsInView;
		private int _normalModeRowColumnsInViewActual;

		private int _totalMaximizedColumns;
		private int _totalMaximizedRows;

		// Vertical/Horizontal variable layout order settings
		private int _variableTotalRowColmuns;
		private double _variableAvgItemsPerRowColumn;

		/// <summary>
		/// Holds the layout items of the tiles to arrange this pass; EndGeneration removes
		/// zero-width ones and adds visible children that are missing.
		/// </summary>
		private HashSet<object> _itemsToBeArranged = new HashSet<object>();
		/// <summary>
		/// Info objects of the items in view; EndGeneration's offset calculation uses only previous
		/// items that are still in this list.
		/// </summary>
		private List<ItemTileInfo> _itemsInView = new List<ItemTileInfo>();

		private int _totalColumnsDisplayed;
		private int _totalRowsDisplayed;

		private bool _scrollTilesVertically;
		private bool _scrollTilesHorizontally;

		private double _minimizedAreaActualExtent;

		private Size _defaultMinimunItemSize;
		private Size _lastMeasureDesiredSize;

		private ScrollManagerSparseArray _sparseArray = new ScrollManagerSparseArray();

		/// <summary>
		/// Ensures at most one SynchLastScrollPosition call is queued on the dispatcher at a time.
		/// </summary>
		private bool _isSynchLastScrollPosOperationPending;

		// tracking of each items and their rect during layout operations
		private List<ItemRowColumnSizeInfo> _lastItemLocations;
		private WeakDictionary<object, LayoutItem> _layoutItemMap =
			new WeakDictionary<object, LayoutItem>(true, false);

		// item info table holding associations between the item and its
		// ItemTileInfo object
		private WeakDictionary<object, ItemTileInfo> _itemInfoMap = new WeakDictionary<object, ItemTileInfo>(true, false);

		// a cache of generated tiles that persists only during an active Measure
		// operation by the panel
		private TileAreaPanel.GenerationCache _genCache;

		#endregion // Member variables

		#region Constructor

		/// <summary>
		/// Items must implement INotifyCollectionChanged, otherwise the cast throws before the
		/// handler is attached.
		/// </summary>
		internal TileLayoutManager(XamTileManager owningManager)
		{
			_owningManager = owningManager;
			((INotifyCollectionChanged)_owningManager.Items).CollectionChanged += OnItemsCollectionChanged;
		}

		#endregion Constructor

		#region Properties

		#region Public
		#endregion Public

		#region Internal

		internal Vector ArrangeOffset { get { return _arrangeOffset; } }

		internal Vector ArrangeOffsetForMaxmizedTiles { get { return _arrangeOffsetForMaxmizedTiles; } }

		internal int CountOfItemsToBeArranged { get { return _itemsToBeArranged.Count; } }

		internal int ScrollIndexOfFirstArrangedItem { get { return _scrollPosition; } }

		internal IList Items { get { return _owningManager.Items; } }

		internal double MinimizedAreaActualExtent { get { return _minimizedAreaActualExtent; } }

		internal XamTileManager OwningManager { get { return _owningManager; } }

		internal TileAreaPanel Panel { get { return _panel; } }

		internal int ScrollIndexOfLastArrangedItem { get { return _scrollPositionOfLastArrangedItem; } }

		internal Vector ScrollLargeChange { get { return _scrollLargeChange; } }

		internal Vector ScrollMaxOffset { get { return _scrollMaxOffset; } }

		internal int ScrollPosition
		{
			get
			{
				return _scrollPosition;
			}
			set
			{
				// The setter does not store value in _scrollPosition; it changes the panel's
				// scroll offset on the scrolling axis and requests a new measure.
				if (value != _scrollPosition)
				{
					double newOffset = this.GetOffsetFromScrollPosition(value);

					var data = this.Panel.ScrollDataInfo;
					// Any panel not scrolling horizontally gets the new offset on Y, even if it
					// does not scroll vertically either.
					if (_scrollTilesHorizontally)
						data._offset = new Vector(newOffset, data._offset.Y);
					else
						data._offset = new Vector(data._offset.X, newOffset);

					// The viewport and extent are passed back unchanged so the new offset is
					// checked against them.
					data.VerifyScrollData(data._viewport, data._extent);
					this.Panel.InvalidateMeasure();
				}
			}
		}

		internal Vector ScrollSmallChange { get { return _scrollSmallChange; } }

		internal bool ScrollTilesHorizontally { get { return _scrollTilesHorizontally; } }

		internal bool ScrollTilesVertically { get { return _scrollTilesVertically; } }

		internal ScrollManagerSparseArray SparseArray { get { return _sparseArray; } }

		internal Size? SynchronizedItemSize
		{
			get
			{
				// No synchronized size applies in maximized mode, when tiles may be resized, or
				// when tiles use explicit rows and columns; the stored value is still kept for
				// later.
				if (_owningManager.IsInMaximizedMode)
					return null;

				if (null != _panel)
				{
					var settings = _panel.NormalModeSettingsSafe;

					if (settings.AllowTileSizing != TileSizingOptions.None ||
						settings.TileLayoutOrder == TileLayoutOrder.UseExplicitRowColumnOnTile)
					{
						return null;
					}
				}

				return _synchronizedItemSize;
			}
			set
			{
				// Measure is invalidated only on a real change, so setting the same size twice
				// costs nothing.
				if (_synchronizedItemSize != value)
				{
					_synchronizedItemSize = value;

					if (null != _panel)
					{
						_panel.InvalidateMeasure();
					}
				}
			}
		}

		internal int TotalColumnsDisplayed { get { return _totalColumnsDisplayed; } }

		internal int TotalRowsDisplayed { get { return _totalRowsDisplayed; } }


		#endregion Internal

		#region Private

		private GridBagLayoutManager GridBagLayoutNormal
		{
			get
			{
				// Created on first use; BeginGeneration clears its layout items each pass instead
				// of recreating it.
				if (null == _gridBagLayoutNormal)
				{
					_gridBagLayoutNormal = new GridBagLayoutManager();
				}

				return _gridBagLayoutNormal;
			}
		}

		private GridBagLayoutManager GridBagLayoutNormalModeOverall
		{
			get
			{
				if (null == _gridBagLayoutNormalModeOverall)
				{
					_gridBagLayoutNormalModeOverall = new GridBagLayoutManager();
				}

				return _gridBagLayoutNormalModeOverall;
			}
		}

		private GridBagLayoutManager GridBagLayoutMaximized
		{
			get
			{
				if (null == _gridBagLayoutMaximized)
				{
					_gridBagLayoutMaximized = new GridBagLayoutManager();
					_gridBagLayoutMaximized.ExpandToFitHeight = true;
					_gridBagLayoutMaximized.ExpandToFitWidth = true;
				}

				return _gridBagLayoutMaximized;
			}
		}

		private GridBagLayoutManager GridBagLayoutMinimized
		{
			get
			{
				if (null == _gridBagLayoutMinimized)
				{
					_gridBagLayoutMinimized = new GridBagLayoutManager();
				}

				return _gridBagLayoutMinimized;
			}
		}

		private GridBagLayoutManager GridBagLayoutMaximizedModeOverall
		{
			get
			{
				if (null == _gridBagLayoutMaximizedModeOverall)
				{
					_gridBagLayoutMaximizedModeOverall = new GridBagLayoutManager();
					_gridBagLayoutMaximizedModeOverall.ExpandToFitHeight = true;
					_gridBagLayoutMaximizedModeOverall.ExpandToFitWidth = true;
					// Each tile area is added as both the key and the layout item.
					_gridBagLayoutMaximizedModeOverall.LayoutItems.Add(this.MaximizedTileArea, this.MaximizedTileArea);
					_gridBagLayoutMaximizedModeOverall.LayoutItems.Add(this.MinimizedTileArea, this.MinimizedTileArea);
				}

				return _gridBagLayoutMaximizedModeOverall;
			}
		}

		internal bool IsMaximizedAreaLeftOrRight
		{
			get
			{
				// Reads the location cached by the last BeginGeneration made in maximized mode,
				// not the live settings.
				switch (_maximizedTileLocation)
				{
					case MaximizedTileLocation.Left:
					case MaximizedTileLocation.Right:
						return true;
				}

				return false;
			}
		}

		private TileAreaLayoutItem MaximizedTileArea
		{
			get
			{
				if (null == _maximizedTileArea)
				{
					_maximizedTileArea = new TileAreaLayoutItem(this, TileArea.MaximizedTiles);
				}

				return _maximizedTileArea;
			}
		}

		private TileAreaLayoutItem MinimizedTileArea
		{
			get
			{
				if (null == _minimizedTileArea)
				{
					_minimizedTileArea = new TileAreaLayoutItem(this, TileArea.MinimizedTiles);
				}

				return _minimizedTileArea;
			}
		}

		private int NormalModeItemsPerRowColumn { get { return _normalModeItemsPerRowColumn; } }

		private ITileConstraints LastElementDefaultConstraints { get { return _lastElementDefaultConstraints; } }
		
		#endregion Private

		#endregion Properties

		#region Methods

		#region Public

		public ItemTileInfo GetItemInfo(object item)
		{
			// Passes -1 as the index and lets VerifyItemSlot resolve the item's slot before the
			// info is created.
			return this.GetItemInfo(item, true, -1);
		}

		public ItemTileInfo GetItemInfo(object item, bool createIfNotFound, int originalItemIndex)
		{
			ItemTileInfo info;

			// The map is keyed by the item itself, so equal items share one info object.
			if (!_itemInfoMap.TryGetValue(item, out info))
			{
				if (!createIfNotFound)
					return null;

				// originalItemIndex is passed by ref, so VerifyItemSlot can change the index used
				// to create the info.
				this.VerifyItemSlot(item, ref originalItemIndex);

				info = this.CreateItemInfo(item, originalItemIndex);
				_itemInfoMap.Add(item, info);
			}
			return info;
		}

		/// <summary>
		/// Sorts the items using the comparer. This changes the order in which the 
		/// collection of items on the XamTileManager is processed, but does not change 
		/// the order of the itemes in the ItemsSource
		/// </summary>
		/// <param name="comparer">Comparer used to sort the items</param>
		public void SortItems(IComparer<ItemTileInfo> comparer)
		{
			CoreUtilities.ValidateNotNull(comparer, "comparer");

			this.EnsureItemArrayIsAllocated();

			int count = this.Items.Count;
			// A list with zero or one item has nothing to sort, so it is left unchanged.
			if (count < 2)
				return;

			for (int i = 0; i < count; i++)
				this.GetItem(i, false);

			_sparseArray.SortGeneric( comparer );
		}

		#endregion Public

		#region Protected

		protected virtual ItemTileInfo CreateItemInfo(object item, int index)
		{
			// GetItemInfo creates every missing info through this method, so a subclass can
			// override it to supply its own info type.
			return new ItemTileInfo(this, item, index);
		}

		#endregion Protected

		#region Internal

		internal static bool AreClose(double value1, double value2)
		{
			// The equality test handles infinities: for two equal infinities the subtraction gives
			// NaN, and the tolerance check alone would return false. For example, 1.0 and 1.0 +
			// 1e-12 are close, but 1e20 and 1e20 + 1e5 are not, because the tolerance is absolute.
			if (value1 == value2)
				return true;

			return Math.Abs(value1 - value2) < 1e-10;
		}

		internal ScrollDirection BeginGeneration(TileAreaPanel.GenerationCache genCache)
		{
			// The cache stays on this object until EndGeneration nulls it.
			_genCache = genCache;

			_itemsInView.Clear();
			_wasLastScrollableItemGened = false;

			_defaultMinimunItemSize = _panel.GetDefaultMinimumItemSize();

			bool wasInMaximizedMode = _isInMaximizedMode;
			_isInMaximizedMode = _owningManager.IsInMaximizedMode;
			

			// The offsets from before any reset are kept in locals so the recorded locations below
			// can be corrected with the previous pass's values.
			Vector arrangeOffset = _arrangeOffset;
			Vector arrangeOffsetForMaximizedTiles = _arrangeOffsetForMaxmizedTiles;

			if (_isInMaximizedMode != wasInMaximizedMode)
			{
				_arrangeOffset = new Vector();
				_arrangeOffsetForMaxmizedTiles = new Vector();
			}



			if (null != _lastItemLocations)
			{
				int count;
				int i;
				ItemRowColumnSizeInfo info;

				for (count = _lastItemLocations.Count, i = 0; i < count; i++)
				{
					info = _lastItemLocations[i];

					bool wasMaximized = info.WasMaximized;
					// VerifyMaximizeState returns how far a recorded item must move and may update
					// WasMaximized; the item's rects move when that vector is non-zero or its
					// maximized state changed.
					Vector vector = info.VerifyMaximizeState(arrangeOffset, arrangeOffsetForMaximizedTiles);
					bool isNowMaximized = info.WasMaximized;
					if (vector.X != 0 || vector.Y != 0 || wasMaximized != isNowMaximized)
					{
						LayoutItem layoutItem = this.GetLayoutItem(info.Info.Item);
						
						if (null != layoutItem)
						{
							layoutItem.OffsetAllRects(vector);

							// A tile that stops being maximized has its ZIndex cleared, so it goes
							// back to normal stacking.
							if (wasMaximized && !isNowMaximized && null != layoutItem.Container)
								layoutItem.Container.ClearValue(System.Windows.Controls.Panel.ZIndexProperty);
						}
					}
				}
			}

			if (_isInMaximizedMode)
			{
				MaximizedModeSettings settings = _owningManager.MaximizedModeSettingsSafe;

				_maximizedTileLocation = settings.MaximizedTileLocationResolved;
				_maximizedTileLayoutOrder = settings.MaximizedTileLayoutOrder;

				_explicitMinimizedAreaExtent = _panel.MinimizedAreaExplicitExtent;
			}
			else
			{
				NormalModeSettings settings = _owningManager.NormalModeSettingsSafe;

				_tileLayoutOrder = settings.TileLayoutOrder;
				_explicitTileSizeBehavior = settings.ExplicitLayoutTileSizeBehavior;
				_synchronizedSize = this.SynchronizedItemSize;

				if (_synchronizedSize.HasValue)
				{
					Size sizeComb = _synchronizedSize.Value;

					// A NaN or infinite dimension becomes 0; for example, a synchronized size of
					// (NaN, 120) becomes (0, 120).
					if (Double.IsNaN(sizeComb.Width) || Double.IsInfinity(sizeComb.Width))
						sizeComb.Width = 0.0;

					if (Double.IsNaN(sizeComb.Height) || Double.IsInfinity(sizeComb.Height))
						sizeComb.Height = 0.0;

					_synchronizedSize = sizeComb;
				}
			}

			this.EnsureItemArrayIsAllocated();

			this.CreateExpectedItemsList(genCache);

			// Maps each container arranged in the previous pass to its layout item; EndGeneration
			// uses this map to move tiles no longer laid out.
			genCache._previousItemsToBeArrangedTempCache = new Dictionary<DependencyObject, LayoutItem>();

			foreach (LayoutItem layoutItem in _itemsToBeArranged)
			{
				DependencyObject container = layoutItem.Container;

				// We have to verify that the Container actually exists because it could have been free'd due to MarshalByRef
				// while this LayoutItem object was held onto by our app...
				if (null != container)
				{
					genCache._previousItemsToBeArrangedTempCache.Add(container, layoutItem);
				}
			}

			genCache._newItemsToBeArrangedTempCache = new HashSet<object>();

			if (null != _gridBagLayoutNormal)
			{
				_gridBagLayoutNormal.LayoutItems.Clear();
			}

			// The overall normal-mode layout is moved to the cache rather than cleared, so the
			// previous pass's layout stays reachable during this generation.
			if (null != _gridBagLayoutNormalModeOverall)
			{
				genCache._previousGridBagLayoutNormalModeOverall = _gridBagLayoutNormalModeOverall;
				_gridBagLayoutNormalModeOverall = null;
			}

			if (null != _gridBagLayoutMaximized)
			{
				_gridBagLayoutMaximized.LayoutItems.Clear();
			}

			if (null != _gridBagLayoutMinimized)
			{
				_gridBagLayoutMinimized.LayoutItems.Clear();
			}

			// Decrement is returned only when the position moved back; an unchanged position
			// counts as Increment.
			if (_scrollPosition < _lastScrollPosition)
			{
				return ScrollDirection.Decrement;
			}

			return ScrollDirection.Increment;
		}


		internal void BringIndexIntoView(int index)
		{
			IList items = this.Items;
			// An index outside 0..Count-1 throws; a null item or a closed tile is silently
			// ignored.
			if (index < 0 || items.Count <= index)
				throw new ArgumentOutOfRangeException("index");

			object tileItem = items[index];
			if (null == tileItem)
				return;

			ItemTileInfo info = this.GetItemInfo(tileItem, true, index);
			if (null == info)
				return;

			if (info.IsClosed)
				return;

			LayoutItem layoutItem = this.GetLayoutItem(tileItem, null, false, false);

			// If its already in view, call MakeVisible on it since we should assume that 
			// since it is ont he view it has been arranged.
			if (null != layoutItem)
			{
				// A tile that already has a layout item and is in view only has its container made
				// visible, with no scroll change.
				if (_itemsInView.Contains(info))
				{
					FrameworkElement e = layoutItem.Container;

					if (null != e)
					{
						MakeVisible(e, Rect.Empty);

						return;
					}
				}
			}

			// Only items that occupy a scroll position can be scrolled to; a horizontal scroll
			// takes precedence over a vertical one.
			if (info.OccupiesScrollPosition)
			{
				if (_scrollTilesVertically || _scrollTilesHorizontally)
				{
					double newOffset = this.GetOffsetFromScrollPosition(info.ScrollPosition);

					if (_scrollTilesHorizontally)
						((IScrollInfo)_panel).SetHorizontalOffset(newOffset);
					else
						if (_scrollTilesVertically)
							((IScrollInfo)_panel).SetVerticalOffset(newOffset);

					// Measures synchronously with the last measure size, so the new offset takes
					// effect before this method returns.
					_panel.Measure(_panel.LastMeasureSize);
				}
			}
		}

		internal Size EndGeneration(TileAreaPanel.GenerationCache genCache)
		{
			// The flag stops a second call from being queued while the first is still pending on
			// the dispatcher.
			if (!_isSynchLastScrollPosOperationPending)
			{
				if (_lastScrollPosition != _scrollPosition ||
					_lastScrollLogicalOffset != _scrollLogicalOffset)
				{
					_isSynchLastScrollPosOperationPending = true;

					_panel.Dispatcher.BeginInvoke(DispatcherPriority.Send, new TileUtilities.MethodDelegate(this.SynchLastScrollPosition));
				}
			}

			bool isScrollingVertically;
			GridBagLayoutManager overallGridBagLayout = this.GetOverallGridBagLayout( out isScrollingVertically );

			Rect actualRect = new Rect();

			// Starts at 0 for this pass, so no extent from the previous layout carries over.
			_minimizedAreaActualExtent = 0;

			// actualRect receives the bounds of the laid-out content, which become the returned
			// size.
			overallGridBagLayout.LayoutContainer(this, overallGridBagLayout, ref actualRect);

			Size arrangeSize = _panel.LastMeasureSize;

			// if the last measure indicates infinity in an axis, see if the desired size measure 
			// result includes a size for this axis
			if (Double.IsInfinity(arrangeSize.Height))
			{
				double derivedHeight = _panel.DesiredSize.Height;
				if (derivedHeight > 0)
					arrangeSize.Height = derivedHeight;
			}

			if (Double.IsInfinity(arrangeSize.Width))
			{
				double derivedWidth = _panel.DesiredSize.Width;
				if (derivedWidth > 0)
					arrangeSize.Width = derivedWidth;
			}


			Rect viewableRect = new Rect(new Point(), arrangeSize);

			double? offsetForNewItems = null;

			// After a scroll, the first previous item still arranged and in view sets the offset.
			// For example, if its old top was 200 and its new top is 50, the offset is 150.
			// Previous items that are no longer in view or no longer arranged get back their old
			// target rect.
			if (_lastScrollPosition != _scrollPosition && null != _lastItemLocations)
			{
				bool foundExistingItem = false;

				int count;
				int i;
				ItemRowColumnSizeInfo info;
				for (count = _lastItemLocations.Count, i = 0; i < count; i++)
				{
					info = _lastItemLocations[i];

					ItemTileInfo descriptor = info.Info;

					if (null == descriptor)
						continue;

					if (descriptor.IsMaximized)
						continue;

					LayoutItem layoutItem = this.GetLayoutItem(descriptor.Item);

					if (null != layoutItem)
					{
						if (_itemsToBeArranged.Contains(layoutItem))
						{
							int indexOfItemInView = _itemsInView.IndexOf(descriptor);

							if (indexOfItemInView >= 0)
							{
								if (!foundExistingItem)
								{
									Rect lastItemRect = info.TargetRect;
									Rect currentItemRect = layoutItem.TargetRect;

									if (isScrollingVertically)
										offsetForNewItems = lastItemRect.Top - currentItemRect.Top;
									else
										offsetForNewItems = lastItemRect.Left - currentItemRect.Left;

									// A near-zero offset is dropped, so nothing is shifted when
									// the layout did not really move.
									if (CoreUtilities.AreClose(offsetForNewItems.Value, 0))
										offsetForNewItems = null;

									foundExistingItem = true;
								}
							}
							else
							{
								layoutItem.SetTargetRect(info.TargetRect, false);
							}
						}
						else
						{
							layoutItem.SetTargetRect(info.TargetRect, false);
						}

						Rect? currentItemRect2 = layoutItem.CurrentRectInternal;

						if (currentItemRect2.HasValue)
						{
							// The starting rect is the item's current rect when it has one,
							// otherwise its old target rect.
							layoutItem.SetOriginalRect(layoutItem.CurrentRectInternal.Value, false);
						}
						else
						{
							layoutItem.SetOriginalRect(info.TargetRect, false);
						}
					}
				}

				// If no item carried over, a full viewport length is used; it is positive when
				// scrolling forward and negative when scrolling back.
				if (!offsetForNewItems.HasValue && !foundExistingItem)
				{
					if (isScrollingVertically)
					{
						if (!double.IsInfinity(arrangeSize.Height))
						{
							if (_lastScrollPosition < _scrollPosition)
								offsetForNewItems = arrangeSize.Height;
							else
								offsetForNewItems = -arrangeSize.Height;
						}
					}
					else
					{
						if (!double.IsInfinity(arrangeSize.Width))
						{
							if (_lastScrollPosition < _scrollPosition)
								offsetForNewItems = arrangeSize.Width;
							else
								offsetForNewItems = -arrangeSize.Width;
						}
					}
				}
			}

			if (offsetForNewItems.HasValue)
			{
				// offset all rects by the offset amount
				foreach (LayoutItem layoutItem in genCache._newItemsToBeArrangedTempCache)
				{
					Rect currentRect = layoutItem.TargetRect;

					// A new item with an empty target first gets a 100x100 rect at (-10000,
					// -10000) as its target, and its starting rect is shifted from that.
					if ( currentRect.Width == 0 && currentRect.Height == 0 )
					{
						currentRect = new Rect( -10000, -10000, 100, 100 );

						layoutItem.SetTargetRect( currentRect, false );
					}

					if (isScrollingVertically)
						currentRect.Y += offsetForNewItems.Value;
					else
						currentRect.X += offsetForNewItems.Value;

					// Only the starting rect of a new item moves; its target stays where the
					// layout placed it. With an offset of 150, a tile placed at Y=50 starts at
					// Y=200.
					layoutItem.SetOriginalRect(currentRect, false);
				}
			}

			foreach (LayoutItem layoutItem in genCache._previousItemsToBeArrangedTempCache.Values)
			{
				ItemTileInfo info = this.GetItemInfo(layoutItem.Item);

				Rect currentRect = layoutItem.TargetRect;

				// A previous item with zero width was not placed this pass, so it is dropped from
				// both the arranged set and the in-view list.
				if (currentRect.Width == 0)
				{
					if (_itemsToBeArranged.Contains(layoutItem))
					{
						_itemsToBeArranged.Remove(layoutItem);
					}

					int indexOfInView = _itemsInView.IndexOf(info);

					if (indexOfInView >= 0)
					{
						_itemsInView.RemoveAt(indexOfInView);
					}

					continue;
				}

				if (offsetForNewItems.HasValue)
				{
					// Previous items move the opposite way to new items. With offset 150, a tile
					// whose target is Y=100 moves to Y=-50.
					if (isScrollingVertically)
						currentRect.Y -= offsetForNewItems.Value;
					else
						currentRect.X -= offsetForNewItems.Value;

					layoutItem.SetTargetRect(currentRect, true);

					double direction = (offsetForNewItems.Value > 0) ? 1.0f : -1.0f;

					// The rect is then pushed one unit at a time until it stops meeting the
					// viewable rect, so this loop runs once per unit of overlap.
					while (TileUtilities.IntersectsWith(currentRect, viewableRect))
					{
						if (isScrollingVertically)
						{
							currentRect.Y -= direction;
						}
						else
						{
							currentRect.X -= direction;
						}

						layoutItem.SetTargetRect(currentRect, true);
					}
				}

				if (TileUtilities.IntersectsWith(currentRect, viewableRect))
				{
					// An item that still overlaps goes before the view if its scroll position is
					// lower. For example, with bottom 80 and height 400, Y becomes -81. Any other
					// item goes after the view: with Y 30 and height 400, Y becomes 431.
					if (null != info && info.ScrollPosition < _scrollPosition)
					{
						if (isScrollingVertically)
						{
							if (!double.IsInfinity(arrangeSize.Height))
								currentRect.Y = -Math.Min(Math.Abs(currentRect.Bottom), arrangeSize.Height) - 1;
						}
						else
						{
							if (!double.IsInfinity(arrangeSize.Width))
								currentRect.X = -Math.Min(Math.Abs(currentRect.Right), arrangeSize.Width) - 1;
						}
					}
					else
					{
						if (isScrollingVertically)
						{
							if (!double.IsInfinity(arrangeSize.Height))
								currentRect.Y = Math.Max(Math.Abs(currentRect.Y), 0) + arrangeSize.Height + 1;
						}
						else
						{
							if (!double.IsInfinity(arrangeSize.Width))
								currentRect.X = Math.Max(Math.Abs(currentRect.X), 0) + arrangeSize.Width + 1;
						}
					}

					// If it still overlaps, the item is moved across the other axis instead: past
					// the right or bottom edge when it starts beyond the middle, otherwise just
					// before the left or top edge.
					if (TileUtilities.IntersectsWith(currentRect, viewableRect))
					{
						if (isScrollingVertically)
						{
							if (!double.IsInfinity(arrangeSize.Width))
							{
								if (currentRect.X > viewableRect.Width / 2)
								{
									currentRect.X = viewableRect.Right + 1;
								}
								else
								{
									currentRect.X = -(currentRect.Width + 1);
								}
							}
						}
						else
						{
							if (!double.IsInfinity(arrangeSize.Height))
							{
								if (currentRect.Y > viewableRect.Height / 2)
								{
									currentRect.Y = viewableRect.Bottom + 1;
								}
								else
								{
									currentRect.Y = -(currentRect.Height + 1);
								}
							}
						}
					}

					layoutItem.SetTargetRect(currentRect, true);
				}
			}
			

			{
				var children = _panel.Children;
				int i;
				int c = children.Count;

				// When the panel has more children than tiles to arrange, visible XamTiles are
				// scanned from the end and their missing layout items are added. Collapsed
				// children and non-tiles lower the target count, and the scan stops once the
				// arranged count reaches it.
				if (c > _itemsToBeArranged.Count)
				{
					for (i = c - 1; i >= 0; i--)
					{
						XamTile t = children[i] as XamTile;
						if (null == t || t.Visibility == Visibility.Collapsed)
						{
							c--;
							continue;
						}

						var layoutItem = this.GetLayoutItem(null, t, false, false);
						if (null != layoutItem && !_itemsToBeArranged.Contains(layoutItem))
						{
							this.AddItemToBeArranged(layoutItem);

							if (c <= _itemsToBeArranged.Count)
								break;
						}
					}
				}
			}


			Size result = new Size(actualRect.Width, actualRect.Height);

			Size tileAreaSize = _panel.TileAreaSize;
			// The returned size grows to a finite tile area size only on the axes where the layout
			// expands to fit.
			if (overallGridBagLayout.ExpandToFitHeight &&
				!Double.IsPositiveInfinity(tileAreaSize.Height))
				result.Height = Math.Max(result.Height, tileAreaSize.Height);

			if (overallGridBagLayout.ExpandToFitWidth && 
				!Double.IsPositiveInfinity(tileAreaSize.Width))
				result.Width = Math.Max(result.Width, tileAreaSize.Width);

			// Unlike the result, the desired size always grows to the finite tile area size; it is
			// stored and used to update the scroll info.
			Size desiredResult = result;

			if (!Double.IsPositiveInfinity(tileAreaSize.Height))
				desiredResult.Height = Math.Max(desiredResult.Height, tileAreaSize.Height);

			if (!Double.IsPositiveInfinity(tileAreaSize.Width))
				desiredResult.Width = Math.Max(desiredResult.Width, tileAreaSize.Width);

			_lastMeasureDesiredSize = desiredResult;

			bool requiresAnotherPass = this.UpdateScrollingInfo(overallGridBagLayout, desiredResult, isScrollingVertically, false);

			// Another pass is flagged on the cache when UpdateScrollingInfo returns true.
			if (requiresAnotherPass)
				genCache._requiresAnotherLayoutPass = true;


			// Per-pass state is cleared here, so the next BeginGeneration starts from nothing.
			_lastTile = null;
			_lastElementConstraints = null;
			_lastElementDefaultConstraints = null;
			_lastElementState = null;
			_genCache = null;

			// when showing all candidate tiles in maximized mode, only return a smaller desired height than that of the measure size
			// in the axis in which the maximized area is oriented so that the air area is sized appropriately.
			if (_isInMaximizedMode && _lastShowAllTiles)
			{
				// Only the axis along the side of the maximized area is capped at the measure
				// size; for Left or Right this is the height.
				switch (_maximizedTileLocation)
				{
					case MaximizedTileLocation.Left:
					case MaximizedTileLocation.Right:
						result.Height = Math.Min(result.Height, _panel.LastMeasureSize.Height);
						break;

					case MaximizedTileLocation.Top:
					case MaximizedTileLocation.Bottom:
						result.Width = Math.Min(result.Width, _panel.LastMeasureSize.Width);
						break;
				}
			}

			return result;
		}

		private GridBagLayoutManager GetOverallGridBagLayout( out bool isScrollingVertically )
		{
			GridBagLayoutManager manager;

			// There was a misunderstanding of this property. In Horizontal mode, the TileAreaPanel scrolls vertically.
			// In Vertical mode, the TileAreaPanel scrolls horizontally.
			if (_isInMaximizedMode)
			{
				// The maximized layout is invalidated on every call, so its two tile areas are
				// measured again each pass.
				manager = this.GridBagLayoutMaximizedModeOverall;
				this.GridBagLayoutMaximizedModeOverall.InvalidateLayout();
				isScrollingVertically = IsMaximizedAreaLeftOrRight;
			}
			else
			{
				switch (_tileLayoutOrder)
				{
					
					// Explicit rows and columns use the per-tile normal layout only when sized on
					// the actual size; any other sizing behavior uses the overall normal layout,
					// as the variable orders do.
					case TileLayoutOrder.UseExplicitRowColumnOnTile:
						if (ExplicitLayoutTileSizeBehavior.OnActualSize == _explicitTileSizeBehavior)
						{
							manager = this.GridBagLayoutNormal;
						}
						else
						{
							manager = this.GridBagLayoutNormalModeOverall;
						}
						break;
					
					case TileLayoutOrder.VerticalVariable:
					case TileLayoutOrder.HorizontalVariable:
						manager = this.GridBagLayoutNormalModeOverall;
						break;

					default:
						manager = this.GridBagLayoutNormal;
						break;
				}

				// There was a misunderstanding of this property. In Horizontal mode, the TileAreaPanel scrolls vertically.
				// In Vertical mode, the TileAreaPanel scrolls horizontally.
				switch (_tileLayoutOrder)
				{
					case TileLayoutOrder.Horizontal:
					case TileLayoutOrder.HorizontalVariable:
						isScrollingVertically = true;
						break;

					default:
						isScrollingVertically = false;
						break;
				}
			}

			return manager;
		}

		#endregion Internal

		#region Private

		#endregion Private

		#endregion Methods
	}
}
