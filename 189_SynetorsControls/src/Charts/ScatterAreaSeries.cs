using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Synetors;
using Synetors.Framework;
using Synetors.Collections;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a hinted series that creates a triangular mesh from 2D data. Each vertex of each triangle is colored according to data in a third dimension of the data - this is the Area dimension and can only contain positive data.
	/// </summary>
	[TemplatePart(Name = RootImageElementName, Type = typeof(Image))]
	public class ScatterAreaSeries : XYTriangulatingSeries
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the ScatterAreaSeries class.
		/// </summary>
		public ScatterAreaSeries()			
		{
			// The style key must name this type so the theme template that supplies the RootImage
			// part is found for it.
			DefaultStyleKey = typeof(ScatterAreaSeries);
		}
		#endregion

		#region Properties

		#region RootImage
		private const string RootImageElementName = "RootImage";
		internal Image RootImage { get; private set; } 
		#endregion //RootImage

		#region Overrides
		/// <summary> 
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// The template part is optional here; if the template has no Image named RootImage,
			// the property stays null rather than throwing.
			RootImage = GetTemplateChild(RootImageElementName) as Image; 
			base.OnApplyTemplate();
		} 

		/// <summary>
		/// Gets whether the mouse enter and leave notifications are deferred.
		/// </summary>
		protected override bool UseDeferredMouseEnterAndLeave
		{
			get
			{
				return true;
			}
		}

		#endregion //Overrides

		#endregion //Properties

		#region Public Properties

		#region ColorScale

		private const string ColorScalePropertyName = "ColorScale";

		private ColorScale _ColorScale;
		/// <summary>
		/// Gets/sets the colorscale used to render the mesh with.
		/// </summary>
		public ColorScale ColorScale
		{
			get
			{
				return _ColorScale;
			}
			set
			{
				// Handlers are moved from the old scale to the new one so that edits to a scale no
				// longer assigned here stop triggering redraws.
				if (_ColorScale != value)
				{
					var oldValue = _ColorScale;
					if (_ColorScale != null)
						_ColorScale.PropertyChanged -= new PropertyChangedEventHandler(ColorScale_PropertyChanged);
					_ColorScale = value; 
					if (_ColorScale != null)
						_ColorScale.PropertyChanged += new PropertyChangedEventHandler(ColorScale_PropertyChanged);

					RaisePropertyChanged(

						ColorScalePropertyName, oldValue, _ColorScale 
						);
				}
			}
		} 
		/// <summary>
		/// Any change inside the current color scale, such as a palette edit, repaints the mesh
		/// without animation.
		/// </summary>
		void ColorScale_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RenderSeries(false);
		}
		#endregion

		#region ColorMemberPath

		private IFastItemColumn<double> _ColorColumn;
		#region ColorMemberPath

		/// <summary> 
		/// The <see cref="ColorMemberPath"/> dependency property's name.
		/// </summary> 
		/// <seealso cref="ColorMemberPath"/>
		private const string ColorMemberPathPropertyName = "ColorMemberPath";
		private const string ColorColumnPropertyName = "ColorColumn";

		/// <summary>
		/// Identifies the <see cref="ColorMemberPath"/> dependency property.
		/// </summary> 
		/// <seealso cref="ColorMemberPath"/> 
		public static readonly DependencyProperty ColorMemberPathProperty = DependencyProperty.Register(ColorMemberPathPropertyName, typeof(string), typeof(ScatterAreaSeries), new PropertyMetadata(null, (sender, e) =>
            {
                ((ScatterAreaSeries)sender).RaisePropertyChanged(ColorMemberPathPropertyName, e.OldValue, e.NewValue);
            } )); 
        /// <summary>
		/// Gets or sets the name of the property that will be retrieved from the objects in the data source and shown in the colored area. If empty, only the color scale will be shown.
		/// </summary> 
		/// <seealso cref="ColorMemberPathProperty"/>
		public string ColorMemberPath
		{
			get
			{
				return (string)GetValue(ColorMemberPathProperty);
			}
			set
			{
				SetValue(ColorMemberPathProperty, value);
			}
		} 
		#endregion //ColorMemberPath

		/// <summary>
		/// Holds the column registered on the current items source for ColorMemberPath; it must be
		/// deregistered from that same source before being replaced.
		/// </summary>
		private IFastItemColumn<double> ColorColumn
		{
			get
			{
				return this._ColorColumn;
			}
			set
			{
				if (this.ColorColumn != value)
				{
					IFastItemColumn<double> oldValue = this.ColorColumn;
					this._ColorColumn = value;

					// call RaisePropertyChanged with the old and the new value for the ColorColumn property.
					this.RaisePropertyChanged(
						ColorColumnPropertyName,
						oldValue,
						this.ColorColumn );
				}
			}
		}
		
		#endregion
		#endregion //Public Properties


		#region Event Handlers

		#region PropertyUpdatedOverride

		#region Base class overrides
		/// <summary>
		/// This function is called when a property changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="propertyName"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch(propertyName)
			{
				case "FastItemsSource":
					{
						// The old column belongs to the previous source, so it is deregistered
						// there before the new source gets a freshly registered one.
						IFastItemsSource previousSource = oldValue as IFastItemsSource;
						if (previousSource != null)
						{
							previousSource.DeregisterColumn(this.ColorColumn);
							this.ColorColumn = null;
						}

						IFastItemsSource newSource = newValue as IFastItemsSource;
						if (newSource != null)
						{
							this.ColorColumn = this.RegisterDoubleColumn(this.ColorMemberPath);
						}

						

						this.RenderSeries(false);
						break;
					}
				case ColorMemberPathPropertyName:
					if (this.FastItemsSource != null)
					{
						// Changing the member path on a live source swaps the column in place:
						// deregister the old one first, then register the new path.
						this.FastItemsSource.DeregisterColumn(this.ColorColumn);
						this.ColorColumn = this.RegisterDoubleColumn(this.ColorMemberPath);
					}
					
					this.RenderSeries(false);

					this.NotifyThumbnailAppearanceChanged();

					break;
				case ColorScalePropertyName:
					this.RenderSeries(false);
					
					this.NotifyThumbnailAppearanceChanged();

					break;
			}

		}
		#endregion
		#endregion //PropertyUpdatedOverride

		#endregion //Event Handlers

		
		#region Methods

		#region Base class overrides

		/// <summary>
		/// Renders the series layout.
		/// </summary>
		protected override void RenderSeriesOverride(bool animate)
		{
			base.RenderSeriesOverride(animate);

			// Only the primary view is drawn here; alternate views are drawn through
			// RenderAlternateView.
			this.RenderWithView(this.View);
		}

		/// <summary>
		/// For each of the <see cref="SeriesViewer.AlternateViews"/>, this function handles its rendering.
		/// </summary>
		/// <param name="viewportRect">The current viewport on the plot area.</param>
		/// <param name="windowRect">The current window rectangle.</param>
		/// <param name="surface">The rendering surface.</param>
		/// <param name="viewIdentifier">The view to be rendered.</param>
		public override void RenderAlternateView(Rect viewportRect, Rect windowRect, RenderSurface surface, string viewIdentifier, double effectiveScalingRatio)
		{
			base.RenderAlternateView(
				viewportRect,
				windowRect,
				surface,
				viewIdentifier, effectiveScalingRatio);

			SeriesView view = base.AlternateViews[viewIdentifier];

			// The alternate view is pointed at the caller's surface before the validity check, so
			// a clear on an invalid state also reaches that surface.
			view.PrepAltSurface(surface);

            if (this.ClearAndAbortIfInvalid(view))
            {
                return;
            }

			this.RenderWithView(view);
		}		

		#endregion Base class overrides
		#region RenderWith

		/// <summary> 
		/// Renders the <see cref="ScatterAreaSeries"/> using the specified <see cref="SeriesView"/>.
		/// Computes the bitmap for a given AlternateView.
		/// </summary>
		/// <param name="view">
		/// The view to be rendered with. 
		/// </param> 
		protected virtual void RenderWithView(SeriesView view)
		{
            #region Clear And Break if Necessary
            if (this.ClearAndAbortIfInvalid(view))
            {
                return; 
            } 
            #endregion //Clear And Break if Necessary

            // GetViewInfo fills window first, then viewport; the out arguments are named in that
            // order here.
            Rect viewportRect, windowRect; 
            view.GetViewInfo(out windowRect, out viewportRect); 
            ScatterAreaSeriesView specificView = (ScatterAreaSeriesView)view; 
            WriteableBitmap theBitmap = null; 
            TriangleRasterizer rasterizer = null; 

            NumericXAxis xAxis = this.XAxis;
            NumericYAxis yAxis = this.YAxis;

			Rect effectiveViewport = this.GetEffectiveViewport(view);

            ScalerParams xParams = new ScalerParams(viewportRect, windowRect, xAxis.IsInverted);
			xParams.EffectiveViewportRect = effectiveViewport;

            ScalerParams yParams = new ScalerParams(viewportRect, windowRect, yAxis.IsInverted);
			yParams.EffectiveViewportRect = effectiveViewport;

			// rasterize the triangles into a bitmap
			rasterizer = this.CreateBitmap(view, xParams, yParams);

			// if we found some points and created a bitmap we will set them and render the bitmap
			if (rasterizer != null)
			{
				// A rasterizer is handed to the view to publish its pixels; with no rasterizer the
				// view's bitmap is set to null, clearing an older image.
				specificView.CloseRasterizer(rasterizer);
			}
			else
			{
				// otherwise set the bitmap to null and clear the previously calculated ones if there are any.
				specificView.SetBitmap(theBitmap);
			}
		}

		/// <summary>
		/// Ensures the view has a per-pixel item-index buffer sized to the rounded viewport, reused
		/// and zeroed when the size is unchanged. Zero means no triangle covers the pixel, which is
		/// why stored indexes are triangle index plus one.
		/// </summary>
		private void AssertMouseOver(ScatterAreaSeriesView view)
		{
			Rect windowRect, viewportRect;
			// These out arguments are named in the opposite order to the call in RenderWithView,
			// so the size taken from viewportRect here comes from GetViewInfo's first out
			// parameter.
			view.GetViewInfo(out viewportRect, out windowRect);
			int itemPixelArrayLength = (int)Math.Round(viewportRect.Width) * (int)Math.Round(viewportRect.Height);
			int[] itemsByPixel = view.ItemIndexes;
			if (itemsByPixel == null || itemsByPixel.Length != itemPixelArrayLength)
			    itemsByPixel = new int[itemPixelArrayLength];
			else
				Array.Clear(itemsByPixel, 0, itemsByPixel.Length);
			view.ItemIndexes = itemsByPixel;
		}
		#endregion //RenderWith
		#region GetItem
		/// <summary>
		/// Returns the data item that is present at the given world coordinates.
		/// </summary>
		/// <param name="world">The world coordinates to query.</param>
		/// <returns>The data item that resides at the given world coordinates.</returns>
		public override object GetItem(Point world)
		{
			int podWidth = (int)Math.Round(this.Viewport.Width);
			int podHeight = (int)Math.Round(this.Viewport.Height);
			int[] itemIndexByPoint = ((ScatterAreaSeriesView)this.View).ItemIndexes;

			// Hit testing needs the index buffer from the last render at the current viewport size
			// and a non-empty triangulation; anything else returns null.
			if (itemIndexByPoint == null ||
				 itemIndexByPoint.Length != podWidth * podHeight ||
				 this.TriangleVertexColumn1 == null ||
				 this.TriangleVertexColumn1.Count < 1 ||
				 this.TriangleVertexColumn2 == null ||
				 this.TriangleVertexColumn2.Count < 1 ||
				 this.TriangleVertexColumn3 == null ||
				 this.TriangleVertexColumn3.Count < 1)
			{
				return null;
			}

			Rect windRect = this.SeriesViewer.WindowRect;
			// World coordinates are turned into a 0..1 fraction of the window, then into a pixel.
			// For example a 200x100 viewport with xPercent 0.25 and yPercent 0.5 gives pixel (50,
			// 50) and buffer index 100 * 50... that is 200 * 50 + 50 = 10050.
			double xPercent = (world.X - windRect.Left) / windRect.Width;
			double yPercent = (world.Y - windRect.Top) / windRect.Height;
			int row = (int)Math.Round(podWidth * xPercent);
			int col = (int)Math.Round(podHeight * yPercent);
			int index = podWidth * col + row;
			if (index < 0 || index > itemIndexByPoint.Length - 1)
				return null;
			// Buffer entries store triangle index plus one, so subtracting one turns the empty
			// marker 0 into -1.
			int itemIndex = itemIndexByPoint[index] - 1;
			if (itemIndex < 0 || itemIndex >= this.TriangleVertexColumn1.Count)
				return null;

			int numberOfDataItems = XSource.Length;
			int item1Index = this.TriangleVertexColumn1[itemIndex];
			int item2Index = this.TriangleVertexColumn2[itemIndex];
			int item3Index = this.TriangleVertexColumn3[itemIndex];
			// Vertex indexes must fall within the X/Y copies taken at the last render; a source
			// that changed since then would otherwise index past them.
			if (item1Index >= numberOfDataItems ||
				item2Index >= numberOfDataItems ||
				item3Index >= numberOfDataItems)
			{
				return null;
			}

			double xPos1 = (XSource[item1Index] - this.Viewport.Left) / this.Viewport.Width;
			double yPos1 = (YSource[item1Index] - this.Viewport.Top) / this.Viewport.Height;
			double xPos2 = (XSource[item2Index] - this.Viewport.Left) / this.Viewport.Width;
			double yPos2 = (YSource[item2Index] - this.Viewport.Top) / this.Viewport.Height;
			double xPos3 = (XSource[item3Index] - this.Viewport.Left) / this.Viewport.Width;
			double yPos3 = (YSource[item3Index] - this.Viewport.Top) / this.Viewport.Height;

			// Squared distances are enough for ranking the three vertices, so no square root is
			// taken.
			double mul1 = Math.Pow(xPos1 - xPercent, 2) + Math.Pow(yPos1 - yPercent, 2);
			double mul2 = Math.Pow(xPos2 - xPercent, 2) + Math.Pow(yPos2 - yPercent, 2);
			double mul3 = Math.Pow(xPos3 - xPercent, 2) + Math.Pow(yPos3 - yPercent, 2);

			if (mul1 < mul2 && mul1 < mul3)
				return this.FastItemsSource[item1Index];
			if (mul2 < mul1 && mul2 < mul3)
				return this.FastItemsSource[item2Index];
			if (mul3 < mul1 && mul3 < mul2)
				return this.FastItemsSource[item3Index];
			// Ties between vertices fall back to the first vertex of the triangle.
			return this.FastItemsSource[item1Index];
		}
		#endregion //GetItem
		#region CreateBitmap

		/// <summary>
		/// Stores the X axis copy of the source values.
		/// </summary>
		protected double[] XSource { get; set; }

		/// <summary>
		/// Stores the Y axis copy of the source values.
		/// </summary>
		protected double[] YSource { get; set; }
		/// <summary>
		/// Scales the X/Y data to pixels and rasterizes every triangle that touches the window into
		/// the view's rasterizer, filling the item-index buffer along the way. The unscaled copies
		/// are kept in XSource and YSource so that GetItem can compare against them later.
		/// </summary>
		internal TriangleRasterizer CreateBitmap(SeriesView view, ScalerParams xParams, ScalerParams yParams)
		{
			// first, lets get some things
			Rect windowRect, viewportRect;
			view.GetViewInfo(out windowRect, out viewportRect);
			ScatterAreaSeriesView specificView = (ScatterAreaSeriesView)view;
			NumericXAxis xAxis = this.XAxis;
			NumericYAxis yAxis = this.YAxis;

			// the data columns
			int numTriangles = this.TriangleVertexColumn1.Count;
			double[] xScaledSourceValues = new double[this.XColumn.Count];
			double[] yScaledSourceValues = new double[this.YColumn.Count];
			// The columns are copied before scaling because GetScaledValueList rewrites the array
			// in place.
			this.XColumn.CopyTo(xScaledSourceValues, 0);
			this.YColumn.CopyTo(yScaledSourceValues, 0);
			IList<double> colorData = this.ColorColumn;
			IList<int> vertexIndexColumn1 = this.TriangleVertexColumn1;
			IList<int> vertexIndexColumn2 = this.TriangleVertexColumn2;
			IList<int> vertexIndexColumn3 = this.TriangleVertexColumn3;

			// XSource and YSource refer to the same arrays that are scaled just below, so after
			// this call they hold scaled values.
			this.XSource = xScaledSourceValues;
			this.YSource = yScaledSourceValues;

			xAxis.GetScaledValueList(xScaledSourceValues, 0, xScaledSourceValues.Length, xParams);
			yAxis.GetScaledValueList(yScaledSourceValues, 0, yScaledSourceValues.Length, yParams);

			ColorScale scale = this.ColorScale;
			if (scale == null)
			{
				// With no color scale set, a two-entry palette whose colors have alpha 0 and 1 is
				// used.
				scale = new CustomPaletteColorScale()
				{
					Palette = new ObservableCollection<Color>(new []{Color.FromArgb(0,0,0,0), Color.FromArgb(1,0,0,0)}), 
					InterpolationMode = ColorScaleInterpolationMode.InterpolateHSV
				};
			}

			// then get the actual rasterizer
			TriangleRasterizer rasterizer = specificView.GetRasterizer(xParams.ViewportRect, scale, this.ColorColumn);
			double top = windowRect.Top;
			double left = windowRect.Left;
			double right = windowRect.Right;
			double bottom = windowRect.Bottom;
			// then iterate through triangles and bitmap them
			AssertMouseOver(specificView);
			int[] itemsByPixel = specificView.ItemIndexes;
			int arrayLength = xScaledSourceValues.Length;

			for (int ii = 0; ii < numTriangles; ii++)
			{
				Point pt0, pt1, pt2;
				double val0, val1, val2;
				double xMax, xMin, yMax, yMin;
				int indexPt0 = vertexIndexColumn1[ii];
				int indexPt1 = vertexIndexColumn2[ii];
				int indexPt2 = vertexIndexColumn3[ii];

				// Triangles that point outside the copied coordinate arrays are skipped rather
				// than throwing.
				if (indexPt0 >= arrayLength || indexPt1 >= arrayLength || indexPt2 >= arrayLength || indexPt0 < 0 || indexPt1 < 0 || indexPt2 < 0)
				{
					continue; // bad indexes.
				}

				// get points
				pt0 = new Point(xScaledSourceValues[indexPt0], yScaledSourceValues[indexPt0]);
				pt1 = new Point(xScaledSourceValues[indexPt1], yScaledSourceValues[indexPt1]);
				pt2 = new Point(xScaledSourceValues[indexPt2], yScaledSourceValues[indexPt2]);

				// compute the bounding box of the triangle
				yMax = pt1.Y > pt2.Y ? pt1.Y : pt2.Y;
				yMax = pt0.Y > yMax ? pt0.Y : yMax;
				yMin = pt1.Y < pt2.Y ? pt1.Y : pt2.Y;
				yMin = pt0.Y < yMin ? pt0.Y : yMin;
				xMax = pt1.X > pt2.X ? pt1.X : pt2.X;
				xMax = pt0.X > xMax ? pt0.X : xMax;
				xMin = pt1.X < pt2.X ? pt1.X : pt2.X;
				xMin = pt0.X < xMin ? pt0.X : xMin;

				// skip the triangle if it's out of the viewport
				if (yMin >= bottom || yMax <= top || xMin >= right || xMax <= left)
					continue;

				// get vertex values
				val0 = colorData[indexPt0];
				val1 = colorData[indexPt1];
				val2 = colorData[indexPt2];

				// do the rasterization
				rasterizer.RasterizeTriangle(ii, itemsByPixel, pt0, pt1, pt2, val0, val1, val2);
			}

			return rasterizer;
		}
		#endregion //CreateBitmap
		#region ClearRendering
		/// <summary>
		/// Clears rendering geometry from the specified view and optionally cleans up resources that were used to create that geometry.
		/// </summary>
		/// <param name="wipeClean">if true it will clear all the resources that were created to generate the geometry they are displaying.</param>
		/// <param name="view">A <see cref="SeriesView"/> object from where the geometry will be cleared from.</param>
		protected override void ClearRendering(bool wipeClean, SeriesView view)
		{
			base.ClearRendering(wipeClean, view);
			((ScatterAreaSeriesView)view).ClearBitmap();
		} 
		#endregion

        #region SeriesView/Alt Views
        /// <summary>
        /// Builds the Primary series view.
        /// 
        /// Secondary series views are created via SeriesViewer.AddView() and are set
        /// as the specified view via property.
        /// 
        /// The primary series view can be adjusted using SeriesViewer.ModifyView() passing in the view.
        /// </summary>
        /// <remarks>This is an implementation of an abstract function defined in this class.</remarks>
        protected override SeriesView CreateView()
        {
            return new ScatterAreaSeriesView(this);
        }
        /// <summary>
        /// Invoked once the view is created.
        /// 
        /// This occurs after the view is set on the series and before the rendering occurs.
        /// </summary>
        /// <param name="view">The view just being created.</param>
        /// <remarks>We have it here so as to set the specific view reference rather than the base class's generic.</remarks>
        protected override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);
            this.ScatterAreaSeriesView = view as ScatterAreaSeriesView;
        }

        internal ScatterAreaSeriesView ScatterAreaSeriesView { get; private set; }

        #endregion SeriesView/Alt Views
        #endregion //Methods
	}
}
