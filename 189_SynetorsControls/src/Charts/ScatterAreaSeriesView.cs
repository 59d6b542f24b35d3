using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Synetors.Controls.Charts.Util;

using System;
using Synetors;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a view of a ScatterAreaSeries that can be displayed within a XamDataChart control.
	/// </summary>
	public class ScatterAreaSeriesView : SeriesView
	{
		ScatterAreaSeries ScatterAreaModel { get; set; }
		int[] _itemIndexes = null;
		public int[] ItemIndexes
		{
			get
			{
				return _itemIndexes;
			}
			set
			{
				_itemIndexes = value;
			}
		}
		/// <summary>
		/// Initializes a new instance of the ScatterAreaSeriesView class with the specified model object.
		/// </summary>
		/// <param name="model"></param>
		public ScatterAreaSeriesView(ScatterAreaSeries model)
			: base(model)
		{
			this.ScatterAreaModel = model;
		}

		internal WriteableBitmap Bitmap { get; private set; }

		internal void SetBitmap(WriteableBitmap bitmap)
		{
			Bitmap = bitmap;
			if (RootImage != null) RootImage.Source = Bitmap;
		}

		/// <summary>
		/// Attaches the view to the UI.
		/// </summary>
		public override void AttachUI(Canvas rootCanvas)
		{
			base.AttachUI(rootCanvas);
			// The alternate view draws into an image of its own; the main view shares the image
			// owned by the series.
			if (IsAlternateView)
			{
				RootImage = new Image();
				rootCanvas.Children.Add(RootImage);
			}
			else
			{
				AttachImage(ScatterAreaModel.RootImage);
			}
		}

		private Image RootImage { get; set; }

		internal void AttachImage(Image rootImage)
		{
			RootImage = rootImage;
		}

		internal void ClearBitmap()
		{
			if (RootImage != null) RootImage.Source = null;
		}

		internal TriangleRasterizer GetRasterizer(Rect viewportRect, ColorScale actualColorScale, IFastItemColumn<double> colorColumn)
		{
			// The bitmap matches the viewport rounded to whole pixels, at 96 DPI in Bgra32; for
			// example a 300.6 by 200.4 viewport gives 301 by 200 pixels.
			return new TriangleRasterizer(new WriteableBitmap((int)Math.Round(viewportRect.Width), (int)Math.Round(viewportRect.Height), 96.0, 96.0, PixelFormats.Bgra32, null),
				actualColorScale,
				colorColumn.Minimum,
				colorColumn.Maximum,
				colorColumn);
		}
		internal void CloseRasterizer(TriangleRasterizer triceratops)
		{
			// Rasterizing has to finish before the bitmap is shown.
			triceratops.PostRasterize();
			SetBitmap(triceratops.Bitmap);
		}
	}
}
