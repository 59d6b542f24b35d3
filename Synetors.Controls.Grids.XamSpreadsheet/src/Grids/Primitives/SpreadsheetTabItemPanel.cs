/*
 * Lays out a spreadsheet's sheet tabs in one row, starting at the tab manager's first visible
 * index, and lets the user drag selected sheets to a new position. Each measure rebuilds _tabs
 * from the manager's tabs, reusing containers keyed by tab info and removing stale ones. Arrange,
 * hit testing and drop-indicator placement then index into _tabs, and arrange writes scroll state
 * back to the manager. A drag starts in StartDrag, which captures the mouse. OnMouseMove updates
 * the target index and auto-scroll timer, left-button up commits through EndDrag(false), and lost
 * capture, any mouse down or a manager change cancel it.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Synetors.Controls.Primitives;
using System.Collections.Generic;
using Synetors.Documents.Excel;
using KnownBoxes = Synetors.KnownBoxes;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Specialized panel for displaying sheet tabs in the <see cref="XamSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetTabItemPanel : Panel
	{
		#region Members

		/// <summary>
		/// Supplies tabs, first visible index and spacing; arrange writes ActualWidth,
		/// IsNextItemOutOfView and IsPreviousItemOutOfView back to it.
		/// </summary>
		private SpreadsheetTabManager _tabManager;
		private IPropertyChangeListener _listener;
		/// <summary>
		/// Containers in the same order as the manager's Tabs; the drag code treats a position here
		/// as the tab's Index.
		/// </summary>
		private List<SpreadsheetTabItem> _tabs;
		/// <summary>
		/// Set when the active tab changes or an active item asks to be brought into view; the next
		/// arrange consumes and clears it.
		/// </summary>
		private bool _bringActiveIntoView;
		private RectangleGeometry _clipGeometry;
        private SpreadsheetResourceProvider _resourceProvider;

		// members for supporting dnd of the sheet tabs
		private SpreadsheetTabInfo _tabBeingDragged;
		/// <summary>
		/// Drop position as the index the dragged tab should land before; _tabs.Count means after
		/// the last tab, -1 when no drag is active.
		/// </summary>
		private int _newTabIndex;
		private DispatcherTimer _dragScrollTimer;
		/// <summary>
		/// True when auto-scroll moves toward earlier tabs.
		/// </summary>
		private bool _dragScrollPrevious;
		private CustomCursorHelper _cursorHelper;
		private InfoTipHelper _dragIndicator;
		/// <summary>
		/// Marks that the drop indicator must be repositioned after the next arrange, once tab
		/// positions are final.
		/// </summary>
		private bool _isPositionIndicatorPending;

		#endregion //Members	
    
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SpreadsheetTabItemPanel"/>
		/// </summary>
		public SpreadsheetTabItemPanel()
		{
			// Routes change notifications from the observed tab manager to
			// OnPrivateSubObjectPropertyChanged; it is attached and detached in the TabManager
			// setter.
			_listener = new PropertyChangeListener<SpreadsheetTabItemPanel>(this, OnPrivateSubObjectPropertyChanged, false);
			_tabs = new List<SpreadsheetTabItem>();
			_clipGeometry = new RectangleGeometry();
			_cursorHelper = new CustomCursorHelper(this, false);
			// Tabs placed at negative X or past the right edge are cut off by this clip, which
			// arrange resizes.
			this.Clip = _clipGeometry;
			this.RequestBringIntoView += new RequestBringIntoViewEventHandler(OnRequestBringIntoView);
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region ArrangeOverride

		/// <summary>
		/// Content arrangement.
		/// </summary>
		/// <param name="finalSize">The <see cref="Size"/> that control uses to arrange its child elements.</param>
		/// <returns>The actual size that is used after the control is arranged in the layout.</returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// Zero width makes the first arranged tab start at X = 0 with no spacing before it.
			Rect finalRect = new Rect(0, 0, 0, finalSize.Height);

			if (_tabManager != null)
				_tabManager.ActualWidth = finalSize.Width;

			if (_tabs.Count > 0)
			{
				// BringIntoView can change FirstVisibleTabIndex, so it runs before that index is
				// read below.
				if (_bringActiveIntoView && _tabManager.ActiveTab != null)
					_tabManager.BringIntoView(_tabManager.ActiveTab.Index);

				int firstVisibleTab = Math.Min(_tabManager.FirstVisibleTabIndex, _tabs.Count - 1);
				int count = _tabs.Count;
				double remainingWidth = finalSize.Width;
				int thirdPassStartIndex = 0;
				int visibleTabCount = 0;
				for (int i = firstVisibleTab; i < count; i++)
				{
					// Zero-width (hidden) tabs do not advance X, and Max keeps a negative spacing
					// from moving X backwards; with the default spacing of -1, a 50-wide tab at 0
					// puts the next at 49, overlapping by one pixel.
					if (finalRect.Width > 0)
						finalRect.X += Math.Max(finalRect.Width + _tabManager.InterTabSpacing, 0.0);

					var child = _tabs[i];
					var desiredSize = child.DesiredSize;
					finalRect.Width = desiredSize.Width;
					child.Arrange(finalRect);
					if (finalRect.Width > 0)
					{
						visibleTabCount++;
						// Counts visible tabs that start after the summed widths (spacing ignored)
						// already exceeded the panel width.
						if (remainingWidth < 0)
							thirdPassStartIndex++;
					}
					remainingWidth -= finalRect.Width;
				}
				// A single visible tab wider than the panel does not count as overflow: one
				// 300-wide tab in a 200-wide panel gives thirdPassStartIndex 0 and visibleTabCount
				// 1, so false.
				bool result = finalRect.Right > finalSize.Width && (thirdPassStartIndex > 0 || visibleTabCount > 1);
				_tabManager.IsNextItemOutOfView = result;

				// Tabs before the first visible one are placed right to left at negative X, so
				// they are clipped but still have positions.
				finalRect.X = 0;
				for (int i = firstVisibleTab - 1; i >= 0; i--)
				{
					var child = _tabs[i];
					finalRect.Width = child.DesiredSize.Width;
					finalRect.X -= Math.Max(finalRect.Width + _tabManager.InterTabSpacing, 0.0);
					child.Arrange(finalRect);
				}

				// X stays at 0 only when every earlier tab is zero-width or there are none.
				_tabManager.IsPreviousItemOutOfView = finalRect.X < 0;
			}

			// Indicator placement transforms arranged tab positions, so it must follow
			// arrangement.
			if (_isPositionIndicatorPending)
				PositionDropIndicator();

			_bringActiveIntoView = false;

			_clipGeometry.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);

			return finalSize;
		}

		#endregion //ArrangeOverride

		#region MeasureOverride

		/// <summary>
		/// Determines the desired size of the control.
		/// </summary>
		/// <param name="availableSize">The size available in the layout.</param>
		/// <returns>The <see cref="Size"/> this control should be rendered at.</returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			Size desiredSize = new Size();

			// Existing containers keyed by tab info; entries still here after the loop belong to
			// tabs that no longer exist.
			Dictionary<SpreadsheetTabInfo, SpreadsheetTabItem> unusedItemContainers = _tabs.ToDictionary<SpreadsheetTabItem, SpreadsheetTabInfo>(t => t.Tab);
			_tabs.Clear();

			if (_tabManager != null)
			{
				// Infinite width lets each tab report its natural width.
				Size constraint = new Size(double.PositiveInfinity, availableSize.Height);
				int firstVisibleTab = _tabManager.FirstVisibleTabIndex;
				bool reverseTabZIndex = this.ReverseTabZIndex;

				foreach (var tabInfo in _tabManager.Tabs)
				{
					SpreadsheetTabItem child;
					if (unusedItemContainers.TryGetValue(tabInfo, out child))
						unusedItemContainers.Remove(tabInfo);
					else
					{
						child = new SpreadsheetTabItem();
						child.Tab = tabInfo;
						child.ReverseZIndex = reverseTabZIndex;
						child.ResourceProvider = _resourceProvider;
						this.Children.Add(child);
					}

					_tabs.Add(child);
					child.Measure(constraint);
					tabInfo.ActualWidth = child.DesiredSize.Width;
					// Only tabs from the first visible one onward add to the desired width, using
					// the same spacing rule as arrange.
					if (tabInfo.Index >= firstVisibleTab)
					{
						if (desiredSize.Width > 0)
							desiredSize.Width = desiredSize.Width + Math.Max(child.DesiredSize.Width + _tabManager.InterTabSpacing, 0.0);
						else
							desiredSize.Width = desiredSize.Width + child.DesiredSize.Width;
					}
					desiredSize.Height = Math.Max(desiredSize.Height, child.DesiredSize.Height);
				}
			}

			// Stale containers are removed and detached from their tab and resources.
			foreach (var entry in unusedItemContainers)
			{
				this.Children.Remove(entry.Value);
				entry.Value.ResourceProvider = null;
				entry.Value.Tab = null;
			}

			// The desired width never exceeds the available width; overflow is handled by
			// scrolling and clipping.
			if (desiredSize.Width > availableSize.Width)
				desiredSize.Width = availableSize.Width;

			return desiredSize;
		}

		#endregion //MeasureOverride

		#region OnLostMouseCapture

		/// <summary>
		/// Invoked when the object loses mouse capture. 
		/// </summary>
		/// <param name="e">System.Windows.Input.MouseEventArgs that contains the event data.</param>
		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			base.OnLostMouseCapture(e);
			// Losing capture cancels the drag without moving any sheets.
			EndDrag(true);
		}

		#endregion //OnLostMouseCapture

		#region OnMouseDown

		/// <summary>
		/// This is called when a MouseButtonEvent reaches the element on its route that has this handler implemented.  
		/// </summary>
		/// <param name="e">The event data</param> 
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			// Any button press cancels a drag in progress; only left-button up commits it.
			EndDrag(true);

			base.OnMouseDown(e);
		}

		#endregion

		#region OnMouseLeftButtonUp

		/// <summary>
		/// Called when this element gets a MouseLeftButtonUp event.
		/// </summary>
		/// <param name="e">The event data</param>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (_tabBeingDragged != null )
			{
				EndDrag(false);
				e.Handled = true;
			}

			base.OnMouseLeftButtonUp(e);
		}

		#endregion //OnMouseLeftButtonUp	

		#region OnMouseMove

		/// <summary>
		/// Called when this element receives a MouseMove event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if ( _tabBeingDragged != null )
			{
				Point pos = e.GetPosition(this);

				// Auto-scroll can move tabs before the next arrange, so the indicator is
				// repositioned then.
				_isPositionIndicatorPending = true;
				int oldNewTabIndex = _newTabIndex;

				_cursorHelper.ProcessMouseMove(e);

				// Left of the panel: scroll backward and target the first visible tab.
				if (pos.X < 0)
				{
					StartDragScrollTimer(true);
					_newTabIndex = _tabManager.FirstVisibleTabIndex;
				}
				else if ( pos.X > this.ActualWidth)
				{
					StartDragScrollTimer(false);
					// Past the right edge: target the slot after the last fully visible tab.
					_newTabIndex = _tabManager.GetLastFullyVisibleTab() + 1;
				}
				else
				{
					StopDragScrollTimer();
					_newTabIndex = GetTabFromPoint(pos.X);
				}

				// The indicator is shown again only when the target actually changed.
				if (oldNewTabIndex != _newTabIndex)
					PositionDropIndicator();

				e.Handled = true;
			}
		}

		#endregion //OnMouseMove			

		#endregion //Base Class Overrides

		#region Properties

		#region Public Properties

		#region InterTabSpacing

		/// <summary>
		/// Identifies the <see cref="InterTabSpacing"/> dependency property
		/// </summary>
		public static readonly DependencyProperty InterTabSpacingProperty =
			DependencyPropertyUtilities.Register("InterTabSpacing",
			typeof(double),
			typeof(SpreadsheetTabItemPanel),
			DependencyPropertyUtilities.CreateMetadata(-1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
				// The manager's spacing is what measure and arrange read, so changes are pushed to
				// it.
				SpreadsheetTabItemPanel tabPanel = (SpreadsheetTabItemPanel)d;
				if (tabPanel._tabManager != null)
					tabPanel._tabManager.InterTabSpacing = (double)e.NewValue;
			})
		);

		/// <summary>
		/// Specifies the number of pixels between the <see cref="XamSpreadsheet"/> tabs.
		/// </summary>
		/// <seealso cref="InterTabSpacingProperty"/>
		public double InterTabSpacing
		{
			get { return (double)this.GetValue(InterTabSpacingProperty); }
			set { this.SetValue(InterTabSpacingProperty, value); }
		}

		#endregion //InterTabSpacing

		#region ReverseTabZIndex

		/// <summary>
		/// Identifies the <see cref="ReverseTabZIndex"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ReverseTabZIndexProperty =
			DependencyPropertyUtilities.Register("ReverseTabZIndex",
			typeof(bool),
			typeof(SpreadsheetTabItemPanel),
			DependencyPropertyUtilities.CreateMetadata(KnownBoxes.FalseBox, OnReverseTabZIndexChanged)
		);

		private static void OnReverseTabZIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetTabItemPanel tabPanel = (SpreadsheetTabItemPanel)d;
			bool reverse = (bool)e.NewValue;
			// Existing containers are updated here; new ones take the value in MeasureOverride.
			foreach (SpreadsheetTabItem sheetTabItem in tabPanel._tabs)
			{
				sheetTabItem.ReverseZIndex = reverse;
			}
		}

		/// <summary>
		/// Specifies if new items should be inserted at the start (zIndex = -1) of this <see cref="Panel"/>'s <see cref="UIElementCollection"/> 
		/// as opposed to the end (zIndex = 1).
		/// </summary>
		/// <seealso cref="ReverseTabZIndexProperty"/>
		public bool ReverseTabZIndex
		{
			get { return (bool)this.GetValue(ReverseTabZIndexProperty); }
			set { this.SetValue(ReverseTabZIndexProperty, value); }
		}

		#endregion //ReverseTabZIndex

		#endregion //Public Properties

			#region Internal Properties

		internal SpreadsheetResourceProvider ResourceProvider
		{
			get
			{
				return _resourceProvider;
			}
			set
			{
				// Existing tab containers receive the new provider; new ones receive it in
				// MeasureOverride.
				if (value != _resourceProvider)
				{
					_resourceProvider = value;
					foreach (SpreadsheetTabItem sheetTabItem in _tabs)
						sheetTabItem.ResourceProvider = value;
				}
			}
		}

		internal SpreadsheetTabManager TabManager
		{
			get { return _tabManager; }
			set
			{
				if (value != _tabManager )
				{
					// The detached manager gets -1, this property's default, back.
					if (_tabManager != null)
						_tabManager.InterTabSpacing = -1;

					// A drag's indices refer to the old manager's tabs, so it is cancelled.
					EndDrag(true);

					PropertyChangeListenerList.ManageListenerHelper(ref _tabManager, value, _listener, true);

					this.InvalidateMeasure();

					// The new manager takes this panel's current spacing.
					if (value != null)
						value.InterTabSpacing = this.InterTabSpacing;
				}
			}
		}

		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		#region Private Methods

		private Rect CalculateDropIndicatorPosition(Size contentSize, Rect proposedRect, InfoTipHelper helper)
		{
			SpreadsheetTabItem tabAfterTarget;
			double offset = 0;
			// A target before the first visible tab anchors at that tab's left edge; a target past
			// the end anchors at the last tab's right edge through offset.
			if (_newTabIndex < _tabManager.FirstVisibleTabIndex)
				tabAfterTarget = _tabs[_tabManager.FirstVisibleTabIndex];
			else if (_newTabIndex >= _tabs.Count)
			{
				tabAfterTarget = _tabs.Last();
				offset = tabAfterTarget.ActualWidth;
			}
			else
				tabAfterTarget = _tabs[_newTabIndex];

			double x = tabAfterTarget.TransformToAncestor(this).Transform(new Point(offset, 0)).X;
			// Centers the indicator horizontally on the insertion point and places it fully above
			// the panel's top edge.
			return new Rect(x - contentSize.Width / 2, -contentSize.Height, contentSize.Width, contentSize.Height);
		}

		private void EndDrag(bool cancel)
		{
			if (this._tabBeingDragged != null)
			{
				// State is cleared before ReleaseMouseCapture because releasing raises
				// OnLostMouseCapture, which calls EndDrag again; with _tabBeingDragged null that
				// call does nothing.
				var indicator = _dragIndicator;

				var newIndex = _newTabIndex;
				var tab = _tabBeingDragged;

				_newTabIndex = -1;
				_isPositionIndicatorPending = false;
				_dragIndicator = null;
				_tabBeingDragged = null;
				this.ReleaseMouseCapture();
				StopDragScrollTimer();
				_cursorHelper.HideTemplate();
				_cursorHelper.Clear();

				// clean-up the drag indicator 
				if (indicator != null)
				{
					indicator.Hide();
					indicator.Dispose();
				}

				if (!cancel)
				{
					// actually move the sheets
					Workbook workbook = _tabManager.Workbook;
					if (workbook != null)
					{
						// get the ordered collection of tabs - moving needs to be done from last to first so indices aren't changed by moving items
						var orderedSheetTabs = _tabManager.SelectedTabs.OrderByDescending(t => t.Index).ToArray();
						// Dropping at the tab's own index or just after it leaves it in place; for
						// a tab at 3, targets 3 and 4 move nothing.
						bool tabIndexChanged = newIndex != tab.Index && newIndex != tab.Index + 1;
						if (tabIndexChanged)
						{
							// In descending order, each selected tab before the target decrements
							// newIndex first; with selected tabs 1 and 2 dropped at 5, tab 2 goes
							// to 4, then tab 1 to 3.
							foreach (var selTab in orderedSheetTabs)
							{
								if (selTab.Index < newIndex)
									newIndex--;

								selTab.Worksheet.MoveToIndex(newIndex);
							}

							var activeTab = this._tabManager.ActiveTab;
							if (activeTab != null)
							{
								// After a move only the active tab stays selected.
								if (_tabManager.SelectedTabs.Count > 1)
								{
									// deselect the other tabs
									var tabs = _tabManager.SelectedTabs.ToArray();
									foreach (var selTab in tabs)
									{
										if (selTab != activeTab)
											selTab.Worksheet.DisplayOptions.IsTabSelected = false;
									}
								}

								if (activeTab.Element != null)
									activeTab.Element.BringIntoView();
							}
						}
					}
				}

			}
		}

		private int GetTabFromPoint(double pos)
		{
			// Uses the same layout arithmetic as arrange; any point up to a visible tab's right
			// edge returns that tab, meaning insert before it, and a point past all tabs returns
			// _tabs.Count.
			int firstVisibleTab = Math.Min(_tabManager.FirstVisibleTabIndex, _tabs.Count - 1);
			int count = _tabs.Count;
			double width = 0;
			double offset = 0;
			for (int i = firstVisibleTab; i < count; i++)
			{
				offset += Math.Max(width + _tabManager.InterTabSpacing, 0.0);

				var child = _tabs[i];
				width = child.DesiredSize.Width;

				if (width > 0 && pos <= offset + width)
					return i;
			}

			return _tabs.Count;
		}

		private void OnDragScrollTimerTick(object sender, EventArgs e)
		{
			// Each tick scrolls one step only while tabs remain hidden in that direction, then
			// retargets the tab at the new edge.
			if (_dragScrollPrevious && _tabManager.IsPreviousItemOutOfView)
			{
				_tabManager.Execute(SheetTabAction.ScrollPrevious);
				_isPositionIndicatorPending = true;
				_newTabIndex = _tabManager.FirstVisibleTabIndex;
			}
			else if (!_dragScrollPrevious && _tabManager.IsNextItemOutOfView)
			{
				_tabManager.Execute(SheetTabAction.ScrollNext);
				_isPositionIndicatorPending = true;
				_newTabIndex = _tabManager.GetLastFullyVisibleTab() + 1;
			}
		}

		private void OnPrivateSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			NotifyCollectionChangedEventArgs collectionChangedArgs = extraInfo as NotifyCollectionChangedEventArgs;
			if (collectionChangedArgs != null)
			{
				// A change in the tab collection needs a measure so containers are reconciled.
				if (sender is IEnumerable<SpreadsheetTabInfo>)
				{
					this.InvalidateMeasure();
					this.InvalidateArrange();
					return;
				}
			}
			else
			{
				SpreadsheetTabManager tabManager = sender as SpreadsheetTabManager;
				if (null != tabManager)
				{
					switch (property)
					{
						case "FirstVisibleTabIndex":
						case "InterTabSpacing":
							this.InvalidateMeasure();
							this.InvalidateArrange();
							return;
						case "ActiveTab":
							// Only arrange is needed; it scrolls the active tab into view before
							// placing tabs.
							_bringActiveIntoView = true;
							this.InvalidateArrange();
							return;
						default:
							break;
					}
				}
				else
				{
					SpreadsheetTabInfo tabInfo = sender as SpreadsheetTabInfo;

					if (null != tabInfo)
					{
						switch (property)
						{
							// Hidden tabs measure to zero width, so visibility changes need a new
							// measure.
							case "Visibility":
								this.InvalidateMeasure();
								this.InvalidateArrange();
								return;
							default:
								break;
						}
					}
				}
			}
		}

		private static void OnPrivateSubObjectPropertyChanged(SpreadsheetTabItemPanel panel, object sender, string property, object extraInfo)
		{
			// Forwards to the instance handler for the given panel.
			panel.OnPrivateSubObjectPropertyChanged(sender, property, extraInfo);
		}

		private void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
		{
			// Finds which direct child tab item contains the element requesting view.
			SpreadsheetTabItem item = PresentationUtilities.GetImmediateDescendant(e.OriginalSource as DependencyObject, this) as SpreadsheetTabItem;
			
			if (item != null)
			{
				// The active tab is deferred to arrange and the event is handled; other tabs
				// scroll immediately and the event continues.
				if (item.IsActive)
				{
					_bringActiveIntoView = true;
					this.InvalidateArrange();
					e.Handled = true;
				}
				else if (item.Tab != null)
					_tabManager.BringIntoView(item.Tab.Index);
			}
		}

		private void PositionDropIndicator()
		{
			// The indicator exists only when a drop template was found, so Show may be skipped.
			_isPositionIndicatorPending = false;

			if (_dragIndicator != null)
				_dragIndicator.Show();
		}

		#endregion //Private Methods

		#region Internal Methods

		internal void StartDrag(SpreadsheetTabItem sheetTabItem, Point? pt)
		{
			// Cancels any earlier drag before starting this one.
			this.EndDrag(true);

			this._newTabIndex = sheetTabItem.Tab.Index;
			this._tabBeingDragged = sheetTabItem.Tab;

			// Without mouse capture the drag cannot track moves, so it does not start.
			if (!this.CaptureMouse())
			{
				this._tabBeingDragged = null;
				return;
			}

			if (_tabBeingDragged != null)
			{
				// create the indicator
				var template = _resourceProvider != null ? _resourceProvider[SpreadsheetResourceId.TabDropIndicatorTemplate] as DataTemplate : null;
				if (template != null)
				{
					ContentControl content = new ContentControl();
					content.ContentTemplate = template;
					_dragIndicator = new InfoTipHelper(content, this, this, Rect.Empty, new Point(), InfoTipPlacement.AboveExclusionAndLeftOfMouse);
					_dragIndicator.CustomCallback = CalculateDropIndicatorPosition;
				}

				SpreadsheetCursorManager.InitializeCursorHelper(SpreadsheetCursor.DragSheet, _cursorHelper);
				_cursorHelper.ShowTemplate();

				PositionDropIndicator();
			}
		}

		private void StartDragScrollTimer(bool previous)
		{
			_dragScrollPrevious = previous;

			if (_dragScrollTimer == null)
			{
				_dragScrollTimer = new DispatcherTimer(DispatcherPriority.Render);
				// Each tick scrolls at most one step, so auto-scroll moves up to four steps per
				// second.
				_dragScrollTimer.Interval = TimeSpan.FromSeconds(0.25);
				_dragScrollTimer.Tick += OnDragScrollTimerTick;
			}

			// Moving farther outside the panel while scrolling does not restart the interval.
			if (!_dragScrollTimer.IsEnabled)
				_dragScrollTimer.Start();
		}

		private void StopDragScrollTimer()
		{
			// The timer is kept for reuse by the next drag.
			if (_dragScrollTimer != null)
				_dragScrollTimer.Stop();
		}

		#endregion //Internal Methods

		#endregion //Methods
	}
}
