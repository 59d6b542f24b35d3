/*
 * Lays out a spreadsheet view as a WPF panel: cell panes, row and column headers, scroll bars,
 * pane splitters, the sheet tab strip and the select-all corner button. Measure and arrange create
 * or remove these children as needed. MeasureOverride reads the ExcelSheetPaneManager and
 * SpreadsheetTabManager, brings the child elements into line with them, and stores extents in
 * fields and in the two RowColumnInfo objects. ArrangeOverride uses those stored values, so it
 * depends on a measure pass having run first. Manager property changes reach
 * OnSubObjectPropertyChanged through one shared listener and end in InvalidateMeasure. A splitter
 * drag adds preview rectangles and a mouse-capturing rectangle, moves the preview on each arrange,
 * and on mouse up writes new unfrozen pane sizes to the worksheet.
 */
using Synetors.AutomationPeers;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Orientation = System.Windows.Controls.Orientation;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// A panel for arranging the panes of a spreadsheet.
	/// </summary>
	/// <remarks>
	/// <para class="body">This element is owned by the <b>SheetPaneManager</b>. It will create the primitive elements
	/// to allow differing regions of the spreadsheet to behave independently such as scrolling and splitting. When bound
	/// to the <b>SheetPaneManager</b> this element instantiates any elements it owns. This class is required by the
	/// <b>XamSpreadsheet</b> but can used independently for custom scenarios.</para>
	/// </remarks>
	/// <seealso cref="ExcelSheetPaneManager"/>
	public class SpreadsheetLayoutPanel : Panel
	{
		#region Member Variables

		/// <summary>
		/// Z-order values for the child elements; higher values draw above lower ones. The
		/// select-all button shares 100 with the tab area background, and the splitter drag preview
		/// draws above everything else.
		/// </summary>
		private const int ZIndex_PeerCanvas = 0;
		private const int ZIndex_TabAreaBackground = 100;
		private const int ZIndex_Headers = 200;
		private const int ZIndex_HeaderIntersection = 100;
		private const int ZIndex_TabItemAreaBorder = 250;
		private const int ZIndex_ScrollBars = 300;
		private const int ZIndex_TabItemArea = 330;
		private const int ZIndex_TabItemAreaSplitter = 370;
		private const int ZIndex_Splitter = 400;
		private const int ZIndex_SplitterIntersection = 500;
		private const int ZIndex_SplitterPreview = 600;

		/// <summary>
		/// Supplies the row and column scroll regions, the panes, the splitter sizes and the scroll
		/// bar flags. It is assigned through the SheetPaneManager property, which also attaches
		/// _layoutListener to it.
		/// </summary>
		private ExcelSheetPaneManager _sheetPaneManager;
		/// <summary>
		/// Shared by the pane manager and the tab manager; notifications from either are routed to
		/// OnSubObjectPropertyChanged.
		/// </summary>
		private IPropertyChangeListener _layoutListener;
		private SpreadsheetPaneSplitterIntersection _splitterIntersection;
		private SpreadsheetSelectAllButton _headerIntersection;
		/// <summary>
		/// Providers applied to every pane's layer manager; OnPaneGeneratorProvidersChanged
		/// reapplies them whenever the collection changes.
		/// </summary>
		private ObservableCollectionExtended<LayerContentGeneratorProvider<SpreadsheetPane>> _paneGeneratorProviders;
		/// <summary>
		/// One entry per pane, kept in the same order as SheetPaneManager.Panes by MeasurePanes;
		/// ArrangePanes relies on that row-major order.
		/// </summary>
		private List<SheetLayerInfo<SpreadsheetPane>> _paneInfos;
		private SpreadsheetTabItemArea _tabItemArea;
		private SpreadsheetTabItemAreaSplitter _tabItemAreaSplitter;
		/// <summary>
		/// Height of the bottom strip worked out in measure: the largest of the horizontal scroll
		/// bar thickness (plus one device pixel when tabs are shown), the tab area's desired height
		/// and the tab splitter's desired height.
		/// </summary>
		private double _actualHorizontalScrollAreaHeight;
		private SpreadsheetTabManager _tabManager;
		private SpreadsheetResourceProvider _resourceProvider;
		private Rectangle _tabAreaBorder;
		private Rectangle _tabAreaBackground;
		/// <summary>
		/// Non-null only while a splitter drag is in progress; this rectangle holds the mouse
		/// capture.
		/// </summary>
		private Rectangle _splitterDragCapture;
		/// <summary>
		/// Latest mouse position during a splitter drag, in this panel's coordinates;
		/// ArrangeOverride positions the preview rectangles from it.
		/// </summary>
		private Point _splitterDragPoint;
		/// <summary>
		/// The pane group rectangle inflated by 30 on each side, recomputed on every arrange. Drag
		/// points outside it snap the preview back, and drops outside it can be ignored.
		/// </summary>
		private Rect _splitterPreviewValidDragRect;
		/// <summary>
		/// Area left for the panes after headers, scroll bars and the bottom strip are taken out;
		/// cached during arrange for converting drop points.
		/// </summary>
		private Rect _paneAreaRect;
		private PixelConverter _pixelConverter;
		/// <summary>
		/// Width passed to the most recent CalculateTabAreaWidth call, reused by the internal
		/// overload that takes no width.
		/// </summary>
		private double _lastAvailableTabAreaWidth;
		/// <summary>
		/// Disabled placeholder shown when a scroll bar direction is turned on but there are no
		/// scroll regions to attach real scroll bars to.
		/// </summary>
		private ScrollBar _disabledVerticalScrollBar;
		private ScrollBar _disabledHorizontalScrollBar;
		private Canvas _automationPeerPaneCanvas;
		private Size _lastMeasureSize;

		/// <summary>
		/// The row info (true) drives the vertical direction: its scroll bars are vertical and its
		/// ScrollBarThickness is the width of the right-hand scroll bar column. The column info
		/// drives the horizontal direction.
		/// </summary>
		private readonly RowColumnInfo _rowInfo = new RowColumnInfo( true );
		private readonly RowColumnInfo _columnInfo = new RowColumnInfo( false );

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SpreadsheetLayoutPanel"/> class.
		/// </summary>
		public SpreadsheetLayoutPanel()
		{
			// Created before any manager is assigned so that the SheetPaneManager and TabManager
			// setters can attach it.
			this._layoutListener = new PropertyChangeListener<SpreadsheetLayoutPanel>( this, OnSubObjectPropertyChanged, false );

			this._paneGeneratorProviders =
				new ObservableCollectionExtended<LayerContentGeneratorProvider<SpreadsheetPane>>();
			// Any change to the pane providers is pushed into the layer manager of every existing
			// pane.
			this._paneGeneratorProviders.CollectionChanged += this.OnPaneGeneratorProvidersChanged;

			this._paneInfos = new List<SheetLayerInfo<SpreadsheetPane>>();
		}

		#endregion //Constructor

		#region Base class overrides

		#region ArrangeOverride

		/// <summary>
		/// Arranges the UI for a <see cref="T:System.Windows.Controls.Panel"/> element.
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>The actual size that is used after the element is arranged in layout.</returns>
		protected override Size ArrangeOverride( Size finalSize )
		{
			// The panel always reports that it uses the whole final size.
			Size ret = finalSize;

			Rect availableRect = new Rect( 0, 0, finalSize.Width, finalSize.Height );

			// Despite its name, this is the width of the vertical scroll bar column on the right,
			// taken from the row info.
			double horizScrollBarThickness = this._rowInfo.ScrollBarThickness;
			// Height of the bottom strip shared by the horizontal scroll bars and the tabs, as
			// cached during measure.
			double horizScrollBarHeight = this._actualHorizontalScrollAreaHeight;
			double horizWidthOfTabArea = 0d;

			if ( null != this._tabItemArea )
			{
				double horizSplitWidth;
				double tabAreaAvailableWidth;
				// The tab width is computed against the width left of the vertical scroll bar;
				// horizSplitWidth receives the tab splitter's width.
				double tabAreaWidth =
					this.CalculateTabAreaWidth( Math.Max( finalSize.Width - horizScrollBarThickness, 0 ), out horizSplitWidth, out tabAreaAvailableWidth );

				if ( null != this._tabItemAreaSplitter )
				{
					// The tab splitter sits directly to the right of the tab area, inside the
					// bottom strip.
					this._tabItemAreaSplitter.Arrange( new Rect( tabAreaWidth, finalSize.Height - horizScrollBarHeight, horizSplitWidth, horizScrollBarHeight ) );
				}

				// The tab area is capped at its desired width, so it never stretches past its
				// content even when more room is allotted.
				this._tabItemArea.Arrange( new Rect( 0, finalSize.Height - horizScrollBarHeight, Math.Min(tabAreaWidth, this._tabItemArea.DesiredSize.Width), horizScrollBarHeight ) );
				// Horizontal scroll bars start after the tab area and its splitter.
				horizWidthOfTabArea = tabAreaWidth + horizSplitWidth;

				if ( null != this._tabAreaBorder )
				{
					// A thin line at the top of the bottom strip, running up to the vertical
					// scroll bar column; its height comes from the rectangle's StrokeThickness.
					this._tabAreaBorder.Arrange( new Rect( 0, finalSize.Height - horizScrollBarHeight, finalSize.Width - horizScrollBarThickness, this._tabAreaBorder.StrokeThickness ) );
				}

				if ( null != this._tabAreaBackground )
				{
					// The background spans the full width of the bottom strip, including the part
					// under the vertical scroll bar column.
					this._tabAreaBackground.Arrange( new Rect( 0, finalSize.Height - horizScrollBarHeight, finalSize.Width, horizScrollBarHeight ) );
				}
			}

			if ( null != this._rowInfo.ScrollCoordinator )
			{
				// Vertical scroll bars go at the right edge starting at y 0. The column header
				// extent is added to the first bar's length, so that bar also runs beside the
				// column headers.
				ArrangeScrollBars( this._rowInfo, true, this._columnInfo.HeaderAreaExtent, finalSize, horizScrollBarThickness, 0, this._disabledVerticalScrollBar, horizScrollBarHeight );
				// The vertical scroll bar column is removed from the pane area only when vertical
				// scroll bars are active.
				availableRect.Width = Math.Max( availableRect.Width - horizScrollBarThickness, 0 );
			}

			if ( null != this._columnInfo.ScrollCoordinator )
			{
				// Horizontal scroll bars go at the bottom, starting after the tab area. The row
				// header extent is added to the first bar's length.
				ArrangeScrollBars( this._columnInfo, false, this._rowInfo.HeaderAreaExtent, finalSize, horizScrollBarHeight, horizWidthOfTabArea, this._disabledHorizontalScrollBar, this._columnInfo.ScrollBarThickness );
			}

			// The bottom strip is subtracted whether or not horizontal scroll bars exist, because
			// it also holds the tabs.
			availableRect.Height = Math.Max( availableRect.Height - horizScrollBarHeight, 0 );

			// The automation peer canvas covers the headers and panes but not the scroll bars or
			// the bottom strip.
			if ( null != this._automationPeerPaneCanvas )
				this._automationPeerPaneCanvas.Arrange( availableRect );

			// Order matters. Row headers are placed below the column header band and shift
			// availableRect right by their width. Column headers are then placed at that shifted X
			// and shift availableRect down, so they start after the row header column.
			this.ArrangeHeaders( this._rowInfo, new Point(availableRect.X, availableRect.Y + this._columnInfo.HeaderAreaExtent), ref availableRect );
			this.ArrangeHeaders( this._columnInfo, new Point( availableRect.X, availableRect.Y ), ref availableRect );

			if ( null != this._headerIntersection )
			{
				// availableRect is now offset by both header extents, so stepping back by them
				// gives the top-left corner cell for the select-all button.
				Rect rect = new Rect( availableRect.X - this._rowInfo.HeaderPanelExtent, availableRect.Y - this._columnInfo.HeaderPanelExtent, this._rowInfo.HeaderPanelExtent, this._columnInfo.HeaderPanelExtent );
				this._headerIntersection.Arrange( rect );
			}

			// The whole pane group, including headers and scroll bars, used only to build the
			// valid drag area.
			Rect paneGroupRect = new Rect( availableRect.X - this._rowInfo.HeaderPanelExtent, availableRect.Y - this._columnInfo.HeaderPanelExtent, availableRect.Width + this._rowInfo.HeaderPanelExtent + horizScrollBarThickness, availableRect.Height + this._columnInfo.HeaderPanelExtent + horizScrollBarHeight );

			// For example, a group spanning x 0 to 800 gives a valid drag range of -30 to 830.
			Rect validDragRect = Rect.Inflate( paneGroupRect, 30, 30 );
			this._splitterPreviewValidDragRect = validDragRect;

			Rect panesRect = Rect.Empty;

			// The horizontal splitter lies between the top and bottom pane rows. Its Y is the pane
			// top plus the first row region's extent, its height is SplitterHeight from measure,
			// and it reaches left across the row headers.
			if ( null != this._rowInfo.Splitter )
			{
				panesRect = new Rect( availableRect.X - this._rowInfo.HeaderPanelExtent,
					availableRect.Y + this._sheetPaneManager.Rows[ 0 ].ActualExtent,
					availableRect.Width + this._rowInfo.HeaderPanelExtent,
					this._sheetPaneManager.SplitterHeight );

				Rect splitterRect = panesRect;

				// When the first row region is not frozen, the splitter also extends across the
				// vertical scroll bar column.
				if ( !this._rowInfo.Items[ 0 ].IsFrozen )
				{
					panesRect.Width += horizScrollBarThickness;
				}

				// When the top pane uses up all the height, the splitter is collapsed to zero
				// height instead of being placed past the bottom.
				if ( CoreUtilities.GreaterThanOrClose( panesRect.Top, availableRect.Bottom ) )
				{
					panesRect.Height = 0;
				}				

				this._rowInfo.Splitter.Arrange( panesRect );

				if ( null != this._rowInfo.SplitterPreview )
				{
					// During a drag, the preview is centred vertically on the drag point and keeps
					// the splitter's width.
					Rect dragRect = new Rect( splitterRect.X,
						this._splitterDragPoint.Y - splitterRect.Height / 2,
						splitterRect.Width,
						splitterRect.Height );

					// In a two-way drag, moving outside the valid area horizontally also snaps
					// this preview back to the splitter's current position.
					if ( null != this._columnInfo.SplitterPreview )
					{
						if ((this._splitterDragPoint.X < validDragRect.X) || (this._splitterDragPoint.X >= validDragRect.Right))
						{
							dragRect = splitterRect;
						}
					}

					// Outside the valid area vertically, the preview snaps back to the splitter's
					// current position.
					if ((this._splitterDragPoint.Y < validDragRect.Y) || (this._splitterDragPoint.Y >= validDragRect.Bottom))
					{
						dragRect = splitterRect;
					}

					// Keeps the preview inside the pane area. For example, with pane area y 50 to
					// 600 and a 6-pixel preview centred at y 598, Y becomes 594.
					if ( dragRect.Y < availableRect.Y )
					{
						dragRect.Y = availableRect.Y;
					}
					else if ( dragRect.Bottom > availableRect.Bottom )
					{
						dragRect.Y = availableRect.Bottom - dragRect.Height;
					}

					this._rowInfo.SplitterPreview.Arrange( dragRect );
				}
			}

			Rect panesWithSplitterRect = Rect.Empty;

			if ( null != this._columnInfo.Splitter )
			{
				// The vertical splitter mirrors the horizontal one. It starts after the first
				// column region, spans the column header band, and extends over the horizontal
				// scroll bar when the first column region is not frozen.
				panesWithSplitterRect = new Rect( availableRect.X + this._sheetPaneManager.Columns[ 0 ].ActualExtent,
					availableRect.Y - this._columnInfo.HeaderPanelExtent,
					this._sheetPaneManager.SplitterWidth,
					availableRect.Height + this._columnInfo.HeaderPanelExtent );

				Rect splitterRect = panesWithSplitterRect;

				if ( !this._columnInfo.Items[ 0 ].IsFrozen )
				{
					panesWithSplitterRect.Height += horizScrollBarHeight;
				}

				if ( CoreUtilities.GreaterThanOrClose( panesWithSplitterRect.Left, availableRect.Right ) )
				{
					panesWithSplitterRect.Width = 0;
				}

				this._columnInfo.Splitter.Arrange( panesWithSplitterRect );

				if ( null != this._columnInfo.SplitterPreview )
				{
					// Centred horizontally on the drag point, with the same snap-back and clamping
					// rules as the row preview, applied on the other axis.
					Rect dragRect = new Rect( this._splitterDragPoint.X - splitterRect.Width / 2,
						splitterRect.Y,
						splitterRect.Width,
						splitterRect.Height );

					if ( null != this._rowInfo.SplitterPreview )
					{
						if ( ( this._splitterDragPoint.Y < validDragRect.Y ) || ( this._splitterDragPoint.Y >= validDragRect.Bottom ) )
						{
							dragRect = splitterRect;
						}
					}

					if ( ( this._splitterDragPoint.X < validDragRect.X ) || ( this._splitterDragPoint.X >= validDragRect.Right ) )
					{
						dragRect = splitterRect;
					}

					if ( dragRect.X < availableRect.X )
					{
						dragRect.X = availableRect.X;
					}
					else if ( dragRect.Right > availableRect.Right )
					{
						dragRect.X = availableRect.Right - dragRect.Width;
					}

					this._columnInfo.SplitterPreview.Arrange( dragRect );
				}
			}

			Nullable<Rect> intersectionRect = null;
			if ( null != this._splitterIntersection )
			{
				// Measure creates the intersection only when both splitters exist, so both
				// splitter rects hold real values here; it covers their overlap.
				Rect intersectRect = new Rect( panesWithSplitterRect.X, panesRect.Y, panesWithSplitterRect.Width, panesRect.Height );

				this._splitterIntersection.Arrange( intersectRect );
				// The X centre is measured from the horizontal splitter's left edge and the Y
				// centre from the vertical splitter's top edge. An 18 by 18 square around that
				// point is given to both splitters as their IntersectionRect.
				double centerX = panesWithSplitterRect.X - panesRect.X + panesWithSplitterRect.Width / 2;
				double centerY = panesRect.Y - panesWithSplitterRect.Y + panesRect.Height / 2;
				intersectionRect = new Rect( centerX - 9, centerY - 9, 18, 18 );
			}

			// Both splitters get null when there is no intersection element.
			if ( null != this._columnInfo.Splitter )
				this._columnInfo.Splitter.IntersectionRect = intersectionRect;
			if ( null != this._rowInfo.Splitter )
				this._rowInfo.Splitter.IntersectionRect = intersectionRect;

			// cache the area used by the panes
			this._paneAreaRect = availableRect;

			// The panes fill what is left after headers, scroll bars and the bottom strip.
			this.ArrangePanes( availableRect );

			if ( null != this._splitterDragCapture )
			{
				// The drag capture rectangle only needs mouse capture, so it is arranged with zero
				// size.
				this._splitterDragCapture.Arrange( new Rect( 0, 0, 0, 0 ) );
			}

			return ret;
		}

		#endregion //ArrangeOverride

		#region MeasureOverride

		/// <summary>
		/// Measures the requirements for the element.
		/// </summary>
		/// <param name="availableSize">The amount of space that has been provided.</param>
		/// <returns>The desired size of the panel and its child elements.</returns>
		protected override Size MeasureOverride( Size availableSize )
		{
			// Record the last available size.
			this._lastMeasureSize = availableSize;

			Size retSize = new Size( 0, 0 );

			var sheetPaneManager = this._sheetPaneManager;
			// Refreshes the select-all button's state on every measure.
			this.InitializeHeaderIntersection();

			// Gives the manager a chance to bring its state up to date before its properties are
			// read below.
			if ( null != sheetPaneManager )
				sheetPaneManager.VerifyBeforeMeasure();

			bool hasVertScrollBar;
			bool hasHorizontalScrollBar;

			if (sheetPaneManager != null)
			{
				hasHorizontalScrollBar = sheetPaneManager.HasHorizontalScrollBar;
				hasVertScrollBar = sheetPaneManager.HasVerticalScrollBar;
			}
			else if (_tabManager != null && _tabManager.Workbook != null)
			{
				// Without a pane manager, the workbook's window options are used instead: bit
				// value 2 turns on the vertical bar and bit value 1 the horizontal bar.
				int scrollBars = (int)_tabManager.Workbook.WindowOptions.ScrollBars;
				hasVertScrollBar = (scrollBars & 2) != 0;
				hasHorizontalScrollBar = (scrollBars & 1) != 0;
			}
			else
				hasVertScrollBar = hasHorizontalScrollBar = false;

			#region Scroll Bar measure

			// Removing disposes the mediators and zeroes the thickness; measuring creates the
			// coordinator if needed, syncs the bars and records their thickness.
			if ( !hasVertScrollBar )
				RemoveScrollBars( this._rowInfo, ref this._disabledVerticalScrollBar );
			else
				MeasureScrollBars( this._rowInfo, ref this._disabledVerticalScrollBar );

			if ( !hasHorizontalScrollBar )
				RemoveScrollBars( this._columnInfo, ref this._disabledHorizontalScrollBar );
			else
				MeasureScrollBars( this._columnInfo, ref this._disabledHorizontalScrollBar );

			// Width of the vertical scroll bar column and height of the horizontal scroll bar, as
			// found above.
			double horizScrollBarThickness = this._rowInfo.ScrollBarThickness;
			double horizScrollBarHeight = this._columnInfo.ScrollBarThickness;

			Size availablePaneSize = availableSize;
			// The pane width is narrowed only when a pane manager reports a vertical scroll bar.
			if ( null != sheetPaneManager && sheetPaneManager.HasVerticalScrollBar )
				availablePaneSize.Width = Math.Max( availablePaneSize.Width - horizScrollBarThickness, 0 );

			// Tab strip elements are measured without limits to get their natural size.
			Size measureTabSize = new Size( double.PositiveInfinity, double.PositiveInfinity );

			#region Tabs measure

			// The tab area should exist exactly when the tab manager is present and visible; it is
			// created or torn down here to match.
			bool tabsVisible = this._tabManager != null && this._tabManager.IsVisible;
			if (tabsVisible != (null != _tabItemArea))
			{
				if (!tabsVisible)
				{
					this.Children.Remove(_tabItemArea);
					// Detaches the removed tab area from the managers before the reference is
					// dropped.
					this._tabItemArea.TabManager = null;
					this._tabItemArea.ResourceProvider = null;
					this._tabItemArea = null;
				}
				else
				{
					this._tabItemArea = new SpreadsheetTabItemArea();
					this._tabItemArea.UseLayoutRounding = true;
					this._tabItemArea.TabManager = this._tabManager;
					this._tabItemArea.ResourceProvider = this._resourceProvider;
					Panel.SetZIndex(this._tabItemArea, ZIndex_TabItemArea);
					this.Children.Add(this._tabItemArea);
				}
			}

			if (null != _tabItemArea)
			{
				// With both a horizontal scroll bar and tabs, one device pixel is added for the
				// border line created below.
				if (horizScrollBarHeight > 0)
					horizScrollBarHeight += this._pixelConverter.LogicalToDevicePixelFactor;

				this._tabItemArea.Measure(measureTabSize);
				// The strip is as tall as the taller of the scroll bar and the tabs.
				horizScrollBarHeight = Math.Max(horizScrollBarHeight, this._tabItemArea.DesiredSize.Height);
			}

			if (tabsVisible != (null != _tabAreaBorder))
			{
				if (!tabsVisible)
				{
					this.Children.Remove(_tabAreaBorder);
					this._tabAreaBorder = null;
				}
				else
				{
					this._tabAreaBorder = new System.Windows.Shapes.Rectangle();
					this._tabAreaBorder.UseLayoutRounding = true;
					// The border is one device pixel tall.
					this._tabAreaBorder.Height = this._pixelConverter.LogicalToDevicePixelFactor;
					Panel.SetZIndex(this._tabAreaBorder, ZIndex_TabItemAreaBorder);
					this.Children.Add(this._tabAreaBorder);
					BindTabAreaBorder();
				}
			}

			if (null != _tabAreaBorder)
				this._tabAreaBorder.Measure(measureTabSize);

			if (tabsVisible != (null != _tabAreaBackground))
			{
				if (!tabsVisible)
				{
					this.Children.Remove(_tabAreaBackground);
					this._tabAreaBackground = null;
				}
				else
				{
					this._tabAreaBackground = new System.Windows.Shapes.Rectangle();
					this._tabAreaBackground.UseLayoutRounding = true;
					Panel.SetZIndex(this._tabAreaBackground, ZIndex_TabAreaBackground);
					this.Children.Add(this._tabAreaBackground);
					BindTabAreaBackground();
				}
			}

			if (null != _tabAreaBackground)
				this._tabAreaBackground.Measure(measureTabSize);

			// The splitter between the tabs and the horizontal scroll bar is needed only when both
			// are shown.
			bool needsTabItemAreaSplitter = tabsVisible && hasHorizontalScrollBar;
			if (needsTabItemAreaSplitter != (null != _tabItemAreaSplitter))
			{
				if (!needsTabItemAreaSplitter)
				{
					this.Children.Remove(this._tabItemAreaSplitter);
					Synetors.Controls.Primitives.ResourceProvider.SetResourceProvider(this._tabItemAreaSplitter, null);

					this._tabItemAreaSplitter = null;
				}
				else
				{
					this._tabItemAreaSplitter = new SpreadsheetTabItemAreaSplitter();
					Synetors.Controls.Primitives.ResourceProvider.SetResourceProvider(this._tabItemAreaSplitter, this._resourceProvider);
					Panel.SetZIndex(this._tabItemAreaSplitter, ZIndex_TabItemAreaSplitter);
					this.Children.Add(this._tabItemAreaSplitter);
				}
			}

			if (null != this._tabItemAreaSplitter)
			{
				this._tabItemAreaSplitter.Measure(
					measureTabSize );
				horizScrollBarHeight = Math.Max( horizScrollBarHeight, this._tabItemAreaSplitter.DesiredSize.Height );
			}
			#endregion //Tabs measure

			// Cached for ArrangeOverride, which uses it as the height of the bottom strip.
			this._actualHorizontalScrollAreaHeight = horizScrollBarHeight;

			// Pane height loses the bottom strip when either the horizontal scroll bar or the tabs
			// are shown.
			if ( hasHorizontalScrollBar || tabsVisible )
				availablePaneSize.Height = Math.Max( availablePaneSize.Height - horizScrollBarHeight, 0 );

			// Each splitter's thickness is 0 when its direction has at most one scroll region.
			double columnSplitterWidth = MeasureSplitter( this._columnInfo );
			double rowSplitterHeight = MeasureSplitter( this._rowInfo );

			if ( null != sheetPaneManager )
			{
				// Pushed to the manager; arrange code reads these back to step between regions.
				sheetPaneManager.SplitterWidth = columnSplitterWidth;
				sheetPaneManager.SplitterHeight = rowSplitterHeight;
			}

			// The intersection element exists only when both splitters exist.
			bool needsIntersection = this._columnInfo.Splitter != null && this._rowInfo.Splitter != null;

			if ( needsIntersection != ( null != this._splitterIntersection ) )
			{
				if ( !needsIntersection )
				{
					this.Children.Remove( this._splitterIntersection );
					this._splitterIntersection = null;
				}
				else
				{
					this._splitterIntersection = new SpreadsheetPaneSplitterIntersection();
					Synetors.Controls.Primitives.ResourceProvider.SetResourceProvider( this._splitterIntersection, this._resourceProvider );
					// Not hit-testable, so clicks reach the splitters beneath it.
					this._splitterIntersection.IsHitTestVisible = false;
					Panel.SetZIndex( this._splitterIntersection, ZIndex_SplitterIntersection );
					this.Children.Add( this._splitterIntersection );
				}
			}

			if ( null != this._splitterIntersection )
			{
				// sheetPaneManager is non-null here: splitters need more than one region, and
				// regions only come from a manager.
				this._splitterIntersection.Measure( new Size( sheetPaneManager.SplitterWidth, sheetPaneManager.SplitterHeight ) );
			}

			// Header thickness is the widest row header or tallest column header, or 0 when
			// headers are hidden or there is no manager.
			this._columnInfo.HeaderPanelExtent = this.MeasureHeaders( this._columnInfo );
			this._rowInfo.HeaderPanelExtent = this.MeasureHeaders( this._rowInfo );

			// The select-all button appears only when both row and column headers have layers.
			bool needHeaderIntersection = this._columnInfo.HeaderLayerInfos.Count > 0 && this._rowInfo.HeaderLayerInfos.Count > 0;

			if ( needHeaderIntersection != ( null != this._headerIntersection ) )
			{
				if ( !needHeaderIntersection )
				{
					this.Children.Remove( this._headerIntersection );
					Synetors.Controls.Primitives.ResourceProvider.SetResourceProvider( this._headerIntersection, null );
					this._headerIntersection = null;
				}
				else
				{
					this._headerIntersection = new SpreadsheetSelectAllButton();
					Synetors.Controls.Primitives.ResourceProvider.SetResourceProvider( this._headerIntersection, this._resourceProvider );
					Panel.SetZIndex( this._headerIntersection, ZIndex_HeaderIntersection );
					this.Children.Add( this._headerIntersection );
				}
			}

			if ( null != this._headerIntersection )
			{
				this._headerIntersection.Measure( new Size( this._rowInfo.HeaderPanelExtent, this._columnInfo.HeaderPanelExtent ) );
			}

			this._columnInfo.HeaderAreaExtent = this._columnInfo.HeaderPanelExtent;
			this._rowInfo.HeaderAreaExtent = this._rowInfo.HeaderPanelExtent;

			if ( null != sheetPaneManager )
			{
				sheetPaneManager.ColumnHeaderAreaExtent = this._columnInfo.HeaderPanelExtent;
				sheetPaneManager.RowHeaderAreaExtent = this._rowInfo.HeaderPanelExtent;

				// A first row or column region sized to its extent reserves room for the headers
				// that sit alongside it; otherwise it reserves nothing.
				sheetPaneManager.Rows[ 0 ].ReservedExtent = sheetPaneManager.Rows[ 0 ].SizingMode == SpreadsheetPaneRowColumnSizingMode.SizeToExtent ? this._columnInfo.HeaderAreaExtent : 0;
				sheetPaneManager.Columns[ 0 ].ReservedExtent = sheetPaneManager.Columns[ 0 ].SizingMode == SpreadsheetPaneRowColumnSizingMode.SizeToExtent ? this._rowInfo.HeaderAreaExtent : 0;
			}

			// What remains is handed to the manager to divide among the scroll regions.
			availablePaneSize.Height = Math.Max( availablePaneSize.Height - this._columnInfo.HeaderAreaExtent, 0 );
			availablePaneSize.Width = Math.Max( availablePaneSize.Width - this._rowInfo.HeaderAreaExtent, 0 );

			Size usedPaneSize = sheetPaneManager == null ? new Size() : sheetPaneManager.Measure( availablePaneSize );

			// Desired size is the panes' used size plus the scroll bars and headers on each axis.
			retSize.Width += usedPaneSize.Width + horizScrollBarThickness + this._rowInfo.HeaderPanelExtent;
			retSize.Height += usedPaneSize.Height + horizScrollBarHeight + this._columnInfo.HeaderPanelExtent;

			// Runs after the manager's Measure, so pane containers are measured at the regions'
			// current ActualExtent.
			this.MeasurePanes();

			#endregion //Scroll Bar measure

			#region Measure of tab area's scrollable region

			if ( null != this._tabItemArea )
			{
				// With unlimited width, available width is treated as 0.
				double availableWidth = double.IsInfinity( availableSize.Width ) ? 0 : Math.Max( availableSize.Width - horizScrollBarThickness, 0 );

				double colHeaderExtent;
				double splitterWidth;
				// The third out value is not used here.
				double tabAreaWidth = this.CalculateTabAreaWidth( availableWidth, out splitterWidth, out colHeaderExtent );

				if ( null != this._tabManager )
					this._tabManager.ExtraAvailableWidth = Math.Max( tabAreaWidth - this._tabItemArea.DesiredSize.Width, 0d );

				if ( this._tabItemArea.DesiredSize.Width > tabAreaWidth )
				{
					// if we have more items than fit in the visible
					// tab area remeasure with our reduced width;
					this._tabItemArea.Measure( new Size( tabAreaWidth, double.PositiveInfinity ) );
				}
			}
			#endregion //Measure of tab area's scrollable region

			#region Measure of surrounding components that should take on all available room

			// The drag capture and peer canvas are measured without limits; their arranged size
			// comes from ArrangeOverride.
			if ( null != this._splitterDragCapture )
			{
				this._splitterDragCapture.Measure( new Size( double.PositiveInfinity, double.PositiveInfinity ) );
			}

			if ( null != this._automationPeerPaneCanvas )
				this._automationPeerPaneCanvas.Measure( new Size( double.PositiveInfinity, double.PositiveInfinity ) );

			#endregion //Measure of surrounding components that should take on all available room

			// Let the sheetPaneManager process a pending zoom to selection once layout has been updated.
			var paneManager = this._sheetPaneManager;
			if ( paneManager != null && paneManager.HasPendingZoomToSelection )
			{
				// Removing first ensures the handler is attached only once, however many measure
				// passes run before layout completes.
				LayoutUpdated -= this.OnLayoutUpdated;
				LayoutUpdated += this.OnLayoutUpdated;
			}

			return retSize;
		}
		#endregion //MeasureOverride
		
		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns class-specific System.Windows.Automation.Peers.AutomationPeer subclass
		/// to handle automation infrastructure for the System.Windows.Controls.Panel.
		/// </summary>
		/// <returns></returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			// Supplies the panel-specific automation peer, which the SheetPaneManager and
			// TabManager setters update when they change.
			return new SpreadsheetLayoutPanelAutomationPeer( this );
		}

		#endregion //OnCreateAutomationPeer

		#endregion //Base class overrides

		#region Properties

		#region Internal Properties

		/// <summary>
		/// Created on first access: an invisible, non-hit-testable canvas at the lowest Z-order,
		/// arranged over the header and pane area.
		/// </summary>
		internal FrameworkElement AutomationPeerPaneCanvas
		{
			get
			{
				if ( null == this._automationPeerPaneCanvas )
				{
					this._automationPeerPaneCanvas = new Canvas();
					this._automationPeerPaneCanvas.IsHitTestVisible = false;
					this._automationPeerPaneCanvas.Opacity = 0;
					Panel.SetZIndex( this._automationPeerPaneCanvas, ZIndex_PeerCanvas );
					this.Children.Add( this._automationPeerPaneCanvas );
				}

				return this._automationPeerPaneCanvas;
			}
		}

		internal Size LastMeasureSize
		{
			get
			{
				return this._lastMeasureSize;
			}
		}

		/// <summary>
		/// The same collection as the column info's, so changes reach every column header layer
		/// through its CollectionChanged handler.
		/// </summary>
		internal ObservableCollectionExtended<LayerContentGeneratorProvider<SpreadsheetScrollRegion>> PaneColumnHeaderGeneratorProviders
		{
			get
			{
				return this._columnInfo.HeaderGeneratorProviders;
			}
		}

		internal ObservableCollectionExtended<LayerContentGeneratorProvider<SpreadsheetPane>> PaneGeneratorProviders
		{
			get { return this._paneGeneratorProviders; }
		}

		internal ObservableCollectionExtended<LayerContentGeneratorProvider<SpreadsheetScrollRegion>> PaneRowHeaderGeneratorProviders
		{
			get
			{
				return this._rowInfo.HeaderGeneratorProviders;
			}
		}

		internal PixelConverter PixelConverter
		{
			get
			{
				return this._pixelConverter;
			}
			set
			{
				this._pixelConverter = value;
			}
		}

		/// <summary>
		/// A new provider is set on the panel itself and on every existing child that takes one,
		/// and the tab brushes are rebound. Children created later receive the provider when they
		/// are created.
		/// </summary>
		internal SpreadsheetResourceProvider ResourceProvider
		{
			get { return this._resourceProvider; }
			set
			{
				if ( value != this._resourceProvider )
				{
					this._resourceProvider = value;
					Synetors.Controls.Primitives.ResourceProvider.SetResourceProvider( this, value );

					if ( null != this._tabItemArea )
						this._tabItemArea.ResourceProvider = value;

					SetResourceProvider( this._tabItemAreaSplitter );
					SetResourceProvider( this._headerIntersection );
					SetResourceProvider( this._splitterIntersection );
					SetResourceProvider( this._rowInfo.Splitter );
					SetResourceProvider( this._columnInfo.Splitter );

					this.BindTabAreaBorder();
					this.BindTabAreaBackground();
				}
			}
		}

		/// <summary>
		/// Attached read-only property linking each scroll bar to its scroll info. UpdateScrollBars
		/// sets it, and RemoveScrollBars clears it.
		/// </summary>
		internal static SpreadsheetScrollInfo GetScrollInfo( DependencyObject d )
		{
			return (SpreadsheetScrollInfo)d.GetValue( ScrollInfoProperty );
		}

		private static void SetScrollInfo( DependencyObject d, SpreadsheetScrollInfo value )
		{
			d.SetValue( ScrollInfoPropertyKey, value );
		}

		// registered depprop readonly key
		private static readonly DependencyPropertyKey ScrollInfoPropertyKey =
			DependencyPropertyUtilities.RegisterAttachedReadOnly( "ScrollInfo",
			typeof( SpreadsheetScrollInfo ),
			typeof( SpreadsheetLayoutPanel ),
			null, null );

		// registered depprop
		internal static readonly DependencyProperty ScrollInfoProperty = ScrollInfoPropertyKey.DependencyProperty;

		/// <summary>
		/// Moves the listener from the old manager to the new one, adopts its row and column region
		/// lists (or empty arrays when null), invalidates measure, and passes the manager to the
		/// automation peer if one exists.
		/// </summary>
		internal ExcelSheetPaneManager SheetPaneManager
		{
			get { return this._sheetPaneManager; }
			set
			{
				if ( value != this._sheetPaneManager )
				{
					PropertyChangeListenerList.ManageListenerHelper( ref this._sheetPaneManager, value, this._layoutListener, true );

					if ( this._sheetPaneManager != null )
					{
						this._columnInfo.Items = this._sheetPaneManager.ColumnItems;
						this._rowInfo.Items = this._sheetPaneManager.RowItems;
					}
					else
						this._rowInfo.Items = this._columnInfo.Items = new SpreadsheetScrollRegion[0];

					this.InvalidateMeasure();

					SpreadsheetLayoutPanelAutomationPeer automationPeer = UIElementAutomationPeer.FromElement( this ) as SpreadsheetLayoutPanelAutomationPeer;
					if ( automationPeer != null )
						automationPeer.SheetPaneManager = value;
				}
			}
		}

		/// <summary>
		/// Moves the listener to the new tab manager and passes it to the existing tab area and to
		/// the automation peer if present.
		/// </summary>
		internal SpreadsheetTabManager TabManager
		{
			get { return this._tabManager; }
			set
			{
				if ( value != this._tabManager )
				{
					PropertyChangeListenerList.ManageListenerHelper( ref this._tabManager, value, this._layoutListener, true );

					if ( null != this._tabItemArea )
						this._tabItemArea.TabManager = value;

					SpreadsheetLayoutPanelAutomationPeer automationPeer = UIElementAutomationPeer.FromElement( this ) as SpreadsheetLayoutPanelAutomationPeer;

					if ( automationPeer != null )
						automationPeer.TabManager = value;
				}
			}
		}

		#endregion //Internal Properties

		#region Private Properties

		/// <summary>
		/// Returns 1 when there is no pane manager.
		/// </summary>
		private double ZoomLevel
		{
			get
			{
				if ( this._sheetPaneManager == null )
					return 1;

				return this._sheetPaneManager.ZoomLevel;
			}
		} 

		#endregion //Private Properties

		#endregion //Properties

		#region Methods

		#region Private

		#region ArrangeHeaders

		/// <summary>
		/// Places one layer container per scroll region along the header band, stepping by each
		/// region's extent plus the splitter thickness, then shrinks availableRect by the header
		/// thickness. It relies on HeaderLayerInfos matching Items in count and order, which
		/// MeasureHeaders ensures. When headers are hidden, nothing is placed and the rect is
		/// unchanged.
		/// </summary>
		private void ArrangeHeaders( RowColumnInfo info, Point headerLocation, ref Rect availableRect )
		{
			Rect layoutRect = new Rect( headerLocation.X, headerLocation.Y, 0, 0 );

			if ( info.HeaderLayerInfos.Count > 0 )
			{
				IList<SpreadsheetScrollRegion> headerGroupItems = info.Items;
				double headerPanelExtent = info.HeaderPanelExtent;
				bool areRowHeaders = info.AreRowHeaders;

				// Initialize where we want the headers.
				if ( areRowHeaders )
					layoutRect.Width = headerPanelExtent;
				else
					layoutRect.Height = headerPanelExtent;

				// Arrange the individual headers.
				int iPane = -1;
				// iPane walks HeaderLayerInfos in step with the regions.
				foreach ( var providerItem in headerGroupItems )
				{
					iPane++;
					SheetLayerInfo<SpreadsheetScrollRegion> paneInfo = info.HeaderLayerInfos[ iPane ];

					if ( areRowHeaders )
						layoutRect.Height = providerItem.ActualExtent;
					else
						layoutRect.Width = providerItem.ActualExtent;

					paneInfo.LayerContainer.Arrange( layoutRect );

					// For example, with row regions of 200 and 300 and a 6-pixel splitter, the
					// second header starts 206 below the first.
					if ( areRowHeaders )
						layoutRect.Y += providerItem.ActualExtent + this._sheetPaneManager.SplitterHeight;
					else
						layoutRect.X += providerItem.ActualExtent + this._sheetPaneManager.SplitterWidth;
				}

				if ( areRowHeaders )
				{
					availableRect.X += headerPanelExtent;
					availableRect.Width = Math.Max( availableRect.Width - headerPanelExtent, 0 );
				}
				else
				{
					availableRect.Y += headerPanelExtent;
					availableRect.Height = Math.Max( availableRect.Height - headerPanelExtent, 0 );
				}
			}
		}

		#endregion //ArrangeHeaders

		#region ArrangePanes

		/// <summary>
		/// Places pane containers in row-major order: index i sits at row i / colCount and column i
		/// % colCount. With 2 columns, index 3 is row 1, column 1. Each pane is sized to its row
		/// and column region extents, with splitter gaps between them.
		/// </summary>
		private void ArrangePanes( Rect availableRect )
		{
			Rect paneRect = new Rect( availableRect.X, availableRect.Y, 0, 0 );
			int colCount = this._columnInfo.Items.Count;

			for ( int i = 0; i < this._paneInfos.Count; i++ )
			{
				int row = i / colCount;
				int column = i % colCount;

				SpreadsheetScrollRegion rowScrollRegion = this._rowInfo.Items[ row ];
				SpreadsheetScrollRegion columnScrollRegion = this._columnInfo.Items[ column ];

				paneRect.Width = columnScrollRegion.ActualExtent;
				paneRect.Height = rowScrollRegion.ActualExtent;

				this._paneInfos[ i ].LayerContainer.Arrange( paneRect );

				// Advance to the next column, unless we're at the end of the line, then advance to the next row.
				if ( column == colCount - 1 )
				{
					paneRect.X = availableRect.X;
					paneRect.Y += rowScrollRegion.ActualExtent + _sheetPaneManager.SplitterHeight;
				}
				else
					paneRect.X += columnScrollRegion.ActualExtent + _sheetPaneManager.SplitterWidth;
			}
		}

		#endregion //ArrangePanes

		#region ArrangeScrollBars

		/// <summary>
		/// Walks regions and mediators in parallel. A region without a scroll bar adds its extent
		/// to the next bar's length. The header extent lengthens the first bar, and
		/// extraInitialOffset both sets where the first bar starts and shortens it. Example,
		/// horizontal: row header 40, tab area 200, first column region with no bar of 100, second
		/// region 500. The second bar spans 500+40+100-200 = 440, starting at x 200.
		/// </summary>
		private void ArrangeScrollBars( RowColumnInfo info, bool isVertical, double headerAreaExtent, Size finalSize, double otherExtent, double extraInitialOffset, ScrollBar disabledScrollBar, double oppositeScrollBarThickness )
		{
			ScrollBarVisibilityCoordinator visibilityCoordinator = info.ScrollCoordinator;

			if ( visibilityCoordinator == null )
				return;

			IList<SpreadsheetScrollRegion> providers = info.Items;
			IEnumerator<SpreadsheetScrollRegion> pEnumerator = ( providers ?? new SpreadsheetScrollRegion[ 0 ] ).GetEnumerator();
			IEnumerator<ScrollBarInfoMediator> infoEnumerator = visibilityCoordinator.Mediators.GetEnumerator();
			int count = 0;

			Rect arrangeRect = isVertical
				? new Rect( finalSize.Width - otherExtent, extraInitialOffset, otherExtent, 0 )
				: new Rect( extraInitialOffset, finalSize.Height - otherExtent, 0, otherExtent );

			double localHeaderAreaExtent = headerAreaExtent;

			while ( pEnumerator.MoveNext() )
			{
				// Assumes one mediator per region in the same order, which VerifyScrollBars
				// establishes during measure.
				infoEnumerator.MoveNext();

				ScrollBar sb = infoEnumerator.Current.ScrollBar;
				SpreadsheetScrollRegion pane = pEnumerator.Current;
				double extent = pane.ActualExtent;

				if ( sb != null )
				{
					extent = Math.Max( extent + localHeaderAreaExtent - extraInitialOffset, 0 );
					localHeaderAreaExtent = 0;

					if ( isVertical )
						arrangeRect.Height = extent;
					else
						arrangeRect.Width = extent;

					sb.Arrange( arrangeRect );

					if ( isVertical )
						arrangeRect.Y += extent + _sheetPaneManager.SplitterHeight;
					else
						arrangeRect.X += extent + _sheetPaneManager.SplitterWidth;

					// Only the first bar is offset; later bars follow directly after the splitter
					// gap.
					extraInitialOffset = 0;
				}
				else
					localHeaderAreaExtent += extent;

				count++;
			}

			// With no regions, the disabled placeholder spans the full length minus the opposite
			// bar's thickness. For example, a height of 600 with a 20-pixel bottom strip gives a
			// 580-pixel vertical bar.
			if ( count == 0 && disabledScrollBar != null )
			{
				double extent = isVertical ? finalSize.Height : finalSize.Width;
				localHeaderAreaExtent -= oppositeScrollBarThickness;
				extent = Math.Max( extent + localHeaderAreaExtent - extraInitialOffset, 0 );
				localHeaderAreaExtent = 0;

				if ( isVertical )
					arrangeRect.Height = extent;
				else
					arrangeRect.Width = extent;

				disabledScrollBar.Arrange( arrangeRect );
			}
		}

		#endregion //ArrangeScrollBars

		#region BindTabAreaBackground
		/// <summary>
		/// Binds the background's Fill to the provider's indexed "TabAreaBackground" resource, or
		/// clears it when there is no provider.
		/// </summary>
		private void BindTabAreaBackground()
		{
			if ( null != this._tabAreaBackground )
			{
				if ( null != this._resourceProvider )
				{
					this._tabAreaBackground.SetBinding( Shape.FillProperty,
						new System.Windows.Data.Binding( "[TabAreaBackground]" ) { Source = this._resourceProvider } );
				}
				else
				{
					this._tabAreaBackground.ClearValue( Shape.FillProperty );
				}
			}
		}
		#endregion //BindTabAreaBackground

		#region BindTabAreaBorder

		/// <summary>
		/// The border also uses Fill, because it is a rectangle whose height is set explicitly
		/// rather than drawn by its stroke.
		/// </summary>
		private void BindTabAreaBorder()
		{
			if ( null != this._tabAreaBorder )
			{
				if ( null != this._resourceProvider )
				{
					this._tabAreaBorder.SetBinding( Shape.FillProperty,
						new System.Windows.Data.Binding( "[TabAreaBorder]" ) { Source = this._resourceProvider } );
				}
				else
				{
					this._tabAreaBorder.ClearValue( Shape.FillProperty );
				}
			}
		}
		#endregion //BindTabAreaBorder

		#region CalculateTabAreaWidth

        /// <summary>
        /// Repeats the last calculation using the width remembered from the previous call.
        /// </summary>
        internal double CalculateTabAreaWidth(out double splitWidth, out double availableWidth)
        {
            return this.CalculateTabAreaWidth(this._lastAvailableTabAreaWidth, out splitWidth, out availableWidth);
        }

        /// <summary>
        /// Available width starts as the row header width when there are row regions, otherwise the
        /// given width. It then adds column region extents and splitter gaps up to and including
        /// the first region with a horizontal scroll bar, minus the tab splitter. The tab area
        /// takes TabManager.Width thousandths of that. Example: header 40, regions 300 (no bar) and
        /// 500 (bar), splitter 6, tab splitter 10 gives 836; Width 600 yields 501.6.
        /// </summary>
        private double CalculateTabAreaWidth(double availableWidthWhenEmpty, out double splitWidth, out double availableWidth)
		{
			this._lastAvailableTabAreaWidth = availableWidthWhenEmpty;

			splitWidth = 0;
            availableWidth = availableWidthWhenEmpty;
			double tabAreaWidth = 0;

			if ( this._rowInfo != null && this._rowInfo.Items.Count > 0 )
			{
				// Replaces the passed width rather than adding to it, so the passed value only
				// counts when there are no row regions.
				availableWidth = this._rowInfo.HeaderAreaExtent;
			}

			if ( null != this._tabItemArea )
			{
				if ( this._columnInfo.Items != null )
				{
					for ( int i = 0; i < this._columnInfo.Items.Count; i++ )
					{
						SpreadsheetScrollRegion panel = this._columnInfo.Items[ i ];
						availableWidth += panel.ActualExtent;

						if ( i > 0 )
							availableWidth += _sheetPaneManager.SplitterWidth;

						if ( null != this._columnInfo.ScrollCoordinator && this._columnInfo.ScrollCoordinator.Mediators[ i ].ScrollBar != null )
							break;
					}
				}

				if ( null != this._tabItemAreaSplitter )
				{
					splitWidth = this._tabItemAreaSplitter.DesiredSize.Width;
					availableWidth = Math.Max( availableWidth - splitWidth, 0 );
				}

				// Calculate the percentage of the available width that the tab area consumes
				tabAreaWidth = this._tabItemArea.TabManager.Width / 1000d * availableWidth;
			}

			return tabAreaWidth;
		}

        #endregion //CalculateTabAreaWidth

        #region CancelSplitterDrag

        private void CancelSplitterDrag()
		{
			// The field is cleared and the handlers detached before capture is released, so the
			// LostMouseCapture caused by the release does not re-enter; a second call does
			// nothing.
			Rectangle dragCapture = this._splitterDragCapture;
			if ( dragCapture != null )
			{
				this._splitterDragCapture = null;

				dragCapture.MouseUp -= new MouseButtonEventHandler( OnSplitterDragMouseUp );
				dragCapture.LostMouseCapture -= new MouseEventHandler( OnSplitterDragLostCapture );
				dragCapture.MouseMove -= new MouseEventHandler( OnSplitterDragMouseMove );

				// Both previews are removed, whichever kind of drag was running.
				Rectangle rowDrag = this._rowInfo.SplitterPreview;
				this._rowInfo.SplitterPreview = null;

				Rectangle colDrag = this._columnInfo.SplitterPreview;
				this._columnInfo.SplitterPreview = null;

				if ( null != rowDrag )
				{
					this.Children.Remove( rowDrag );
				}
				if ( null != colDrag )
				{
					this.Children.Remove( colDrag );
				}

				dragCapture.ReleaseMouseCapture();
				this.Children.Remove( dragCapture );
			}
		}

		#endregion //CancelSplitterDrag

		#region InitializeHeaderIntersection

		/// <summary>
		/// Shows whether the single selection covers all rows and columns;
		/// OnSubObjectPropertyChanged also calls this when that flag changes.
		/// </summary>
		private void InitializeHeaderIntersection()
		{
			if ( null != this._headerIntersection && null != this._sheetPaneManager )
			{
				this._headerIntersection.AreAllRowsAndColumnsSelected = this._sheetPaneManager.HasSingleSelectionWithAllRowsAndColumns;
			}
		}

		#endregion //InitializeHeaderIntersection

		#region GetPanel

		internal Panel GetPanel( SpreadsheetScrollRegion scrollRegion )
		{
			// Row scroll regions look in the row header layers and all others in the column header
			// layers; the result is null when no container matches.
			RowColumnInfo rowColInfo = scrollRegion is SpreadsheetRowScrollRegion ? this._rowInfo : this._columnInfo;
			var layerContainer = 
				(from p in rowColInfo.HeaderLayerInfos
				where p.ViewObject == scrollRegion
				select p.LayerContainer).FirstOrDefault();

			return layerContainer;
		}

		internal Panel GetPanel( SpreadsheetPane pane )
		{
			// Returns null when the pane has no container yet.
			var layerContainer = this._paneInfos.Where(p => p.ViewObject == pane).Select(i => i.LayerContainer).FirstOrDefault();
			return layerContainer;
		}
		#endregion //GetPanel

		#region HitTest

		/// <summary>
		/// Checks panes first by their layout slots, then row headers, then column headers. The
		/// point is converted into the container's coordinates and divided by the region's zoom, so
		/// with zoom 2 a relative Y of 100 looks up offset 50. Returns null when the point is
		/// outside all of these, or inside one but not over an item.
		/// </summary>
		internal SpreadsheetHitTestResult HitTest( Point point )
		{
			for ( int i = 0; i < this._paneInfos.Count; i++ )
			{
				var pane = this._paneInfos[ i ];

				Rect rect = LayoutInformation.GetLayoutSlot( pane.LayerContainer );

				if ( rect.Contains( point ) )
				{
					SpreadsheetPane paneElement = pane.ViewObject;

					Point paneRelativePoint = this.TransformToDescendant( pane.LayerContainer ).Transform( point );

					WorksheetItemPosition position;

					if ( !paneElement.RowScrollRegion.TryGetItemFromRelativeOffset( paneRelativePoint.Y / paneElement.RowScrollRegion.ZoomLevel, out position ) )
						return null;

					int row = position.Index;

					if ( !paneElement.ColumnScrollRegion.TryGetItemFromRelativeOffset( paneRelativePoint.X / paneElement.ColumnScrollRegion.ZoomLevel, out position ) )
						return null;

					int column = position.Index;

					return new SpreadsheetCellHitTestResult( new SpreadsheetCell( row, column ), paneElement );
				}
			}

			// Pass 0 checks row headers (using Y) and pass 1 checks column headers (using X).
			for ( int i = 0; i < 2; i++ )
			{
				bool isRowInfo = i == 0;

				RowColumnInfo currentInfo = isRowInfo
					? this._rowInfo
					: this._columnInfo;

				if ( currentInfo != null )
				{
					for ( int j = 0; j < currentInfo.HeaderLayerInfos.Count; j++ )
					{
						SheetLayerInfo<SpreadsheetScrollRegion> headerRegionInfo = currentInfo.HeaderLayerInfos[ j ];
						Rect rect = LayoutInformation.GetLayoutSlot( headerRegionInfo.LayerContainer );

						if ( rect.Contains( point ) )
						{
							SpreadsheetScrollRegion headerScrollRegion = headerRegionInfo.ViewObject;
							Point headerRelativePoint = this.TransformToDescendant( headerRegionInfo.LayerContainer ).Transform( point );
							WorksheetItemPosition position;

							if ( !headerScrollRegion.TryGetItemFromRelativeOffset( ( isRowInfo
								? headerRelativePoint.Y : headerRelativePoint.X ) / headerScrollRegion.ZoomLevel, out position ) )
								return null;

							return new SpreadsheetHeaderHitTestResult( position.Index, headerScrollRegion );
						}
					}
				}
			}


			return null;
		}

		#endregion //HitTest

		#region MeasureHeaders

		/// <summary>
		/// Brings the header layer infos into line with the regions, using an empty list when
		/// headers are hidden or there is no manager. New layers get the header Z-order and the
		/// current header providers. Each container is measured without limits, and the result is
		/// the largest width for row headers or height for column headers.
		/// </summary>
		private double MeasureHeaders( RowColumnInfo info )
		{
			IList<SpreadsheetScrollRegion> headerGroupItems = info.Items;
			int providerCount = headerGroupItems.Count;
			List<SheetLayerInfo<SpreadsheetScrollRegion>> headerPanelInfo = info.HeaderLayerInfos;
			bool showHeaders = this._sheetPaneManager != null && this._sheetPaneManager.Worksheet.DisplayOptions.ShowRowAndColumnHeaders;
			bool areRowHeaders = info.AreRowHeaders;
			double headerPanelExtent = 0;

			this.VerifySheetLayerInfos( showHeaders ? headerGroupItems : new SpreadsheetScrollRegion[ 0 ], headerPanelInfo, itemAdded =>
			{
				Panel.SetZIndex( itemAdded.LayerContainer, ZIndex_Headers );
				
				itemAdded.LayoutManager.GeneratorProviders.ReInitialize( info.HeaderGeneratorProviders );

			}, itemRemoved =>
			{
			}, scrollRegion =>
			{
				return new SpreadsheetScrollRegionPanel( scrollRegion );
			} );

			// When headers are hidden, the info list is empty, so the result stays 0 even if
			// regions exist.
			if ( providerCount > 0 )
			{
				Size mySize = new Size( double.PositiveInfinity, double.PositiveInfinity );

				foreach ( SheetLayerInfo<SpreadsheetScrollRegion> headerYRegionInfo in headerPanelInfo )
				{
					headerYRegionInfo.LayerContainer.Measure( mySize );
					Size desiredSize = headerYRegionInfo.LayerContainer.DesiredSize;
					headerPanelExtent = Math.Max( areRowHeaders ? desiredSize.Width : desiredSize.Height, headerPanelExtent );
				}
			}

			return headerPanelExtent;
		}

		#endregion //MeasureHeaders

		#region MeasurePanes

		/// <summary>
		/// Brings the pane infos into line with the manager's panes. Each new pane's Panel is set
		/// to its container and removed panes have it cleared. Each container is then measured at
		/// its row and column region extents.
		/// </summary>
		private void MeasurePanes()
		{
			IList<SpreadsheetPane> panes = this._sheetPaneManager != null ? this._sheetPaneManager.Panes : new SpreadsheetPane[] { };
			List<SheetLayerInfo<SpreadsheetPane>> paneInfos = this._paneInfos;

			this.VerifySheetLayerInfos( panes, paneInfos, itemAdded =>
			{
				itemAdded.ViewObject.Panel = itemAdded.LayerContainer;
				itemAdded.LayoutManager.GeneratorProviders.ReInitialize( this._paneGeneratorProviders );
			}, itemRemoved =>
			{
				itemRemoved.ViewObject.Panel = null;
			}, pane =>
			{
				return new SpreadsheetPanePanel(pane);
			} );

			if ( this._sheetPaneManager != null )
			{
				foreach ( SheetLayerInfo<SpreadsheetPane> paneInfo in paneInfos )
				{
					SpreadsheetPane pane = paneInfo.ViewObject;

					Size mySize = new Size( pane.ColumnScrollRegion.ActualExtent, pane.RowScrollRegion.ActualExtent);

					paneInfo.LayerContainer.Measure( mySize );
				}
			}
		} 

		#endregion //MeasurePanes

		#region MeasureScrollBars

		/// <summary>
		/// Creates the coordinator on first use and brings its bars into line with the regions. It
		/// measures each bar along a length equal to its region plus any preceding regions without
		/// a bar, and stores the largest thickness. With no regions, it creates and measures a
		/// disabled placeholder with a range of 0 to 0; otherwise it removes any placeholder.
		/// </summary>
		private void MeasureScrollBars( RowColumnInfo info, ref ScrollBar disabledScrollBar )
		{
			ScrollBarVisibilityCoordinator visibilityCoordinator = info.ScrollCoordinator;

			if ( visibilityCoordinator == null )
				visibilityCoordinator = info.ScrollCoordinator = new ScrollBarVisibilityCoordinator();

			IList<SpreadsheetScrollRegion> providers = info.Items;
			bool isVertical = info.AreRowHeaders;

			// update the scroll bars based on the current mediators
			VerifyScrollBars( providers, visibilityCoordinator, isVertical ? Orientation.Vertical : Orientation.Horizontal );

			// since this is called after the first pass, the desired size of the scrollbar's should
			// be accurate and we can now set the appropriate desired size on the associated scrollinfo;
			IEnumerator<SpreadsheetScrollRegion> pEnumerator = ( providers ?? new SpreadsheetScrollRegion[ 0 ] ).GetEnumerator();
			IEnumerator<ScrollBarInfoMediator> infoEnumerator = visibilityCoordinator.Mediators.GetEnumerator();

			int count = 0;
			double extraExtent = 0;
			double scrollBarThickness = 0;

			while ( pEnumerator.MoveNext() )
			{
				infoEnumerator.MoveNext();

				ScrollBar sb = infoEnumerator.Current.ScrollBar;
				SpreadsheetScrollRegion pane = pEnumerator.Current;
				double extent = pane.ActualExtent;

				if ( sb != null )
				{
					double newExtent = Math.Max( extent + extraExtent, 0 );

					// since this is being measured in the coordinator's available space, we don't want
					// that to impact the size we are passing since we aren't certain of the direction(s)
					// in which the other providers will be measured;
					if ( newExtent == 0 )
						newExtent = double.PositiveInfinity;

					Size newSize = isVertical ? new Size( double.PositiveInfinity, newExtent ) : new Size( newExtent, double.PositiveInfinity );
					sb.Measure( newSize );
					extraExtent = 0;

					Size desiredSize = sb.DesiredSize;
					scrollBarThickness = Math.Max( scrollBarThickness, isVertical ? desiredSize.Width : desiredSize.Height );
				}
				else
					extraExtent += extent;

				count++;
			}

			if ( count == 0 )
			{
				if ( disabledScrollBar == null )
				{
					disabledScrollBar = new ScrollBar();
					disabledScrollBar.Orientation = isVertical ? Orientation.Vertical : Orientation.Horizontal;
					disabledScrollBar.IsEnabled = false;
					disabledScrollBar.Minimum = disabledScrollBar.Maximum = 0;

					Panel.SetZIndex( disabledScrollBar, ZIndex_ScrollBars );
					this.Children.Add( disabledScrollBar );
				}

				disabledScrollBar.Measure( new Size( double.PositiveInfinity, double.PositiveInfinity ) );
				Size desiredSize = disabledScrollBar.DesiredSize;

				scrollBarThickness = Math.Max( scrollBarThickness, isVertical ? desiredSize.Width : desiredSize.Height );
			}
			else
				RemoveDisabledScrollBar( ref disabledScrollBar );

			info.ScrollBarThickness = scrollBarThickness;
		}

		#endregion //MeasureScrollBars

		#region MeasureSplitter

		/// <summary>
		/// A splitter exists only when there are more than one region. Row info gets a horizontal
		/// splitter and column info a vertical one. It is enabled only when the first region is
		/// sized to its extent and always links the first two regions. The result is its height for
		/// rows or width for columns, and 0 without a splitter.
		/// </summary>
		private double MeasureSplitter( RowColumnInfo info )
		{
			IList<SpreadsheetScrollRegion> items = info.Items;
			bool needsSplitter = items.Count > 1;

			if ( needsSplitter != ( null != info.Splitter ) )
			{
				if ( needsSplitter )
				{
					Orientation splitOrientation = info.AreRowHeaders ? Orientation.Horizontal : Orientation.Vertical;
					SpreadsheetPaneSplitter splitter = new SpreadsheetPaneSplitter{ Orientation = splitOrientation };
					Panel.SetZIndex( splitter, ZIndex_Splitter );
					Synetors.Controls.Primitives.ResourceProvider.SetResourceProvider( splitter, this._resourceProvider );
					info.Splitter = splitter;
					this.Children.Add( splitter );
				}
				else
				{
					this.Children.Remove( info.Splitter );
					info.Splitter = null;
				}
			}

			if ( null != info.Splitter )
			{
				info.Splitter.IsEnabled = items[ 0 ].SizingMode == SpreadsheetPaneRowColumnSizingMode.SizeToExtent;
				info.Splitter.PaneBefore = items[ 0 ];
				info.Splitter.PaneAfter = items[ 1 ];
				info.Splitter.Measure( new Size( double.PositiveInfinity, double.PositiveInfinity ) );
				Size desiredSize = info.Splitter.DesiredSize;

				if ( null != info.SplitterPreview )
					info.SplitterPreview.Measure( new Size( double.PositiveInfinity, double.PositiveInfinity ) );

				return info.AreRowHeaders ? desiredSize.Height : desiredSize.Width;
			}
			else
				return 0;
		}
		#endregion //MeasureSplitter

		#region OnLayoutUpdated

		private void OnLayoutUpdated( object sender, EventArgs e )
		{
			// One-shot handler: it detaches itself first, then runs any zoom to selection still
			// pending after layout.
			this.LayoutUpdated -= this.OnLayoutUpdated;

			var paneManager = this._sheetPaneManager;
			if ( paneManager != null && paneManager.HasPendingZoomToSelection )
				paneManager.ProcessPendingZoomToSelection();
		}

		#endregion //OnLayoutUpdated

		#region OnPaneGeneratorProvidersChanged
		private void OnPaneGeneratorProvidersChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
		{
			// Any change to the providers reinitializes every pane's layer manager with the full
			// current collection.
			foreach ( SheetLayerInfo<SpreadsheetPane> paneInfo in this._paneInfos )
			{
				paneInfo.LayoutManager.GeneratorProviders.ReInitialize( this._paneGeneratorProviders );
			}
		} 
		#endregion //OnPaneGeneratorProvidersChanged

		#region OnSplitterDragMouseMove

		private void OnSplitterDragMouseMove( object sender, MouseEventArgs e )
		{
			this._splitterDragPoint = e.GetPosition( this );
			// Only arrange is invalidated, because the preview position is worked out in
			// ArrangeOverride.
			this.InvalidateArrange();
		}

		#endregion //OnSplitterDragMouseMove

		#region OnSplitterDragLostCapture
		private void OnSplitterDragLostCapture( object sender, MouseEventArgs e )
		{
			// never mind, we got yanked
			this.CancelSplitterDrag();
		} 
		#endregion //OnSplitterDragLostCapture

		#region OnSplitterDragMouseUp
		private void OnSplitterDragMouseUp( object sender, MouseButtonEventArgs e )
		{
			// Drag state is copied before CancelSplitterDrag clears the previews and fields.
			Point finalDropPoint = this._splitterDragPoint;
			bool isRowDrag = this._rowInfo.SplitterPreview != null;
			bool isColDrag = this._columnInfo.SplitterPreview != null;
			Rect validDropRect = this._splitterPreviewValidDragRect;
			Rect paneAreaRect = this._paneAreaRect;

			this.CancelSplitterDrag();

			// If we're outside the valid drop window then cancel the drag.
			if (!validDropRect.Contains(finalDropPoint))
			{
				// If we're doing a two-way split then we ignore the area to the side.
				if ( isRowDrag && isColDrag )
				{
					// This is the 'dead zone' around the intersection of the two dragged
					// splits so don't let the 'or' condition get to later ones.
					return;
				}

				// A one-way drag is ignored only when the drop falls outside the valid area along
				// its own axis, so a row split dropped beside the area still applies.
				if ( isRowDrag )
				{
					if (finalDropPoint.Y < validDropRect.Y || finalDropPoint.Y >= validDropRect.Bottom)
						return;
				}

				if ( isColDrag )
				{
					if (finalDropPoint.X < validDropRect.X || finalDropPoint.X >= validDropRect.Right)
						return;
				}
			}

			Nullable<int> newRowValue = null;
			Nullable<int> newColumnValue = null;

			if ( isRowDrag )
            {
				// The drop point becomes an offset within the pane area, so a pane area at y 30
				// with a drop at y 230 gives 200. The usable length excludes the splitter, and the
				// header extent is passed along.
				newRowValue = this._sheetPaneManager.GetPaneExtentForSplitterDrop( true, finalDropPoint.Y - paneAreaRect.Y, paneAreaRect.Height - _sheetPaneManager.SplitterHeight, this._columnInfo.HeaderAreaExtent );
			}

			if ( isColDrag )
			{
				newColumnValue = this._sheetPaneManager.GetPaneExtentForSplitterDrop( false, finalDropPoint.X - paneAreaRect.X, paneAreaRect.Width - _sheetPaneManager.SplitterWidth, this._rowInfo.HeaderAreaExtent );
			}

			// Results go to the worksheet's unfrozen pane settings; the resulting change
			// notifications are expected to drive the relayout.
			UnfrozenPaneSettings paneSettings = this._sheetPaneManager.Worksheet.DisplayOptions.UnfrozenPaneSettings;

			if ( null != newRowValue )
				paneSettings.TopPaneHeight = newRowValue.Value;

			if ( null != newColumnValue )
				paneSettings.LeftPaneWidth = newColumnValue.Value;
		} 
		#endregion //OnSplitterDragMouseUp

		#region OnSubObjectPropertyChanged

		/// <summary>
		/// Decides which notifications need a new measure: collection changes on a region list, a
		/// region's Extent, IsFrozen or an unnamed change, the listed manager properties, a scroll
		/// offset, and tab visibility, width or scroll bar changes. A change to the
		/// all-rows-and-columns selection flag only updates the select-all button.
		/// </summary>
		private void OnSubObjectPropertyChanged( object sender, string property, object extraInfo )
		{
			bool doInvalidate = false;

			if ( sender is IEnumerable<SpreadsheetScrollRegion> && extraInfo is System.Collections.Specialized.NotifyCollectionChangedEventArgs )
			{
				doInvalidate = true;
			}
			else if ( sender is SpreadsheetScrollRegion )
			{
				if ( string.IsNullOrEmpty( property ) || property == "Extent" || property == "IsFrozen" )
					doInvalidate = true;
			}
			else if ( sender is ExcelSheetPaneManager )
			{
				if ( string.IsNullOrEmpty( property ) )
				{
					doInvalidate = true;
				}
				else
				{
					switch ( property )
					{
						case "HasHorizontalScrollBar":
						case "HasVerticalScrollBar":
						case "IsLayoutDirty":
						case "ZoomLevel":
							doInvalidate = true;
							break;
						case "HasSingleSelectionWithAllRowsAndColumns":
							this.InitializeHeaderIntersection();
							break;
					}
				}
			}
			else if ( sender is SpreadsheetScrollInfo )
			{
				if ( property == "Offset" )
					doInvalidate = true;
			}
			else if ( sender is SpreadsheetTabManager )
			{
				switch ( property )
				{
					case "IsVisible":
					case "Width":
					case "ScrollBars":
						doInvalidate = true;
						break;
				}
			}

			if ( doInvalidate )
				this.InvalidateMeasure();
		} 

		/// <summary>
		/// Static form taking the panel as its first argument; forwards to the instance handler.
		/// </summary>
		private static void OnSubObjectPropertyChanged( SpreadsheetLayoutPanel panel, object sender, string property, object extraInfo )
		{
			panel.OnSubObjectPropertyChanged( sender, property, extraInfo );
		}

		#endregion //OnSubObjectPropertyChanged

		#region RemoveDisabledScrollBar
		private void RemoveDisabledScrollBar( ref ScrollBar disabledScrollBar )
		{
			if ( null != disabledScrollBar )
			{
				// The caller's reference is cleared before the bar is removed from Children.
				ScrollBar removeItem = disabledScrollBar;
				disabledScrollBar = null;
				this.Children.Remove( removeItem );
			}
		} 
		#endregion //RemoveDisabledScrollBar

		#region RemoveScrollBars

		private void RemoveScrollBars(RowColumnInfo rowColInfo, ref ScrollBar disabledScrollBar )
		{
			ScrollBarVisibilityCoordinator visibilityCoordinator = rowColInfo.ScrollCoordinator;

			if ( visibilityCoordinator != null )
			{
				// Copied to an array because Remove changes the coordinator's collection during
				// the loop.
				ScrollBarInfoMediator[] mediators = visibilityCoordinator.Mediators.ToArray();

				foreach (ScrollBarInfoMediator mediator in mediators)
				{
					ScrollBar sb = mediator.ScrollBar;
					visibilityCoordinator.Remove( mediator );
					mediator.Dispose();

					if ( sb != null )
					{
						this.Children.Remove( sb );
						SetScrollInfo( sb, null );
					}
				}

				// A null coordinator and zero thickness make measure and arrange treat this
				// direction as having no scroll bars.
				rowColInfo.ScrollCoordinator = null;
				rowColInfo.ScrollBarThickness = 0;
			}

			RemoveDisabledScrollBar( ref disabledScrollBar );
		} 

		#endregion //RemoveScrollBars

		#region SetResourceProvider
		private void SetResourceProvider( FrameworkElement element )
		{
			// Null elements are skipped, so callers can pass children that do not exist yet.
			if ( null != element )
				Synetors.Controls.Primitives.ResourceProvider.SetResourceProvider( element, this._resourceProvider );
		} 
		#endregion //SetResourceProvider

		#region StartSplitterDrag
		/// <summary>
		/// Requests for splitters that do not exist are dropped, and nothing happens if none
		/// remain. Each remaining splitter gets a preview rectangle, and a transparent capture
		/// rectangle takes the mouse. Both splitters pick SheetPanesResizeBoth, row only picks
		/// SheetPanesResizeProportionally, and column only picks SheetPanesResizeVertically. If
		/// capture fails, the drag is cancelled straight away.
		/// </summary>
		internal void StartSplitterDrag( bool rowSplitter, bool colSplitter )
		{
			// A splitter drag can only be started for a splitter that exists.
			if ( rowSplitter && ( null == this._rowInfo.Splitter ) )
				rowSplitter = false;

			if ( colSplitter && ( null == this._columnInfo.Splitter ) )
				colSplitter = false;

			if ( ! ( rowSplitter || colSplitter ) )
				return;

			for ( int i = 0; i < 2; i++ )
			{
				RowColumnInfo info;

				if ( 0 == i )
					info = rowSplitter ? this._rowInfo : null;
				else
					info = colSplitter ? this._columnInfo : null;

				if ( info != null )
				{
					Rectangle previewRect = new Rectangle();
					Panel.SetZIndex( previewRect, ZIndex_SplitterPreview );
					info.SplitterPreview = previewRect;

					if ( null != this._resourceProvider )
					{
						previewRect.SetBinding( Shape.FillProperty,
							new System.Windows.Data.Binding( "[SheetPaneSplitterPreview]" ) {  Source = this._resourceProvider } );
					}

					this.Children.Add( previewRect );
				}
			}

			this._splitterDragCapture = new Rectangle();
			// A transparent fill, rather than none, keeps the rectangle hit-testable.
			this._splitterDragCapture.Fill = Brushes.Transparent;

			CustomCursorHelper cch = new CustomCursorHelper( _splitterDragCapture, true );
			SpreadsheetCursor s = rowSplitter
				? ( colSplitter ? SpreadsheetCursor.SheetPanesResizeBoth : SpreadsheetCursor.SheetPanesResizeProportionally )
				: SpreadsheetCursor.SheetPanesResizeVertically;

			SpreadsheetCursorManager.InitializeCursorHelper( s, cch );

			// Stores the cursor helper on the rectangle's Tag.
			this._splitterDragCapture.Tag = cch;
			this.Children.Add( this._splitterDragCapture );

			this._splitterDragCapture.MouseUp += new MouseButtonEventHandler( OnSplitterDragMouseUp );
			this._splitterDragCapture.LostMouseCapture += new MouseEventHandler( OnSplitterDragLostCapture );
			this._splitterDragCapture.MouseMove += new MouseEventHandler( OnSplitterDragMouseMove );
			if ( !this._splitterDragCapture.CaptureMouse() )
				this.CancelSplitterDrag();
		} 
		#endregion //StartSplitterDrag

		#region UpdateScrollBars

		/// <summary>
		/// Rebuilds the coordinator's mediators to match the regions in order. A mediator is kept
		/// when its scroll info is still present and its bar presence matches the region's frozen
		/// state (frozen means no bar). Others are disposed and their bars pooled for reuse. New
		/// mediators are created for the rest, each unfrozen one taking a pooled bar or a new one,
		/// and leftover pooled bars are removed.
		/// </summary>
		private void UpdateScrollBars( IEnumerable<SpreadsheetScrollRegion> providers, ScrollBarVisibilityCoordinator visibilityCoordinator, Orientation orientation )
		{
			var mediators = visibilityCoordinator.Mediators;
			var unusedScrollBars = new List<ScrollBar>();
			var scrollRegions = providers == null ? new SpreadsheetScrollRegion[0] : providers.ToArray();
			var scrollInfos = scrollRegions.Select( p => p.ScrollInfo ).ToArray();

			// cache the mediators that correspond to the scrollinfos we will override
			var mediatorsToUse = new Dictionary<ScrollInfo, ScrollBarInfoMediator>();

			// working backwards, remove the scrollbars for infos that don't exist (shouldn't happen atm) or
			// that aren't being used (should happen)
			for ( int i = mediators.Count - 1; i >= 0; i-- )
			{
				var mediator = mediators[ i ];

				int paneIndex = Array.IndexOf<ScrollInfo>( scrollInfos, mediator.ScrollInfo );

				if ( paneIndex >= 0 && scrollRegions[ paneIndex ].IsFrozen == ( mediator.ScrollBar == null ) )
				{
					mediatorsToUse[ mediator.ScrollInfo ] = mediator;
				}
				else
				{
					if ( mediator.ScrollBar != null )
						unusedScrollBars.Add( mediator.ScrollBar );

					mediator.Dispose();
				}

				visibilityCoordinator.Remove( mediator );
			}

			for ( int i = 0; i < scrollInfos.Length; i++ )
			{
				SpreadsheetScrollInfo info = scrollInfos[ i ];
				ScrollBarInfoMediator sbInfo;

				if ( !mediatorsToUse.TryGetValue( info, out sbInfo ) )
				{
					// Given an empty ScrollBarIsEnabledAction.
					sbInfo = new ExtendedScrollBarInfoMediator( info ) { ScrollBarIsEnabledAction = () => { } };

					if ( !scrollRegions[ i ].IsFrozen )
					{
						ScrollBar newItem;

						if ( unusedScrollBars.Count > 0 )
						{
							int lastIndex = unusedScrollBars.Count - 1;
							newItem = unusedScrollBars[ lastIndex ];
							unusedScrollBars.RemoveAt( lastIndex );
						}
						else
						{
							newItem = new ScrollBar();
							newItem.Orientation = orientation;
							Panel.SetZIndex( newItem, ZIndex_ScrollBars );
							this.Children.Add( newItem );
						}

						sbInfo.ScrollBar = newItem;

						SetScrollInfo( newItem, info );
					}
				}

				// Frozen regions still get a mediator with no bar, keeping mediators aligned with
				// regions for the parallel walks in measure and arrange.
				visibilityCoordinator.Add( sbInfo );
			}

			foreach ( var unused in unusedScrollBars )
				this.Children.Remove( unused );
		} 

		#endregion //UpdateScrollBars

		#region VerifyScrollBars

		/// <summary>
		/// Walks regions and mediators in step, comparing counts, scroll info identity and scroll
		/// bar presence. It calls UpdateScrollBars when any of these differ, or when there are no
		/// items but mediators remain.
		/// </summary>
		private void VerifyScrollBars( IEnumerable<SpreadsheetScrollRegion> items, ScrollBarVisibilityCoordinator visibilityCoordinator, Orientation orientation )
		{
			var mediators = visibilityCoordinator.Mediators;

			if ( items == null )
			{
				if ( mediators.Count == 0 )
					return;
			}
			else
			{
				var itemEnum = items.GetEnumerator();
				var mediatorEnum = mediators.GetEnumerator();
				bool mustUpdate = false;

				do
				{
					bool hasMoreItems = itemEnum.MoveNext();
					bool haveMoreMediators = mediatorEnum.MoveNext();

					if ( hasMoreItems != haveMoreMediators )
					{
						mustUpdate = true;
						break;
					}

					if ( !hasMoreItems )
						break;

					if ( itemEnum.Current.ScrollInfo != mediatorEnum.Current.ScrollInfo )
					{
						mustUpdate = true;
						break;
					}

					ScrollBar scrollBar = mediatorEnum.Current.ScrollBar;
					bool shouldBeNull = !itemEnum.Current.IsFrozen;

					if ( ( scrollBar == null ) != shouldBeNull )
					{
						mustUpdate = true;
						break;
					}
				}
				while ( !mustUpdate );

				if ( !mustUpdate )
					return;
			}

			this.UpdateScrollBars( items, visibilityCoordinator, orientation );
		} 
		#endregion //VerifyScrollBars

		#region VerifySheetLayerInfos

		/// <summary>
		/// Matches infos to items by equality. When the lists have the same length and order,
		/// nothing changes. Otherwise existing infos are reordered to item order, new ones are
		/// created for unmatched items (calling onItemAdded), and leftovers get onItemRemoved and
		/// are disposed. Example: infos [A,B] and items [B,C] reuse B, create C, and dispose A.
		/// </summary>
		private void VerifySheetLayerInfos<T>( IList<T> items, List<SheetLayerInfo<T>> infos, Action<SheetLayerInfo<T>> onItemAdded, Action<SheetLayerInfo<T>> onItemRemoved, Func<T, ElementLayerContainer<T>> layerCreator ) where T : class
		{
			// First verify if we match the detection.
			bool conflictFound = items.Count != infos.Count;

			EqualityComparer<T> equalityComparer = EqualityComparer<T>.Default;

			if ( !conflictFound )
			{
				for ( int j = 0; j < infos.Count; j++ )
				{
					if ( !equalityComparer.Equals( infos[ j ].ViewObject, items[ j ] ) )
					{
						conflictFound = true;
						break;
					}
				}
			}

			if ( conflictFound )
			{
				var oldItems = infos.ToList();
				infos.Clear();

				for ( int i = 0; i < items.Count; i++ )
				{
					int indexOld = oldItems.FindIndex( p => equalityComparer.Equals( p.ViewObject, items[ i ] ) );
					infos.Add( null );

					if ( indexOld >= 0 )
					{
						infos[ i ] = oldItems[ indexOld ];
						// Each old info is matched at most once, so duplicate items get separate
						// infos.
						oldItems.RemoveAt( indexOld );
					}
				}

				for ( int i = 0; i < items.Count; i++ )
				{
					if ( infos[ i ] == null )
					{
						// Creating the info also adds its container to this panel's children.
						infos[ i ] = new SheetLayerInfo<T>( items[ i ], this, layerCreator );

						if ( onItemAdded != null )
							onItemAdded( infos[ i ] );
					}
				}

				for ( int i = 0; i < oldItems.Count; i++ )
				{
					SheetLayerInfo<T> extra = oldItems[i];

					if ( onItemRemoved != null )
						onItemRemoved( extra );

					extra.Dispose();
				}
			}
		}

		#endregion //VerifySheetLayerInfos

		#endregion // Private

		#endregion //Methods

		#region RowColumnInfo Class

		/// <summary>
		/// Holds per-direction layout state: regions, header layers and providers, scroll bar
		/// coordinator and thickness, splitter and drag preview.
		/// </summary>
		private class RowColumnInfo
		{
			#region Member Variables

			/// <summary>
			/// Set equal to HeaderPanelExtent during measure; used for scroll bar lengths, the tab
			/// width and splitter drops.
			/// </summary>
			internal double HeaderAreaExtent;

			/// <summary>
			/// The widest row header or tallest column header from MeasureHeaders; 0 when headers
			/// are hidden.
			/// </summary>
			internal double HeaderPanelExtent;

			/// <summary>
			/// Width for vertical bars or height for horizontal bars; 0 after RemoveScrollBars.
			/// </summary>
			internal double ScrollBarThickness;
			/// <summary>
			/// Null while this direction's scroll bars are turned off.
			/// </summary>
			internal ScrollBarVisibilityCoordinator ScrollCoordinator;

			// Rows and columns are partitioned similarly, so this object contains the 
			// necessary data for managing the partitions in either of the two 
			// dimensions.

			internal readonly bool AreRowHeaders;

			// Positioning and sizing of the items.
			internal IList<SpreadsheetScrollRegion> Items;

			/// <summary>
			/// Matches Items in count and order while headers are shown.
			/// </summary>
			internal readonly List<SheetLayerInfo<SpreadsheetScrollRegion>> HeaderLayerInfos = new List<SheetLayerInfo<SpreadsheetScrollRegion>>();
			internal readonly ObservableCollectionExtended<LayerContentGeneratorProvider<SpreadsheetScrollRegion>> HeaderGeneratorProviders;

			// NOTE: There are two separate splitter elements depending on wether this is a row or column RCI.
			internal SpreadsheetPaneSplitter Splitter;
			/// <summary>
			/// Non-null only while a drag on this direction's splitter is in progress.
			/// </summary>
			internal Rectangle SplitterPreview;

			#endregion //Member Variables

			#region Constructor 
			internal RowColumnInfo( bool areRowHeaders )
			{
				this.AreRowHeaders = areRowHeaders;
				this.HeaderGeneratorProviders = new ObservableCollectionExtended<LayerContentGeneratorProvider<SpreadsheetScrollRegion>>( false, false );
				this.HeaderGeneratorProviders.CollectionChanged += this.OnHeaderGeneratorProvidersCollectionChanged;

				// Empty until a pane manager supplies its region list.
				this.Items = new SpreadsheetScrollRegion[ 0 ];
			} 
			#endregion //Constructor

			#region Methods

			#region OnHeaderGeneratorProvidersCollectionChanged
			/// <summary>
			/// Any change to the providers reinitializes every header layer manager with the full
			/// collection.
			/// </summary>
			private void OnHeaderGeneratorProvidersCollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
			{
				foreach ( var layerInfo in this.HeaderLayerInfos )
				{
					layerInfo.LayoutManager.GeneratorProviders.ReInitialize( this.HeaderGeneratorProviders );
				}
			} 
			#endregion //OnHeaderGeneratorProvidersCollectionChanged

			#endregion //Methods
		}

		#endregion //RowColumnInfo Class

		#region SheetLayerInfo Class

		/// <summary>
		/// Pairs a view object with its layer container and layer manager. Constructing it adds the
		/// container to the panel's children; Dispose removes it from its parent panel and detaches
		/// the manager.
		/// </summary>
		private class SheetLayerInfo<T> : IDisposable where T : class
		{
			#region Member Variables

			internal readonly T ViewObject;
			internal readonly ElementLayerContainer<T> LayerContainer;
			internal readonly ElementLayerManager<T> LayoutManager;
			internal readonly SpreadsheetLayoutPanel OwningPanel;

			#endregion //Member Variables

			#region Constructor
			internal SheetLayerInfo( T viewObject, SpreadsheetLayoutPanel panel, Func<T, ElementLayerContainer<T>> containerFactory )
			{
				// A null view object is rejected before anything is created.
				CoreUtilities.ValidateNotNull( viewObject, "viewObject" );
				this.LayoutManager = new ElementLayerManager<T>( viewObject, li => new ElementLayerPanel<T>( li ) );
				this.ViewObject = viewObject;
				this.OwningPanel = panel;

				this.LayerContainer = containerFactory(viewObject);

				panel.Children.Add( this.LayerContainer );

				// The manager is attached only after the container is already in the panel.
				this.LayoutManager.InitializePanel( this.LayerContainer );
			} 
			#endregion //Constructor

			#region IDisposable Members

			public void Dispose()
			{
				// Removes the container from whatever panel currently holds it, not necessarily
				// OwningPanel.
				Panel layerParent = this.LayerContainer.Parent as Panel;

				if ( layerParent != null )
				{
					layerParent.Children.Remove( this.LayerContainer );
				}

				// Passing null detaches the layer manager from the container.
				this.LayoutManager.InitializePanel( null );
			}

			#endregion //IDisposable Members
		}

		#endregion //SheetLayerInfo Class
	}
}
