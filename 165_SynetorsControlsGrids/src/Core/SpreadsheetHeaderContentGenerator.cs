/*
 * Builds and positions the text headers of a spreadsheet row or column scroll region, using one
 * drawing visual per visible item. MeasureOverride rebuilds the index-to-header map from the
 * region's visible item positions and reuses the visuals of headers that scrolled away. It sizes
 * each header through InitializeHeaderInfo and reports the widest (row) or tallest (column)
 * header, plus padding, back to the region as its preferred extent. ArrangeOverride then walks the
 * same positions, refreshes headers whose state changed, clips oversize text and centres each
 * header in its cell. Property-change notifications from the region and its resource provider
 * decide which of these two passes to rerun.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core
{
	#region SpreadsheetHeaderContentGeneratorBase

	/// <summary>
	/// Holds the header map and the measure and arrange logic shared by header generators; derived
	/// classes supply the visual type, text sizing, clipping and the invalidation hooks.
	/// </summary>
	internal abstract class SpreadsheetHeaderContentGeneratorBase<TVisual> : LayerContentGenerator<SpreadsheetScrollRegion> where TVisual : class
	{
		#region HeaderInfo
		/// <summary>
		/// Per-header data: Width and Height are the unzoomed size of the header text, State is the
		/// last applied header state, and IsVerified tells whether the visual already matches that
		/// text and state.
		/// </summary>
		internal abstract class HeaderInfo
		{
			internal double Width;
			internal double Height;

			internal SpreadsheetHeaderState State;

			internal bool IsVerified;

			internal TVisual Visual;

			internal abstract void RemoveClip();
			internal abstract void InitializeClip(double x, double y, double width, double height);
			internal abstract void SetOffset(double x, double y);
		}
		#endregion //HeaderInfo

		#region Abstract Members
		protected abstract HeaderInfo CreateHeaderInfo();
		protected abstract TVisual CreateVisual();
		protected abstract void InitializeHeaderInfo(SpreadsheetScrollRegion scrollRegion, HeaderInfo header, int headerIndex, string headerText);
		protected abstract void InvalidateHeaderRender();
		protected abstract void InvalidateHeaderLayout();
		protected abstract void InvalidateSpreadsheetAreaLayout();

		protected abstract void RemoveAllVisuals();
		protected abstract void RemoveVisual(TVisual visual);
		#endregion //Abstract Members

		#region Member Variables

		/// <summary>
		/// Listener registered on the scroll region in the constructor; it routes the region's
		/// notifications to OnSubObjectPropertyChanged.
		/// </summary>
		private IPropertyChangeListener _listener;
		/// <summary>
		/// Headers of the currently visible items, keyed by worksheet item index; rebuilt on every
		/// measure.
		/// </summary>
		private Dictionary<int, HeaderInfo> _headers;
		/// <summary>
		/// Extent reported by the last measure; only a change from this value pushes
		/// PreferredHeaderExtent and invalidates the surrounding layout.
		/// </summary>
		private double _previousDesiredExtent;
		/// <summary>
		/// Header without a visual, built from the text for index 100 and used only as a lower
		/// bound for the measured extent; while it is null, the next measure re-initializes every
		/// visible header.
		/// </summary>
		private HeaderInfo _measureHeaderInfo;

		#endregion //Member Variables

		#region Constructor
		internal SpreadsheetHeaderContentGeneratorBase(SpreadsheetScrollRegion rowOrColumn, ElementLayerInfo layerInfo)
			: base(rowOrColumn, layerInfo)
		{
			_headers = new Dictionary<int, HeaderInfo>();
			_listener = new PropertyChangeListener<SpreadsheetHeaderContentGeneratorBase<TVisual>>(this, OnSubObjectPropertyChanged, false);
			// Subscribes to the scroll region so its property and collection changes reach
			// OnSubObjectPropertyChanged.
			SpreadsheetUtilities.AddListener(rowOrColumn, _listener, true);
		}
		#endregion //Constructor

		#region Base Class Overrides

		#region ArrangeOverride
		/// <summary>
		/// Positions each visible header centred in its item's cell, working in unzoomed units. It
		/// relies on MeasureOverride having created a header for every index in
		/// ActualItemPositions, because a missing one makes the dictionary indexer throw.
		/// </summary>
		protected internal override Rect ArrangeOverride(Size finalSize)
		{
			Rect bounds = new Rect(0, 0, finalSize.Width, finalSize.Height);

			SpreadsheetScrollRegion scrollRegion = this.Control;
			double zoomLevel = scrollRegion.ZoomLevel;
			bool isRowRegion = scrollRegion is SpreadsheetRowScrollRegion;
			// Dividing by the zoom level converts the final size to unzoomed units; for example, a
			// width of 200 at zoom 2 gives right = 100.
			double left = 0, top = 0, right = finalSize.Width / zoomLevel, bottom = finalSize.Height / zoomLevel;
			// The positions are item boundaries, so n items give n + 1 values and item i spans
			// positions i to i + 1; visibleItems is read by the same index.
			double[] itemPositions = scrollRegion.GetRelativeItemPositions(false, true);
			int itemCount = itemPositions.Length - 1;
			ObservableCollectionExtended<WorksheetItemPosition> visibleItems = scrollRegion.ActualItemPositions;
			bool hasVisibleSelection = scrollRegion.HasAnyVisibleSelection();
			ISpreadsheetResourceProvider resourceProvider = scrollRegion.ResourceProvider;

			// The cross-axis extent is the same for every item, and only the scrolling axis is
			// updated per item below; heights lose one unit both here and per row.
			double itemWidth = Math.Max(right - left, 0);
			double itemHeight = Math.Max(bottom - top - 1, 0);
			for (int i = 0; i < itemCount; i++)
			{
				double start = itemPositions[i];
				double end = itemPositions[i + 1];
				WorksheetItemPosition worksheetItem = visibleItems[i];

				HeaderInfo header = _headers[worksheetItem.Index];
				if (isRowRegion)
				{
					top = start;
					bottom = end;
					itemHeight = Math.Max(bottom - top - 1, 0);
				}
				else
				{
					left = start;
					right = end;
					itemWidth = Math.Max(right - left, 0);
				}

				SpreadsheetHeaderState state = scrollRegion.GetHeaderState(worksheetItem.Index);
				// A verified header whose state changed is re-initialized and marked unverified,
				// so SetOffset redraws it with the new foreground. An unverified header will be
				// drawn anyway, so only its state is recorded.
				if (header.IsVerified)
				{
					if (header.State != state)
					{
						header.IsVerified = false;
						header.State = state;
						this.InitializeHeaderInfo(scrollRegion, header, worksheetItem.Index, scrollRegion.GetHeaderText(worksheetItem.Index));
					}
				}
				else
				{
					header.State = state;
				}

				// When the text is larger than the cell on either axis, a centred clip no larger
				// than the cell is applied; for example, a 50-wide header in a 30-wide cell is
				// clipped to width 30 starting at x = 10.
				if (header.Width > itemWidth || header.Height > itemHeight)
				{
					double width = Math.Min(itemWidth, header.Width);
					double height = Math.Min(itemHeight, header.Height);
					header.InitializeClip(header.Width / 2 - width / 2,
							header.Height / 2 - height / 2,
							width,
							height);
				}
				else
				{
					header.RemoveClip();
				}

				// Centres the header in its cell: left 0, cell width 40 and header width 10 give
				// an x offset of 15. A pending redraw happens inside SetOffset, so IsVerified is
				// set only afterwards.
				header.SetOffset(left + itemWidth / 2 - header.Width / 2,
					top + itemHeight / 2 - header.Height / 2);
				header.IsVerified = true;
			}

			return bounds;
		}
		#endregion //ArrangeOverride

		#region MeasureOverride
		/// <summary>
		/// Rebuilds the header map for the visible items and returns a desired size whose only
		/// non-zero side is the cross axis: the largest zoomed header plus padding.
		/// </summary>
		protected internal override Size MeasureOverride(Size availableSize)
		{
			#region Setup

			SpreadsheetScrollRegion scrollRegion = this.Control;
			Size measuredSize = default(Size);
			bool isRowRegion = scrollRegion is SpreadsheetRowScrollRegion;
			double zoomLevel = scrollRegion.ZoomLevel;

			if (scrollRegion == null || scrollRegion.ActualItemPositions.Count == 0)
			{
				this.RemoveAllVisuals();
				_headers.Clear();
			}
			else
			{
				// Headers for indexes that are still visible are carried over; whatever is left in
				// oldHeaders afterwards belongs to items that scrolled out of view.
				Dictionary<int, HeaderInfo> oldHeaders = new Dictionary<int, HeaderInfo>(_headers);

				_headers.Clear();
				foreach (WorksheetItemPosition item in scrollRegion.ActualItemPositions)
				{
					HeaderInfo existingValue;
					if (oldHeaders.TryGetValue(item.Index, out existingValue))
					{
						_headers.Add(item.Index, existingValue);
						oldHeaders.Remove(item.Index);
					}
				}

				// Visuals of departed headers are reused for new indexes, taken from the end of
				// the list so RemoveAt stays cheap.
				List<TVisual> visuals = new List<TVisual>(oldHeaders.Values.Select(h => h.Visual));
				HeaderInfo headerInfo;
				oldHeaders.Clear();
				int visualsIndex = visuals.Count - 1;
				foreach (WorksheetItemPosition item in scrollRegion.ActualItemPositions)
				{
					// A header is (re)initialized when it is new, or for every visible item when
					// _measureHeaderInfo is null. On a failed lookup headerInfo comes back null,
					// so a new header is created.
					if (!_headers.TryGetValue(item.Index, out headerInfo) || _measureHeaderInfo == null)
					{
						if (headerInfo == null)
						{
							_headers[item.Index] = headerInfo = this.CreateHeaderInfo();
							if (visualsIndex >= 0)
							{
								headerInfo.Visual = visuals[visualsIndex];
								visuals.RemoveAt(visualsIndex--);
							}
							else
							{
								headerInfo.Visual = this.CreateVisual();
							}
						}
						int index = item.Index;
						// Marked unverified so the next arrange redraws it even if its state is
						// unchanged.
						headerInfo.IsVerified = false;
						this.InitializeHeaderInfo(scrollRegion, headerInfo, index, scrollRegion.GetHeaderText(index));
					}

					// Row headers grow the width and column headers the height, each scaled by the
					// zoom level.
					if (isRowRegion)
					{
						double newWidth = headerInfo.Width * zoomLevel;
						if (newWidth > measuredSize.Width)
							measuredSize.Width = newWidth;
					}
					else if (isRowRegion == false)
					{
						double newHeight = headerInfo.Height * zoomLevel;
						if (newHeight > measuredSize.Height)
							measuredSize.Height = newHeight;
					}
				}

				#region Remove Extra Visuals
				// Remove the extra visuals, since they didn't correspond to a visible index
				for (int i = 0, count = visuals.Count; i < count; i++)
					this.RemoveVisual(visuals[i]);
				#endregion //Remove Extra Visuals
			}

			// Created without a visual, so only its size is used.
			if (_measureHeaderInfo == null)
			{
				_measureHeaderInfo = this.CreateHeaderInfo();
				this.InitializeHeaderInfo(scrollRegion, _measureHeaderInfo, 100, scrollRegion.GetHeaderText(100));
			}
			#endregion //Setup
			#region Add Padding
			if (isRowRegion)
			{
				double newWidth = _measureHeaderInfo.Width * zoomLevel;
				if (newWidth > measuredSize.Width)
					measuredSize.Width = newWidth;
			}
			else if (isRowRegion == false)
			{
				double newHeight = _measureHeaderInfo.Height * zoomLevel;
				if (newHeight > measuredSize.Height)
					measuredSize.Height = newHeight;
			}

			// Padding is in device-independent units scaled by 96 / DPI: at 96 DPI the two steps
			// add 3 and 1 (4 in total), at 192 DPI they add 1.5 and 0.5.
			if (isRowRegion)
				measuredSize.Width += (3 * (96.0 / scrollRegion.DpiX));
			else
				measuredSize.Height += (3 * (96.0 / scrollRegion.DpiY));

			// add some padding into our calculation so that all headers don't draw up against the edge
			if (isRowRegion)
				measuredSize.Width += (96.0 / scrollRegion.DpiX);
			else
				measuredSize.Height += (96.0 / scrollRegion.DpiY);

			#endregion //Add Padding

			#region Notify Changes if Necessary
			// An unchanged extent leaves the region and the surrounding layout alone.
			double desiredExtent = isRowRegion ? measuredSize.Width : measuredSize.Height;
			if (desiredExtent != _previousDesiredExtent)
			{
				_previousDesiredExtent = desiredExtent;
				if (scrollRegion != null)
					scrollRegion.PreferredHeaderExtent = desiredExtent;
				this.InvalidateSpreadsheetAreaLayout();
			}
			#endregion //Notify Changes if Necessary

			#region Return desired size
			return measuredSize;
			#endregion //Return desired size
		}
		#endregion //MeasureOverride

		#endregion //Base Class Overrides

		#region Properties
		/// <summary>
		/// Live view of the map's values; the contents change on every measure.
		/// </summary>
		protected IEnumerable<HeaderInfo> Headers { get { return _headers.Values; } }
		#endregion //Properties

		#region Methods

		#region Static Methods

		#region GetForegroundId
		/// <summary>
		/// Maps a header state to the row or column foreground resource; any unlisted state falls
		/// back to the normal color.
		/// </summary>
		protected static SpreadsheetResourceId GetForegroundId(bool isRowHeader, SpreadsheetHeaderState state)
		{
			switch (state)
			{
				default:
				case SpreadsheetHeaderState.Normal:
					return isRowHeader ? SpreadsheetResourceId.RowHeaderForegroundColor : SpreadsheetResourceId.ColumnHeaderForegroundColor;
				case SpreadsheetHeaderState.IsSelected:
					return isRowHeader ? SpreadsheetResourceId.RowHeaderSelectedForegroundColor : SpreadsheetResourceId.ColumnHeaderSelectedForegroundColor;
				case SpreadsheetHeaderState.HasCellsWithSelection:
					return isRowHeader ? SpreadsheetResourceId.RowHeaderHasCellsWithSelectionForegroundColor : SpreadsheetResourceId.ColumnHeaderHasCellsWithSelectionForegroundColor;
				case SpreadsheetHeaderState.IsHotTracked:
					return isRowHeader ? SpreadsheetResourceId.RowHeaderHotTrackedForegroundColor : SpreadsheetResourceId.ColumnHeaderHotTrackedForegroundColor;
				case SpreadsheetHeaderState.IsHotTrackedSelected:
					return isRowHeader ? SpreadsheetResourceId.RowHeaderHotTrackedSelectedForegroundColor : SpreadsheetResourceId.ColumnHeaderHotTrackedSelectedForegroundColor;
			}
		}
		#endregion //GetForegroundId

		#endregion //Static Methods

		#region OnSubObjectPropertyChanged
		/// <summary>
		/// Turns notifications into invalidations: inovkeArrange calls InvalidateHeaderLayout and
		/// invokeRender calls InvalidateHeaderRender, which the WPF generator maps to measure and
		/// arrange passes. Clearing _measureHeaderInfo forces every visible header's text to be
		/// rebuilt on the next measure.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool inovkeArrange = false;
			bool invokeRender = false;
			if (extraInfo is System.Collections.Specialized.NotifyCollectionChangedEventArgs)
			{
				SpreadsheetScrollRegion scrollRegion = this.Control;
				// A collection change on the visible positions needs both passes; a change in any
				// other list of int ranges needs only the render pass.
				if (sender == scrollRegion.ActualItemPositions)
					invokeRender = inovkeArrange = true;
				else if (sender is IList<Synetors.Range<int>>)
					invokeRender = true;
			}
			else if (sender is SpreadsheetScrollRegion)
			{
				switch (property)
				{
					case "ZoomLevel":
						invokeRender = inovkeArrange = true;
						this.InvalidateSpreadsheetAreaLayout();

						// The render cache decides whether header text must be re-measured after a
						// zoom change.
						if (this.Control.SheetPaneOwner.RenderCache.ShouldRemeasureAfterZoomLevelChanged)
							_measureHeaderInfo = null;

						break;
					case "HeaderFont":
					case "GetHeaderText":
					case "ResourceProvider":
						_measureHeaderInfo = null;
						invokeRender = inovkeArrange = true;
						break;
					case "ActualItemPositions":
						invokeRender = inovkeArrange = true;
						break;
					case "HotTrackedIndex":
					case "SelectionMode":
						invokeRender = true;
						break;
				}
			}
			else if (sender is ISpreadsheetResourceProvider)
			{
				if (property == "ResourceVersion")
				{
					_measureHeaderInfo = null;
					invokeRender = inovkeArrange = true;
				}
			}

			if (inovkeArrange)
				this.InvalidateHeaderLayout();

			if (invokeRender)
				this.InvalidateHeaderRender();
		}

		/// <summary>
		/// Static form of the handler that forwards to the given instance.
		/// </summary>
		private static void OnSubObjectPropertyChanged(SpreadsheetHeaderContentGeneratorBase<TVisual> panel,
			object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}
		#endregion //OnSubObjectPropertyChanged

		#endregion //Methods
	}
	#endregion //SpreadsheetHeaderContentGeneratorBase

	#region SpreadsheetHeaderContentGenerator

	/// <summary>
	/// Internal class responsible for generating the header content for a <see cref="SpreadsheetScrollRegion"/>.
	/// </summary>
	internal class SpreadsheetHeaderContentGenerator : SpreadsheetHeaderContentGeneratorBase<SpreadsheetHeaderContentGenerator.HeaderDrawingVisual>
	{
		#region Member Variables

		/// <summary>
		/// Hosts all header visuals; it is created on the first measure and carries the region's
		/// zoom transform and a clip.
		/// </summary>
		private VisualContainer _visualContainer;
		/// <summary>
		/// Clip of the visual container, reset to the unzoomed arranged area on every arrange.
		/// </summary>
		private RectangleGeometry _clipGeometry;

		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="SpreadsheetHeaderContentGenerator"/>
		/// </summary>
		/// <param name="rowOrColumn">The <see cref="SpreadsheetScrollRegion"/> to generate the content for</param>
		/// <param name="layerInfo">The <see cref="ElementLayerInfo"/> used to determine the context that this generator is being used in</param>
		public SpreadsheetHeaderContentGenerator(SpreadsheetScrollRegion rowOrColumn, ElementLayerInfo layerInfo)
			: base(rowOrColumn, layerInfo)
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region ArrangeOverride
		protected internal override Rect ArrangeOverride(Size finalSize)
		{
			// The base arrange positions and redraws the header visuals first. The container is
			// then arranged at the unzoomed size, because its zoom transform scales it back up.
			Rect bounds = base.ArrangeOverride(finalSize);

			SpreadsheetScrollRegion scrollRegion = this.Control;
			double zoomLevel = scrollRegion.ZoomLevel;
			Rect childrenRect = new Rect(0, 0, finalSize.Width / zoomLevel, finalSize.Height / zoomLevel);
			_visualContainer.Arrange(childrenRect);
			_clipGeometry.Rect = childrenRect;
			return bounds;
		}
		#endregion //ArrangeOverride

		#region CreateHeaderInfo
		protected override HeaderInfo CreateHeaderInfo()
		{
			return new WpfHeaderInfo(this.Control);
		}
		#endregion //CreateHeaderInfo

		#region CreateVisual
		protected override HeaderDrawingVisual CreateVisual()
		{
			HeaderDrawingVisual visual = new HeaderDrawingVisual();
			_visualContainer.Visuals.Add(visual);
			return visual;
		}
		#endregion //CreateVisual

		#region InitializeHeaderInfo
		/// <summary>
		/// Lays out the header text with the header font and the render cache's text-run properties
		/// and stores it as FormattedText, which marks the visual for a redraw. The header's size
		/// is the text size including trailing whitespace.
		/// </summary>
		protected override void InitializeHeaderInfo(SpreadsheetScrollRegion rowOrColumn, HeaderInfo header, int headerIndex, string headerText)
		{
			Brush textBrush = null;
			IWorkbookFont font = rowOrColumn.HeaderFont;
			WpfSpreadsheetRenderCache renderCache = (WpfSpreadsheetRenderCache)rowOrColumn.SheetPaneOwner.RenderCache;
			IGTextRunProperties run = renderCache.GetTextRunProperties(font, ref textBrush);
			IGFormattedText formatted = ((WpfSpreadsheetText)SpreadsheetUtilities.CreateHeaderFormattedText(headerText, run)).Text;
			WpfHeaderInfo info = (WpfHeaderInfo)header;
			info.FormattedText = formatted;
			// The header used only for measuring has no visual.
			if (info.Visual != null)
			{
				info.Visual.Index = headerIndex;
			}
			header.Height = formatted.Height;
			header.Width = formatted.WidthIncludingTrailingWhitespace;
		}
		#endregion //InitializeHeaderInfo

		#region InvalidateHeaderLayout
		/// <summary>
		/// Headers are created and sized during measure, so a header layout change triggers a
		/// measure of the panel.
		/// </summary>
		protected override void InvalidateHeaderLayout()
		{
			this.InvalidateMeasure();
		}
		#endregion //InvalidateHeaderLayout

		#region InvalidateHeaderRender
		/// <summary>
		/// Header state and redraws are applied during arrange, so a render invalidation needs only
		/// an arrange pass.
		/// </summary>
		protected override void InvalidateHeaderRender()
		{
			this.InvalidateArrange();
		}
		#endregion //InvalidateHeaderRender

		#region InvalidateSpreadsheetAreaLayout
		/// <summary>
		/// Invalidates the layout above the panel, but only while the parent's measure is valid.
		/// The utility receives the panel and its grandparent, or the parent itself when the
		/// grandparent is not a UIElement.
		/// </summary>
		protected override void InvalidateSpreadsheetAreaLayout()
		{
			if (this.Panel != null)
			{
				FrameworkElement parentElement = this.Panel.Parent as FrameworkElement;
				if (parentElement != null && parentElement.IsMeasureValid)
					Synetors.Windows.Utilities.InvalidateMeasure(this.Panel, parentElement.Parent as UIElement ?? parentElement);
			}
		}
		#endregion //InvalidateSpreadsheetAreaLayout

		#region MeasureOverride
		/// <summary>
		/// The container must exist before the base call, because the base may call CreateVisual,
		/// which adds to it. The container is re-added to the panel after OnUnloaded has removed
		/// it.
		/// </summary>
		protected internal override Size MeasureOverride(Size availableSize)
		{
			if (_visualContainer == null)
			{
				_visualContainer = new VisualContainer();
				_visualContainer.RenderTransform = this.Control.ZoomTransform;
				_visualContainer.Clip = _clipGeometry = new RectangleGeometry();
			}

			if (!this.Panel.Children.Contains(_visualContainer))
				this.Panel.Children.Add(_visualContainer);

			Size measuredSize = base.MeasureOverride(availableSize);
			double zoomLevel = this.Control.ZoomLevel;
			// Measured in unzoomed units, matching the arrange.
			_visualContainer.Measure(new Size(availableSize.Width / zoomLevel, availableSize.Height / zoomLevel));
			return measuredSize;
		}
		#endregion //MeasureOverride

		#region OnUnloaded
		/// <summary>
		/// Detaches the container but keeps it and its visuals, so the next measure can add it
		/// back.
		/// </summary>
		protected override void OnUnloaded()
		{
			if (_visualContainer == null)
				return;

			this.Panel.Children.Remove(_visualContainer);
		}
		#endregion //OnUnloaded

		#region RemoveAllVisuals
		protected override void RemoveAllVisuals()
		{
			_visualContainer.Visuals.Clear();
		}
		#endregion //RemoveAllVisuals

		#region RemoveVisual
		protected override void RemoveVisual(HeaderDrawingVisual visual)
		{
			_visualContainer.Visuals.Remove(visual);
		}
		#endregion //RemoveVisual

		#endregion //Base Class Overrides

		#region Nested Classes

		#region HeaderDrawingVisual
		/// <summary>
		/// Drawing visual that records the item index of the header it currently shows.
		/// </summary>
		internal class HeaderDrawingVisual : DrawingVisual
		{
			internal int Index;
		}
		#endregion //HeaderDrawingVisual

		#region WpfHeaderInfo
		/// <summary>
		/// WPF header state, where FormattedText holds text that has been laid out but not yet
		/// drawn.
		/// </summary>
		private class WpfHeaderInfo : HeaderInfo
		{
			internal IGFormattedText FormattedText;
			private readonly SpreadsheetScrollRegion ScrollRegion;

			internal WpfHeaderInfo(SpreadsheetScrollRegion scrollRegion)
			{
				this.ScrollRegion = scrollRegion;
			}

			internal override void RemoveClip()
			{
				if (this.Visual != null && this.Visual.Clip != null)
					this.Visual.Clip = null;
			}

			/// <summary>
			/// Redraws when the header is unverified or has new text waiting; the text is consumed
			/// so a later call does not redraw. The text is drawn at the top-left with an unbounded
			/// clip and the foreground for the header's current state.
			/// </summary>
			private void DrawVisualIfNeeded()
			{
				if (this.IsVerified == false || this.FormattedText != null)
				{
					HeaderDrawingVisual visual = this.Visual;
					IGFormattedText text = this.FormattedText;
					this.FormattedText = null;
					using (DrawingContext dc = visual.RenderOpen())
					{
						Rect clipRect = new Rect(0, 0, double.PositiveInfinity, double.PositiveInfinity);
						SpreadsheetResourceId resourceId = GetForegroundId(this.ScrollRegion is SpreadsheetRowScrollRegion, this.State);
						Brush foreground = (Brush)this.ScrollRegion.ResourceProvider[resourceId];
						double xLength;
						text.Draw(dc, foreground, clipRect, IGVerticalTextAlignment.Top, 1, 1, out xLength);
					}
					this.IsVerified = true;
				}
			}

			/// <summary>
			/// Builds a rect centred on the header from its own Width and Height, capped at the
			/// given size. A missing or frozen clip is replaced, because a frozen geometry cannot
			/// be changed.
			/// </summary>
			internal override void InitializeClip(double x, double y, double width, double height)
			{
				RectangleGeometry geometry = this.Visual.Clip as RectangleGeometry;
				double actualWidth = Math.Min(width, this.Width);
				double actualHeight = Math.Min(height, this.Height);
				Rect rect = new Rect(this.Width / 2 - actualWidth / 2,
						this.Height / 2 - actualHeight / 2, actualWidth, actualHeight);
				if (geometry == null || geometry.IsFrozen)
					this.Visual.Clip = new RectangleGeometry(rect);
				else
					geometry.Rect = rect;
			}

			/// <summary>
			/// Draws any pending content before moving the visual.
			/// </summary>
			internal override void SetOffset(double x, double y)
			{
				this.DrawVisualIfNeeded();
				this.Visual.Offset = new System.Windows.Vector(x, y);
			}
		}
		#endregion //WpfHeaderInfo

		#endregion //Nested Classes

	}
	#endregion //SpreadsheetHeaderContentGenerator
}
