/*
 * Draws the pane's image background into one DrawingVisual, which is hosted in a clipped
 * VisualContainer added to the layer's panel. MeasureOverride creates the container and its clip
 * geometry on the first pass, and ArrangeOverride relies on both existing. ArrangeOverride
 * repaints the visual only when the brush changes or the pane grows past the last painted size.
 * Otherwise it just moves the visual by the scroll offset modulo one tile and trims the clip to
 * the last column and row edges. A listener on both scroll infos and on the pane calls
 * InvalidateArrange when the offset or the Background property changes.
 */
using System.Windows;
using System.Windows.Media;
using System.Linq;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core
{
	internal class SpreadsheetPaneBackgroundGenerator : LayerContentGenerator<SpreadsheetPane>
	{
		private RectangleGeometry _clipGeometry;
		private VisualContainer _visualContainer;
		private Brush _brush;
		private DrawingVisual _visual;
		/// <summary>
		/// Size the visual was last painted for; compared with finalSize so that growing the pane
		/// forces a repaint.
		/// </summary>
		private Size _visualRenderSize;
		/// <summary>
		/// Size of one brush tile in pixels, or zero when no absolute tile size is known; zero
		/// turns off the scroll alignment in ArrangeOverride.
		/// </summary>
		private Size _brushSize;
		private Synetors.IPropertyChangeListener _listener;

		protected internal override Rect ArrangeOverride(Size finalSize)
		{
			Rect fullRect = new Rect(0, 0, finalSize.Width, finalSize.Height);

			SpreadsheetPane pane = this.Control;
			SpreadsheetImageBackground background = pane.Background;
			Brush brush = background != null ? background.ToBrush(pane.ColumnScrollRegion.DpiX, pane.ColumnScrollRegion.DpiY) : null;

			// A repaint happens for a different brush reference, or for a brush that must cover
			// more area than last time. Shrinking or an unchanged size reuses the drawing, and
			// only the offset and clip below are updated.
			if (brush != _brush || (brush != null && (finalSize.Width > _visualRenderSize.Width || finalSize.Height > _visualRenderSize.Height)))
			{
				_brush = brush;
				if (brush == null)
				{
					if (_visual != null)
					{
						_visualContainer.Visuals.Remove(_visual);
						_visual = null;
						// Zeroing both sizes means the next brush is painted from scratch and no
						// tile alignment is attempted.
						_brushSize = _visualRenderSize = new Size(0d, 0d);
					}
				}
				else
				{
					_visualRenderSize = finalSize;

					if (_visual == null)
					{
						_visual = new DrawingVisual();
						_visualContainer.Visuals.Add(_visual);
					}

					// Tile size comes from an absolute Viewbox, or failing that an absolute
					// Viewport; non-tile brushes and relative units give zero.
					TileBrush tile = _brush as TileBrush;
					if (tile == null)
						_brushSize = new Size(0d, 0d);
					else if (tile.ViewboxUnits == BrushMappingMode.Absolute)
						_brushSize = tile.Viewbox.Size;
					else if (tile.ViewportUnits == BrushMappingMode.Absolute)
						_brushSize = tile.Viewport.Size;
					else
						_brushSize = new Size(0d, 0d);

					// One extra tile is painted on the right and bottom, so shifting the visual up
					// and left by less than a tile below never exposes an unpainted strip.
					using (DrawingContext dc = _visual.RenderOpen())
						dc.DrawRectangle(_brush, null, new Rect(0d, 0d, finalSize.Width + _brushSize.Width, finalSize.Height + _brushSize.Height));
				}
			}

			if (_visual != null)
			{
				Rect clip = fullRect;
				if (_brushSize.Width > 0 && _brushSize.Height > 0)
				{
					SpreadsheetColumnScrollRegion csr = pane.ColumnScrollRegion;
					SpreadsheetRowScrollRegion rsr = pane.RowScrollRegion;

					// Tile size is unzoomed and then turned into scroll item units. Example: a 100
					// px tile at zoom 2 becomes 50 px worth of units. With an offset of 130 units
					// and a tile of 50 units, the remainder is 30 units, which is turned back into
					// zoomed pixels for the shift.
					long columnItemUnitSize = csr.ConvertPixelsToItemUnits(_brushSize.Width / csr.ZoomLevel);
					long rowItemUnitSize = rsr.ConvertPixelsToItemUnits(_brushSize.Height / rsr.ZoomLevel);

					double columnOffset = csr.ScrollInfo.Offset % columnItemUnitSize;
					double rowOffset = rsr.ScrollInfo.Offset % rowItemUnitSize;

					columnOffset = csr.ConvertItemUnitsToPixels((long)columnOffset) * csr.ZoomLevel;
					rowOffset = rsr.ConvertItemUnitsToPixels((long)rowOffset) * rsr.ZoomLevel;

					// A negative offset slides the pattern with the content, so the background
					// appears to scroll with the cells.
					_visual.Offset = new Vector(-columnOffset, -rowOffset);

					// The clip's right side stops at the far edge of the last laid-out column.
					// Example: at zoom 1 with a clip 800 wide and the last column ending at 600,
					// the width becomes 600.
					if (csr.ItemPositions.Count > 0)
					{
						double width = csr.GetRelativeOffset(csr.ItemPositions.Last(), false) * csr.ZoomLevel;
						if (width < clip.Right)
							clip.Width -= clip.Right - width;
					}

					if (rsr.ItemPositions.Count > 0)
					{
						double height = rsr.GetRelativeOffset(rsr.ItemPositions.Last(), false) * rsr.ZoomLevel;
						if (height < clip.Bottom)
							clip.Height -= clip.Bottom - height;
					}
				}

				_clipGeometry.Rect = clip;
			}

			// The container is arranged over the full rect whether or not a visual exists.
			_visualContainer.Arrange(fullRect);

			return fullRect;
		}

		private void Invalidate()
		{
			this.InvalidateArrange();
		}

		protected internal override Size MeasureOverride(Size availableSize)
		{
			// Created once; the same RectangleGeometry is kept as the clip and only its Rect is
			// changed in ArrangeOverride.
			if (_visualContainer == null)
			{
				_visualContainer = new VisualContainer();
				this.Panel.Children.Add(_visualContainer);
				_clipGeometry = new RectangleGeometry();
				_visualContainer.Clip = _clipGeometry;
			}

			_visualContainer.Measure(availableSize);
			// The background asks for no space of its own.
			return new Size();
		}

		protected override void OnUnloaded()
		{
			if (_visualContainer != null)
				this.Panel.Children.Remove(_visualContainer);
		}

		public SpreadsheetPaneBackgroundGenerator(SpreadsheetPane pane, ElementLayerInfo layerInfo)
			: base(pane, layerInfo)
		{
			// The listener calls the static forwarder below, which passes the event to this
			// instance.
			_listener = new PropertyChangeListener<SpreadsheetPaneBackgroundGenerator>(this, OnSubObjectPropertyChanged, false);

			SpreadsheetUtilities.AddListener(pane.ColumnScrollRegion.ScrollInfo, _listener, true);
			SpreadsheetUtilities.AddListener(pane.RowScrollRegion.ScrollInfo, _listener, true);
			SpreadsheetUtilities.AddListener(pane, _listener, true);
		}

		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool invalidate = false;
			// Offset changes, or a null or empty property name, only matter when there is a
			// background to move.
			if (sender is SpreadsheetScrollInfo)
			{
				if (string.IsNullOrEmpty(property) || property == "Offset")
				{
					if (this.Control.Background != null)
						invalidate = true;
				}
			}
			else if (sender is SpreadsheetPane)
			{
				if (property == "Background")
					invalidate = true;
			}

			if (invalidate)
				this.Invalidate();
		}

		/// <summary>
		/// Static form the listener calls with the owning generator, forwarding to the instance
		/// handler.
		/// </summary>
		private static void OnSubObjectPropertyChanged(SpreadsheetPaneBackgroundGenerator panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}
	}
}
