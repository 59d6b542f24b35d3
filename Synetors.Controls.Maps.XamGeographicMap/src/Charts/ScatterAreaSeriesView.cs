/*
 * Presents the scatter area series through a single Image. It takes that Image from the series'
 * template once the view's template is provided. It creates a TriangleRasterizer with a Bgra32
 * bitmap the size of the viewport. Once the series has rasterized into it, the view writes the
 * pixels into the bitmap and puts that bitmap on screen. ClearBitmap removes the image source
 * while keeping the last bitmap reference.
 */
using Synetors.Controls.Charts.Util;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
    /// <summary>
	/// Wraps a <see cref="ScatterAreaSeries"/> in order to render the series.
	/// </summary>
    public class ScatterAreaSeriesView : SeriesView
    {
        #region Properties

        private ScatterAreaSeries ScatterAreaModel { get; set; }

        #endregion  // Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterAreaSeriesView"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public ScatterAreaSeriesView(ScatterAreaSeries model)
            : base(model)
        {
            ScatterAreaModel = model;
        }

        #endregion  // Constructor

        #region Template
        internal WriteableBitmap Bitmap { get; private set; }
        internal void SetBitmap(WriteableBitmap bitmap)
        {
            this.Bitmap = bitmap;
            // The bitmap is kept even while no image is attached, but it is only shown once an
            // image exists.
            if (RootImage != null)
            {
                RootImage.Source = this.Bitmap;
            }
        }
	    protected override void OnTemplateProvided()
	    {
            base.OnTemplateProvided();
            // The image comes from the series' own template, so it is only known after the series
            // has applied that template.
            this.AttachImage(this.ScatterAreaModel.RootImage);
	    }

	    private Image RootImage { get; set; }

        internal void AttachImage(Image rootImage)
        {
            RootImage = rootImage;
        }

        internal void ClearBitmap()
        {
            if (RootImage != null)
            {
                RootImage.Source = null;
            }
        }
        #endregion   // Template

        internal TriangleRasterizer GetRasterizer(Rect viewportRect, ColorScale actualColorScale, IFastItemColumn<Double> colorColumn)
        {
            // Width and height are rounded to whole pixels at 96 DPI, so a 300.6 by 200.2 viewport
            // gives a 301 by 200 bitmap.
            WriteableBitmap bitmap = new WriteableBitmap((int)Math.Round(viewportRect.Width), (int)Math.Round(viewportRect.Height), 96.0, 96.0, PixelFormats.Bgra32, null); 
            return new TriangleRasterizer(bitmap, actualColorScale, colorColumn.Minimum, colorColumn.Maximum, colorColumn);
        }

        /// <summary>
        /// Playing a temporary role, this method assigns a bitmap after rendering occurs
        /// </summary>
        /// <param name="triceratops"></param>
        internal void CloseRasterizer(TriangleRasterizer triceratops)
        {
            // The buffered pixel data must first be copied into the bitmap; SetBitmap then shows
            // the finished image.
            triceratops.PostRasterize();
            this.SetBitmap(triceratops.Bitmap);
        }

    }
}
