/*
 * Draws the row or column header labels of a spreadsheet scroll region as DrawingVisuals inside
 * one VisualContainer, which is zoom-transformed and clipped. MeasureOverride creates the
 * container on first use and maps each visible item index to a HeaderInfo. Visuals from items that
 * left the view are reused, text is built for new headers, and the strip thickness comes from the
 * largest label together with a sample label for index 100. ArrangeOverride then paints any
 * pending text into each visual and offsets it to its item's slot. A listener on the region turns
 * property and collection changes into measure or arrange invalidations. MeasureOverride has to
 * run before ArrangeOverride, because arrange looks up _headers by index and uses the container
 * and clip created in measure.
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
	#region SpreadsheetHeaderContentGenerator Class

	internal class SpreadsheetHeaderContentGenerator : LayerContentGenerator<SpreadsheetScrollRegion>
	{
		#region Member Variables

		/// <summary>
		/// Subscribed to the region in the constructor and removed in OnUnloaded, it routes
		/// notifications to the static OnSubObjectPropertyChanged overload.
		/// </summary>
		private IPropertyChangeListener _listener;
		/// <summary>
		/// Created in the first MeasureOverride, it holds one HeaderDrawingVisual per visible
		/// header; its RenderTransform is the region's ZoomTransform, so children use unzoomed
		/// coordinates.
		/// </summary>
		private VisualContainer _visualContainer;
		/// <summary>
		/// Keyed by worksheet item index and rebuilt on every measure, so after MeasureOverride it
		/// holds exactly the items in ActualItemPositions.
		/// </summary>
		private Dictionary<int, HeaderInfo> _headers;
		/// <summary>
		/// The container's clip; ArrangeOverride sets it to the unzoomed layout rectangle each
		/// pass.
		/// </summary>
		private RectangleGeometry _clipGeometry;
		/// <summary>
		/// The size the last measure returned; when it changes, the root panels are asked to
		/// re-measure.
		/// </summary>
		private Size _previousDesiredSize;
		/// <summary>
		/// Text metrics for the header of index 100, used as a lower bound on the desired size even
		/// when every visible label is smaller; setting it to null also makes the next measure
		/// rebuild the text of all visible headers.
		/// </summary>
		private HeaderInfo _measureHeaderInfo;

		#endregion // Member Variables

		#region Constructor

		public SpreadsheetHeaderContentGenerator( SpreadsheetScrollRegion rowOrColumn, ElementLayerInfo layerInfo )
			: base( rowOrColumn, layerInfo )
		{
			_headers = new Dictionary<int, HeaderInfo>();
			_listener = new PropertyChangeListener<SpreadsheetHeaderContentGenerator>( this, OnSubObjectPropertyChanged, false );
			// After this, later region changes reach OnSubObjectPropertyChanged.
			SpreadsheetUtilities.AddListener( rowOrColumn, _listener, true );
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region ArrangeOverride

		/// <summary>
		/// Returns bounds in panel units, but header positions and layoutRect are divided by the
		/// zoom because the container scales them back up; finalSize 200x20 at zoom 2 gives a
		/// 100x10 layout rectangle.
		/// </summary>
		protected internal override Rect ArrangeOverride( Size finalSize )
		{
			Rect bounds = new Rect
			{
				Width = finalSize.Width,
				Height = finalSize.Height,
			};

			var region = this.Control;
			var zoom = region.ZoomLevel;
			Rect layoutRect = new Rect
			{
				Width = finalSize.Width / zoom,
				Height = finalSize.Height / zoom
			};

			var isRow = region is SpreadsheetRowScrollRegion;

			double left = 0;
			double top = 0;
			double width = finalSize.Width / zoom;
			double height = finalSize.Height / zoom;
			// The entries are item boundaries: entries i and i+1 bracket the item at
			// actualItemPositions[i], so there is one item fewer than entries.
			var relativePositions = region.GetRelativeItemPositions( false, true );
			var count = relativePositions.Length - 1;
			var actualItemPositions = region.ActualItemPositions;
			bool hasSelection = region.HasAnyVisibleSelection();
			var res = region.ResourceProvider;
			// These are the cross-axis sizes: for rows the width stays the full unzoomed width,
			// and for columns the height stays the full height less one.
			double childWidth = Math.Max( width - left, 0.0 );
			double childHeight = Math.Max( height - top - 1, 0.0 );			

			for ( int i = 0; i < count; i++ )
			{
				var rangeStart = relativePositions[i];
				var rangeEnd = relativePositions[ i + 1 ];
				var worksheetItemPosition = actualItemPositions[ i ];

				HeaderInfo headerInfo = _headers[ worksheetItemPosition.Index ];

				// Rows vary vertically, with top as the start boundary and height holding the end
				// boundary; boundaries 40 and 60 give childHeight 19, while a column with the same
				// boundaries gets childWidth 20.
				if ( isRow )
				{
					top = rangeStart;
					height = rangeEnd;
					childHeight = Math.Max( height - top - 1, 0.0 );
				}
				else
				{
					left = rangeStart;
					width = rangeEnd;
					childWidth = Math.Max( width - left, 0.0 );
				}

				SpreadsheetHeaderState headerState = region.GetHeaderState( worksheetItemPosition.Index );
				// A null FormattedText means the text is already painted; it is rebuilt only when
				// the slot size differs from the size it was painted at, or when the header state
				// changed, so unchanged headers keep their drawing.
				if ( headerInfo.FormattedText == null )
				{
					if ( ( !double.IsNaN( headerInfo.LastArrangeWidth ) && !CoreUtilities.AreClose( headerInfo.LastArrangeWidth, childWidth ) ) ||
						 ( !double.IsNaN( headerInfo.LastArrangeHeight ) && !CoreUtilities.AreClose( headerInfo.LastArrangeHeight, childHeight ) ) ||
						headerInfo.State != headerState )
						InitializeFormattedText( region, headerInfo, worksheetItemPosition.Index );
				}

				if ( headerInfo.FormattedText != null )
				{
					var visual = headerInfo.Visual;
					var formattedText = headerInfo.FormattedText;
					// Clearing the text marks the visual as painted, and the stored sizes let the
					// next arrange detect a resize.
					headerInfo.FormattedText = null;
					headerInfo.LastArrangeWidth = childWidth;
					headerInfo.LastArrangeHeight = childHeight;

					// RenderOpen replaces whatever the visual drew before.
					using ( DrawingContext dc = visual.RenderOpen() )
					{
						var textBounds = new Rect { Width = childWidth, Height = childHeight };
						// A clip is pushed only when the text overflows the slot in either
						// direction.
						if ( formattedText.WidthIncludingTrailingWhitespace > childWidth || formattedText.Height > childHeight )
							dc.PushClip( new RectangleGeometry( textBounds ) );

						SpreadsheetResourceId stringId;
						// Any unlisted state falls to the Normal brush via the default label.
						switch ( headerState )
						{
							default:
							case SpreadsheetHeaderState.Normal:
								stringId = isRow ? SpreadsheetResourceId.Brush_RowHeader_Foreground_Normal : SpreadsheetResourceId.Brush_ColumnHeader_Foreground_Normal;
								break;
							case SpreadsheetHeaderState.IsSelected:
								stringId = isRow ? SpreadsheetResourceId.Brush_RowHeader_Foreground_Selected : SpreadsheetResourceId.Brush_ColumnHeader_Foreground_Selected;
								break;
							case SpreadsheetHeaderState.HasCellsWithSelection:
								stringId = isRow ? SpreadsheetResourceId.Brush_RowHeader_Foreground_SelectedCell : SpreadsheetResourceId.Brush_ColumnHeader_Foreground_SelectedCell;
								break;
							case SpreadsheetHeaderState.IsHotTracked:
								stringId = isRow ? SpreadsheetResourceId.Brush_RowHeader_Foreground_HotTracked : SpreadsheetResourceId.Brush_ColumnHeader_Foreground_HotTracked;
								break;
							case SpreadsheetHeaderState.IsHotTrackedSelected:
								stringId = isRow ? SpreadsheetResourceId.Brush_RowHeader_Foreground_HotTrackedSelected : SpreadsheetResourceId.Brush_ColumnHeader_Foreground_HotTrackedSelected;
								break;
						}
						Brush foreground = res[ stringId ];
						// Recording the painted state makes a later state change trigger a repaint
						// on the next arrange.
						headerInfo.State = headerState;
						double textHeight;
						formattedText.Draw( dc, foreground, textBounds, IGVerticalTextAlignment.Center, 1, 1, out textHeight );
					}
				}
				// The offset is set every pass, even when nothing was repainted, so a header whose
				// slot moved without resizing is still repositioned.
				headerInfo.Visual.Offset = new Vector( left, top );
			}
			// The container is arranged in unzoomed units, matching its ZoomTransform.
			_visualContainer.Arrange( layoutRect );

			_clipGeometry.Rect = layoutRect;
			return bounds;
		}

		#endregion // ArrangeOverride

		#region MeasureOverride

		protected internal override Size MeasureOverride( Size availableSize )
		{
			// The very first time - we create the visual container.
			if ( _visualContainer == null )
			{
				// With the zoom applied to the container, header visuals are drawn and offset in
				// unzoomed units.
				_visualContainer = new VisualContainer() { RenderTransform = this.Control.ZoomTransform };
				this.Panel.Children.Add( _visualContainer );

				_visualContainer.Clip = _clipGeometry = new RectangleGeometry();
			}

			var visuals = _visualContainer.Visuals;

			var pane = this.Control;

			var desiredSize = new Size();

			bool isRow = pane is SpreadsheetRowScrollRegion;
			double zoom = pane.ZoomLevel;

			if ( pane == null || pane.ActualItemPositions.Count == 0 )
			{
				// With no visible items, every visual and header entry is dropped.
				visuals.Clear();
				_headers.Clear();
			}
			else
			{
				// We move used HeaderInfos to the new collection, and remove, unused
				// HeaderInfos for currently visible items.
				var newMap = new Dictionary<int, HeaderInfo>( _headers );
                // Entries whose item is still visible go back into _headers under the same index;
                // what stays in newMap belongs to items no longer visible.
                _headers.Clear();

				foreach ( var position in pane.ActualItemPositions )
				{
					HeaderInfo hi;
					if ( newMap.TryGetValue( position.Index, out hi ) )
					{
						_headers.Add( position.Index, hi );
						newMap.Remove( position.Index );
					}
				}

				// Current leftover HeaderInfos are recycled.
				var recyclingOrder = newMap.Values.Select( h => h.Visual ).ToList();
				// Only the visuals of the leftover entries are kept, as a recycle pool; their
				// HeaderInfo objects are discarded.
				newMap.Clear();

				// go through current headers and measure.
				var recyclingIndex = recyclingOrder.Count - 1;

                // The pool is taken from its end; with three pooled visuals, new headers get pool
                // slots 2, 1 and 0, and any further headers get freshly created visuals.
                foreach ( var position in pane.ActualItemPositions )
				{
					HeaderInfo header;

					// new headers, or all headers once the measure header info was reset, get their text initialized.
					if ( !_headers.TryGetValue( position.Index, out header ) || _measureHeaderInfo == null )
					{
						// When the sample label was reset, existing entries arrive here non-null
						// and only have their text refreshed; a missing index gets a new
						// HeaderInfo.
						if ( header == null )
						{
							_headers[ position.Index ] = header = new HeaderInfo();
							if ( recyclingIndex >= 0 )
							{
								header.Visual = recyclingOrder[ recyclingIndex ];
								recyclingOrder.RemoveAt( recyclingIndex-- );
							}
							else
							{
								// Only new visuals are added to the container, because recycled
								// ones are already its children.
								header.Visual = new HeaderDrawingVisual();
								visuals.Add( header.Visual );
							}
						}

						var index = position.Index;
						// A recycled visual may still carry another item's index.
						header.Visual.Index = index;

                        // New text with NaN last-arrange sizes makes the next ArrangeOverride
                        // repaint this header.
                        InitializeFormattedText( pane, header, index );
					}

					// Rows need the strip's width and columns need its height, taken as the
					// largest label extent times the zoom; a label 30 wide at zoom 1.5 gives 45.
					if ( isRow )
					{
						var width = header.Width * zoom;
						if ( width > desiredSize.Width )
							desiredSize.Width = width;
					}
					else if ( !isRow )
					{
						var height = header.Height * zoom;
						if ( height > desiredSize.Height )
							desiredSize.Height = height;
					}
				}
				// currently unrecycled header infos are removed from the visual tree.
				for ( int i = 0, count = recyclingOrder.Count; i < count; i++ )
					visuals.Remove( recyclingOrder[ i ] );
			}
			// The loop above tested this field before it is rebuilt here, which is how a reset
			// forces every visible header's text to be rebuilt in the same pass.
			if ( _measureHeaderInfo == null )
			{
				_measureHeaderInfo = new HeaderInfo();
				InitializeFormattedText( pane, _measureHeaderInfo, 100 );
			}
			{
				{
					if ( isRow )
					{
						var width = _measureHeaderInfo.Width * zoom;
						if ( width > desiredSize.Width )
							desiredSize.Width = width;
					}
					else if ( !isRow )
					{
						var height = _measureHeaderInfo.Height * zoom;
						if ( height > desiredSize.Height )
							desiredSize.Height = height;
					}

					// Three device pixels are added in logical units (3 * 96 / DPI): 3 at 96 DPI,
					// or 2 at 144 DPI; the padding is not scaled by zoom.
					if ( isRow )
						desiredSize.Width += 3 * (96d / (double) pane.DpiX);
					else
						desiredSize.Height += 3 * (96d / (double) pane.DpiY);

					// One more device pixel is added, so at 96 DPI a row strip whose widest label
					// is 45 ends up 49 wide.
					if ( isRow )
						desiredSize.Width += 96d / (double) pane.DpiX;
					else
						desiredSize.Height += 96d / (double) pane.DpiY;

					// The container is measured in unzoomed units to match its ZoomTransform.
					_visualContainer.Measure( new Size( availableSize.Width / pane.ZoomLevel, availableSize.Height / pane.ZoomLevel ) );

					// Ancestors are invalidated only when the thickness actually changed.
					if ( _previousDesiredSize != desiredSize )
						this.InvalidateRootPanelMeasure();

					_previousDesiredSize = desiredSize;
				}
			}
			return desiredSize;
		}

		#endregion // MeasureOverride

		#region OnUnloaded

		protected override void OnUnloaded()
		{
			if ( _visualContainer != null)
				this.Panel.Children.Remove( _visualContainer );

			if ( this.Control != null)
				SpreadsheetUtilities.RemoveListener( this.Control, _listener );
		}

		#endregion // OnUnloaded

		#endregion // Base Class Overrides

		#region Private Methods

		/// <summary>
		/// Used for new headers, for all headers after a reset, and for the sample label; its
		/// metrics feed the desired size, and the NaN sizes mark the header as never arranged.
		/// </summary>
		private static void InitializeFormattedText( SpreadsheetScrollRegion rowOrColumn, HeaderInfo header, int index )
		{
			var text = rowOrColumn.GetHeaderText( index );

			Brush foreground = null;
			var wbFont = rowOrColumn.HeaderFont;
			var textRunProps = rowOrColumn.SheetPaneOwner.RenderCache.GetTextRunProperties( wbFont, ref foreground );
			IGFormattedText ft = SpreadsheetUtilities.CreateHeaderFormattedText( text, textRunProps ).Text;
			header.FormattedText = ft;
			header.Height = ft.Height;
			header.Width = ft.WidthIncludingTrailingWhitespace;
			header.LastArrangeWidth = double.NaN;
			header.LastArrangeHeight = double.NaN;
		}

		/// <summary>
		/// Runs only when the panel's parent still has a valid measure, and passes the panel plus
		/// the parent's parent (or the parent itself when that is not a UIElement) to the utility.
		/// </summary>
		private void InvalidateRootPanelMeasure()
		{
			// When the HeaderContent has non SharedSize content, we need to invalidate the measure of the root panels.
			var panel = this.Panel;
			if ( panel != null )
			{
				FrameworkElement parent = panel.Parent as FrameworkElement;
				if ( parent != null && parent.IsMeasureValid )
					Synetors.Windows.Utilities.InvalidateMeasure( panel, parent.Parent as UIElement ?? parent );
			}
		}

		/// <summary>
		/// Collection changes on ActualItemPositions need measure and arrange, while other
		/// Range&lt;int&gt; list changes need only arrange. Hot tracking and selection mode need
		/// only arrange, because arrange repaints any header whose state changed. Font, text and
		/// resource changes reset the sample label so all text is rebuilt.
		/// </summary>
		private void OnSubObjectPropertyChanged( object sender, string property, object extraInfo )
		{
			bool invalidateMeasure = false;
			bool invalidateArrange = false;

			if ( extraInfo is NotifyCollectionChangedEventArgs )
			{
				if ( sender == this.Control.ActualItemPositions )
				{
					invalidateArrange = invalidateMeasure = true;
				}
				else if ( sender is IList<Range<int>> )
				{
					invalidateArrange = true;
				}
			}
			else
			{
				if ( sender is SpreadsheetScrollRegion )
				{
					switch ( property )
					{
						case "ZoomLevel":
							invalidateArrange = invalidateMeasure = true;
							// A zoom change alters the zoomed strip thickness, so ancestors are
							// invalidated at once as well.
							this.InvalidateRootPanelMeasure();
							break;
						case "HeaderFont":
						case "GetHeaderText":
						case "ResourceProvider":
							_measureHeaderInfo = null;
							invalidateArrange = invalidateMeasure = true;
							break;
                        case "ActualItemPositions":
                            invalidateArrange = invalidateMeasure = true;
                            break;
                        case "HotTrackedIndex":
						case "SelectionMode":
							invalidateArrange = true;
							break;
					}
				}
				else if ( sender is SpreadsheetResourceProvider )
				{
					if ( property == "ResourceVersion" )
					{
						_measureHeaderInfo = null;
						invalidateArrange = invalidateMeasure = true;
					}
				}
			}

			if ( invalidateMeasure )
				this.InvalidateMeasure();

			if ( invalidateArrange )
				this.InvalidateArrange();
		}

		/// <summary>
		/// Matches the delegate the listener is created with, forwarding to the instance handler.
		/// </summary>
		private static void OnSubObjectPropertyChanged(
			SpreadsheetHeaderContentGenerator panel,
			object sender,
			string property,
			object extraInfo )
		{
			panel.OnSubObjectPropertyChanged( sender, property, extraInfo );
		}

		#endregion // Private Methods

		#region Nested Types

		#region HeaderDrawingVisual Class

		/// <summary>
		/// Carries the worksheet item index it currently shows; the index is rewritten when the
		/// visual is recycled.
		/// </summary>
		internal class HeaderDrawingVisual : DrawingVisual
		{
			internal int Index;
		}

		#endregion // HeaderDrawingVisual Class

		#region HeaderInfo Class

		/// <summary>
		/// Per-header cache: non-null FormattedText means a paint is pending, Width and Height are
		/// the text extents, LastArrange sizes are NaN until the first paint, and State is the
		/// state last painted.
		/// </summary>
		private class HeaderInfo
		{
			// Cached values which hold the desired size of each header.
			internal IGFormattedText FormattedText;
			internal double Width;
			internal double Height;

			internal HeaderDrawingVisual Visual;
			internal double LastArrangeWidth;
			internal double LastArrangeHeight;
			internal SpreadsheetHeaderState State;
		}

		#endregion // HeaderInfo Class

		#endregion // Nested Types
	}

	#endregion // SpreadsheetHeaderContentGenerator Class
}
