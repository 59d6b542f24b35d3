/*
 * Builds frozen WPF drawing objects for the spreadsheet and keeps them for reuse: a grid-line pen
 * made on the first request, and a tiled image-background brush that is rebuilt when the
 * horizontal DPI changes.
 */
using System;
using System.Windows.Media;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids.Primitives {
	internal class SpreadsheetGridLinePen {
		readonly Color? _color;
		Pen _cachedPen;

		internal SpreadsheetGridLinePen( Color? gridLineColor ) {
			this._color = gridLineColor;
		}

		internal Color? Color { get { return this._color; } }

		/// <summary>
		/// The pen is built on the first call only; later calls return the same pen whatever
		/// provider, dpi or render cache they pass.
		/// </summary>
		internal Pen ToPen( SpreadsheetResourceProvider resourceProvider, Double dpi, SpreadsheetRenderCache renderCache ) {
			if ( _cachedPen == null ) {
				// With no color and a provider, the automatic grid-line resource is used;
				// otherwise the color, or black when there is no color, becomes a new brush.
				Brush brush = resourceProvider != null && this._color == null
					? (Brush)resourceProvider[ SpreadsheetResourceId.AutomaticGridline ]
					: SpreadsheetUtilities.CreateBrush( this._color ?? Colors.Black );

                Pen cachedPen = this._color == null 
                    ? renderCache.ToPen( CellBorderPen.Thin, brush, dpi ) 
                    : SpreadsheetUtilities.CreateCustomGridlinePen( brush );

                // Freezing makes the cached pen immutable so it can be shared between every
                // caller.
                cachedPen.Freeze();

				_cachedPen = cachedPen;
			}
			return _cachedPen;
		}
	}

	internal class SpreadsheetImageBackground {
		readonly System.Drawing.Bitmap _bitmap;
		readonly System.Drawing.Imaging.ImageFormat _preferredFormat;
		Brush _brush;
		/// <summary>
		/// NaN compares unequal to every value, so the first ToBrush call always tries to build the
		/// brush.
		/// </summary>
		Double _brushDpi = Double.NaN;

		internal SpreadsheetImageBackground( System.Drawing.Bitmap bitmap, System.Drawing.Imaging.ImageFormat preferredFormat ) {
			this._bitmap = bitmap;
			this._preferredFormat = preferredFormat;
		}

		internal Brush ToBrush( Double dpiX, Double dpiY ) {
			// Only dpiX is compared, so a change in dpiY alone returns the existing brush.
			if ( dpiX != this._brushDpi ) {
                this._brushDpi = dpiX;

                if ( _bitmap != null ) {

                    var source = SpreadsheetUtilities.ConvertToImageSource( _bitmap, _preferredFormat );
                    // When the bitmap is null or conversion yields null, the previous brush
                    // (initially null) is kept, yet the new dpi is still recorded.
                    if ( null != source )
                        this._brush = SpreadsheetUtilities.CreateTileBrush( source, dpiX, dpiY );
                }
			}
			return this._brush;
		}
	}
}
