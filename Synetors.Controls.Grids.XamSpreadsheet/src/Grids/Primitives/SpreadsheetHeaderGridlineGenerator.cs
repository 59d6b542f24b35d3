/*
 * Draws the separator lines between the row or column headers of a scroll region. A private
 * GridLineRenderer element, created on the first measure and clipped, does all drawing in
 * OnRender. It chooses a pen for each boundary from neighbouring header states and snaps lines to
 * device pixels through an ElementPixelConverter. The generator itself reports a zero desired
 * size, and on item, scroll offset, hot-track, selection or resource changes it only invalidates
 * the renderer's visual. OnUnloaded disposes the converter and detaches the renderer and the
 * listener.
 */
using System;
using Synetors.Controls.Primitives;
using System.Windows.Media;
using System.Windows;
using Synetors.Documents.Excel;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Synetors.Controls.Grids.Primitives 
{
	#region SpreadsheetHeaderGridlineGenerator Class

	internal class SpreadsheetHeaderGridlineGenerator : LayerContentGenerator<SpreadsheetScrollRegion>
	{
		#region Member Variables

		/// <summary>
		/// Routes region notifications to OnSubObjectPropertyChanged until OnUnloaded removes it.
		/// </summary>
		private IPropertyChangeListener _listener;
		/// <summary>
		/// The renderer's clip, recomputed on every arrange.
		/// </summary>
		private RectangleGeometry _clipGeometry;
		/// <summary>
		/// Created on the first MeasureOverride and reused afterwards.
		/// </summary>
		private GridLineRenderer _gridLineRenderer;

		#endregion // Member Variables

		#region Constructor

		public SpreadsheetHeaderGridlineGenerator( SpreadsheetScrollRegion pane, ElementLayerInfo layerInfo )
			: base( pane, layerInfo )
		{
			_listener = new PropertyChangeListener<SpreadsheetHeaderGridlineGenerator>( this, OnSubObjectPropertyChanged, false );
			SpreadsheetUtilities.AddListener( pane, _listener, true );
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region ArrangeOverride

		protected internal override Rect ArrangeOverride( Size finalSize )
		{
			Rect bounds = new Rect
			{
				Width = finalSize.Width,
				Height = finalSize.Height,
			};

			// Here isRow is true for a column region; the clip then starts one device pixel (96 /
			// DpiX) left of the panel and is that much wider, otherwise it starts 96 / DpiY above
			// it. At 120 DPI this is 0.8.
			bool isRow = this.Control is SpreadsheetColumnScrollRegion;
			double snapThreshold = 96d / this.Control.DpiX;
			double snapThreshold2 = 96d / this.Control.DpiY;

			_clipGeometry.Rect = new Rect
			{
				X = isRow ? -snapThreshold : 0,
				Y = isRow ? 0 : -snapThreshold2,
				Width = finalSize.Width + ( isRow ? snapThreshold : 0 ),
				Height = finalSize.Height + ( isRow ? 0 : snapThreshold2 ),
			};
			// The renderer fills the whole layer, and OnRender uses its RenderSize.
			_gridLineRenderer.Arrange( bounds );

			return bounds;
		}

		#endregion // ArrangeOverride

		#region MeasureOverride

		protected internal override Size MeasureOverride( Size availableSize )
		{
			// The very first time - we create the renderer
			if ( _gridLineRenderer == null)
			{
				_gridLineRenderer = new GridLineRenderer( this);
				this.Panel.Children.Add( _gridLineRenderer );

				_clipGeometry = new RectangleGeometry();
				_gridLineRenderer.Clip = _clipGeometry;
			}

			// The generator asks for no space, so the gridline layer never affects the header
			// strip's size.
			_gridLineRenderer.Measure( availableSize );

			return new Size();
		}

		#endregion // MeasureOverride

		#region OnUnloaded

		protected override void OnUnloaded()
		{
			if ( _gridLineRenderer != null)
			{
				// The converter is disposed before the renderer leaves the tree.
				_gridLineRenderer.PixelConverter.Dispose();
				this.Panel.Children.Remove( _gridLineRenderer );
			}

			if ( this.Control != null)
				SpreadsheetUtilities.RemoveListener( this.Control, _listener );
		}

		#endregion // OnUnloaded

		#endregion // Base Class Overrides

		#region Private/Interal Methods

		/// <summary>
		/// Every relevant change ends in InvalidateVisual on the renderer, which re-runs OnRender;
		/// the null check covers notifications that arrive before the first measure.
		/// </summary>
		private void OnSubObjectPropertyChanged( object sender, string property, object extraInfo )
		{
			bool invalidateMeasure = false;

			if ( extraInfo is NotifyCollectionChangedEventArgs )
			{
				if ( sender == this.Control.ActualItemPositions || sender is IList<Range<int>> )
				{
					invalidateMeasure = true;
				}
			}
			else if ( sender is SpreadsheetScrollInfo )
			{
				// A scroll offset change moves the boundaries without any layout change.
				if ( property == "Offset" )
					invalidateMeasure = true;
			}
			else if ( sender is SpreadsheetScrollRegion )
			{
				switch ( property )
				{
					case "PreviousVisibleItemIndex":
					case "NextVisibleItemIndex":
					case "HotTrackedIndex":
                    case "ActualItemPositions":
                    case "SelectionMode":
                    case "ResourceProvider":
                        invalidateMeasure = true;
						break;
				}
			}
			else if ( sender is SpreadsheetResourceProvider )
			{
				if ( property == "ResourceVersion" )
					invalidateMeasure = true;
			}

			if ( invalidateMeasure && null != _gridLineRenderer )
			    _gridLineRenderer.InvalidateVisual();
		}



		/// <summary>
		/// Matches the delegate the listener is created with, forwarding to the instance handler.
		/// </summary>
		private static void OnSubObjectPropertyChanged(
			SpreadsheetHeaderGridlineGenerator panel,
			object sender,
			string property,
			object extraInfo )
		{
			panel.OnSubObjectPropertyChanged( sender, property, extraInfo );
		}

		#endregion // Private/Interal Methods

		#region Nested Types

		#region GridLineRenderer Class

		/// <summary>
		/// A non-hit-testable element whose OnRender draws every separator line in its owner's
		/// region.
		/// </summary>
		private class GridLineRenderer : UIElement
		{
			#region Member Variables

			private SpreadsheetHeaderGridlineGenerator _owner;

			#endregion // Member Variables

			#region Constructor

			internal GridLineRenderer( SpreadsheetHeaderGridlineGenerator owner )
			{
				_owner = owner;
				this.PixelConverter = new ElementPixelConverter( this, this.InvalidateVisual );
				this.IsHitTestVisible = false;
			}

			#endregion // Constructor

			#region Internal Properties

			#region PixelConverter

			internal readonly ElementPixelConverter PixelConverter;

			#endregion // PixelConverter

			#endregion // Internal Properties

			#region Base Class Overrides - OnRender

			protected override void OnRender( DrawingContext dc )
			{
				var control = _owner.Control;
                // One line is drawn per entry in these boundaries, so count is the number of
                // lines, not the number of items.
                var positions = control.GetRelativeItemPositions(true, true);
                var count = positions.Length;
				bool isRow = control is SpreadsheetRowScrollRegion;
				var res = control.ResourceProvider;
				var renderCache = control.SheetPaneOwner.RenderCache;

				// All four pens have CellBorderPen.Thin thickness and differ only in the brush
				// chosen for the header state.
				Pen thinPen      = renderCache.ToPen( CellBorderPen.Thin, res[isRow ? SpreadsheetResourceId.Brush_RowHeader_Gridlines_Standard: SpreadsheetResourceId.Brush_ColumnHeader_Gridlines_Standard], control.DpiX );
				Pen thickPen     = renderCache.ToPen( CellBorderPen.Thin, res[isRow ? SpreadsheetResourceId.Brush_RowHeader_Gridlines_Selected: SpreadsheetResourceId.Brush_ColumnHeader_Gridlines_Selected], control.DpiX );	                
                Pen rangePen     = renderCache.ToPen( CellBorderPen.Thin, res[isRow ? SpreadsheetResourceId.Brush_RowHeader_Gridlines_SelectedCell : SpreadsheetResourceId.Brush_ColumnHeader_Gridlines_SelectedCell], control.DpiX );
				Pen hotTrackPen  = renderCache.ToPen( CellBorderPen.Thin, res[isRow ? SpreadsheetResourceId.Brush_RowHeader_Gridlines_HotTracked: SpreadsheetResourceId.Brush_ColumnHeader_Gridlines_HotTracked], control.DpiX );	
				
				// Without a standard pen or any boundary, nothing is drawn.
				if ( thinPen == null || count <= 0 )
					return;

				double halfThickness = thinPen.Thickness / 2;
				var cachedPixelConverter = this.PixelConverter;
				var isCol = control is SpreadsheetColumnScrollRegion;

				var hasSelection = control.HasAnyVisibleSelection();
				var actualItemPositions = control.ActualItemPositions;
				var actualCount = actualItemPositions.Count;

				#region Pixel Converter
				// To save on typing.
				if ( !cachedPixelConverter.IsInitialized )
					cachedPixelConverter.Verify();

				double halfPixel        = cachedPixelConverter.LastWindowOffset.X;
				double halfPixelY       = cachedPixelConverter.LastWindowOffset.Y;
				double logicalToPixels  = cachedPixelConverter.LogicalToDevicePixelFactor;
				double doubleLogicalToPixels = logicalToPixels * 2;
				#endregion // Pixel Converter

				// Boundary i gets the pen for the state of item i or item i-1, whichever has the
				// larger numeric enum value, so a boundary shared by a normal and a marked header
				// takes the marked pen.
				var pens = new Pen[ count ];
				var previousState = SpreadsheetHeaderState.Normal;
				for ( var i = 0; i < count - 1; i++ )
				{
					var state = control.GetHeaderState( actualItemPositions[ i ].Index );

					var effectiveState = (int)state < (int)previousState ? previousState : state;

					switch ( effectiveState )
					{
						default:
						case SpreadsheetHeaderState.Normal:
							pens[ i ] = thinPen;
							break;
						case SpreadsheetHeaderState.IsSelected:
							pens[ i ] = thickPen;
							break;
						case SpreadsheetHeaderState.HasCellsWithSelection:
							pens[ i ] = rangePen;
							break;
						case SpreadsheetHeaderState.IsHotTracked:
						case SpreadsheetHeaderState.IsHotTrackedSelected:
							pens[ i ] = hotTrackPen;
							break;
					}
					previousState = state;
				}
				// The trailing boundary copies the pen before it, or uses the thin pen when there
				// is only one boundary.
				if ( count > 0 )
					pens[ count - 1 ] = count > 1 ? pens[ count - 2 ] : thinPen;

				// Column regions draw vertical lines across the height and row regions draw
				// horizontal lines across the width. A boundary next to a hidden item gets two
				// lines, offset by two device pixels before and after it.
				if ( isCol )
				{
					double x = halfThickness - halfPixel;
					double start = -halfPixelY;
					double end = -start;
					double bottom = cachedPixelConverter.SnapUp( RenderSize.Height - halfThickness ) - start;
					for ( int i = 0; i < count; i++ )
					{
						double tick;
						if ( ( i < actualCount && control.IsPreviousItemHidden( i, true ) ) || 
							( i == actualCount && control.IsNextItemHidden( i - 1, true ) ) )
						{
							tick = cachedPixelConverter.SnapUp( positions[ i ] - doubleLogicalToPixels ) - x;
							dc.DrawLine( pens[ i ], new Point( tick, end ), new Point( tick, bottom ) );
							tick = cachedPixelConverter.SnapUp( positions[ i ] + doubleLogicalToPixels ) - x;
						}
						else 
						{
							tick = cachedPixelConverter.SnapUp( positions[ i ] ) - x;
						}

						Point p1 = new Point( tick, end );
						Point p2 = new Point( tick, bottom );
						dc.DrawLine( pens[ i ], p1, p2 );
					}
					// A thin closing line runs along the bottom edge from the start to the last
					// boundary.
					double bottomY = cachedPixelConverter.SnapUp( RenderSize.Height ) - ( halfThickness - halfPixelY );
					dc.DrawLine( thinPen, new Point( cachedPixelConverter.SnapUp( 0 ) - ( halfThickness - halfPixel ), bottomY ), new Point( cachedPixelConverter.SnapUp( positions[ count - 1 ] ) - (halfPixel - halfThickness) , bottomY ) );
				}
				else
				{
					double y = halfThickness - halfPixelY;
					double start = -halfPixel;
					double end = -start;
					double bottom = cachedPixelConverter.SnapUp( RenderSize.Width - halfThickness ) - start;
					for ( int i = 0; i < count; i++ )
					{
						double tick;
						if ( ( i < actualCount && control.IsPreviousItemHidden( i, true ) ) ||
							( i == actualCount && control.IsNextItemHidden( i - 1, true ) ) )
						{
							tick = cachedPixelConverter.SnapUp( positions[ i ] - doubleLogicalToPixels ) - y;
							dc.DrawLine( pens[ i ], new Point( end, tick ), new Point( bottom, tick ) );
							tick = cachedPixelConverter.SnapUp( positions[ i ] + doubleLogicalToPixels ) - y;
						}
						else
						{
							tick = cachedPixelConverter.SnapUp( positions[ i ] ) - y;
						}
						Point p1 = new Point( end, tick );
						Point p2 = new Point( bottom, tick );
						dc.DrawLine( pens[ i ], p1, p2 );
					}
					// A thin closing line runs down the right edge from the start to the last
					// boundary.
					double rightX = cachedPixelConverter.Snap( RenderSize.Width ) - ( halfThickness - halfPixel );
					dc.DrawLine( thinPen, new Point( rightX, cachedPixelConverter.SnapUp( 0 ) - ( halfThickness - halfPixelY ) ), new Point( rightX, cachedPixelConverter.SnapUp( positions[ count - 1 ] ) - halfPixelY + halfThickness ) );
				}
				

				base.OnRender( dc );
			}

			#endregion // Base Class Overrides - OnRender
		}

		#endregion // GridLineRenderer Class
		#endregion // Nested Types
	}

	#endregion // SpreadsheetHeaderGridlineGenerator Class

}
