using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a <see cref="SeriesView"/> for shape series.
	/// </summary>
	public abstract class ShapeSeriesViewBase : SeriesView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeSeriesViewBase"/> class.
		/// </summary>
		/// <param name="model">The model that this view represents.</param>
		protected ShapeSeriesViewBase(ShapeSeriesBase model)
			: base(model)
		{
			this.ShapeModel = model;
			this.ShapeCanvas = new Canvas();
			this.Elements = CreateElementsPool();
			MarkerPositions = new Dictionary<int, FlattenedShape>();
		}

		/// <summary>
		/// Gets or sets the positions of the markers keyed by index.
		/// </summary>
		protected internal Dictionary<int, FlattenedShape> MarkerPositions { get; set; }

		/// <summary>
		/// Attaches the view to the specified root canvas.
		/// </summary>
		/// <param name="rootCanvas">The canvas to which to attach the view.</param>
		public override void AttachUI(Canvas rootCanvas)
		{
			// The shape canvas is added before the base attach runs, so it sits below anything the
			// base adds to the same root.
			AttachShapeCanvas(rootCanvas);
			base.AttachUI(rootCanvas);
			if (RootCanvas != null)
				RootCanvas.Visibility = Model.Visibility;
		}

		/// <summary>
		/// Attaches the UI for the shapes to the charting ui.
		/// </summary>
		/// <param name="rootCanvas"></param>
		protected virtual void AttachShapeCanvas(Canvas rootCanvas)
		{
			// Detaching first lets the canvas move to a new root without causing a
			// duplicate-parent error.
			ShapeCanvas.Detach();
			rootCanvas.Children.Add(this.ShapeCanvas);
		}

		private Canvas ShapeCanvas { get; set; }
		/// <summary>
		/// Creates a pool of FrameworkElement instances.
		/// </summary>
		/// <returns>A pool of FrameworkElements.</returns>
		protected virtual Pool<FrameworkElement> CreateElementsPool()
		{
			return new Pool<FrameworkElement>
			{
				Create = ElementCreate,
				Activate = ElementActivate,
				Disactivate = ElementDeactivate,
				Destroy = ElementDestroy
			};
		}

		/// <summary>
		/// Gets the model cast appropriately to the current instance.
		/// </summary>
		/// <value>The model cast appropriately to the current instance.</value>
		protected ShapeSeriesBase ShapeModel { get; set; }
		#region Implementation specifics

		/// <summary>
		/// Determines if a shape should be rendered based on the given bounds.
		/// </summary>
		/// <param name="bounds">The bounds of it.</param>
		/// <returns>True if the shape should be rendered; otherwise, false</returns>
		protected internal virtual bool ShouldRenderShape(Rect bounds)
		{
			// Shapes narrower or shorter than the filter resolution are skipped; with a resolution
			// of 2, a 1.5 by 40 bounds is not drawn.
			return bounds.Width >= ShapeModel.ShapeFilterResolutionCached &&
				bounds.Height >= ShapeModel.ShapeFilterResolutionCached;
		}

		/// <summary>
		/// Converts a list of polygonal shapes to an array of PointCollections for
		/// use in a PathFigure.
		/// </summary>
		/// <param name="points">A list of points that make up the polygonal shapes.</param>
		/// <returns>An array of PointCollections for use in a PathFigure.</returns>
		public static List<PointCollection> ToPointCollections(List<FlattenedShape> points)
		{
			List<PointCollection> collections = new List<PointCollection>();
			for (int i = 0, count = points.Count; i < count; ++i)
			{
				FlattenedShape source = points[i];
				PointCollection target = new PointCollection();

				// optimize for point collections
				{
					var pTemp1 = source.Shape;
					var pCount = pTemp1.Count;
					var pindex = 0;
					while (pindex < pCount)
					{
						var pTemp2 = pTemp1[pindex];
						target.Add(pTemp2);
						pindex++;
					}
				}
				collections.Add(target);
			}
			return collections;
		}

		/// <summary>
		/// Call order per render: InitializeShapes, then AddShape for each shape, then
		/// FinalizeShapes, which trims the pool to the shapes actually used.
		/// </summary>
		internal void AddShape(int i, object item, Rect bounds, List<FlattenedShape> points)
		{
			if (points != null)
			{
				var pointCollections = ToPointCollections(points);
				// Only the visible part of the bounds counts toward the size filter, so shapes
				// mostly off-screen are dropped too.
				bounds.Intersect(Viewport);
				if (ShouldRenderShape(bounds))
				{
					PathGeometry geometry = GetShapeGeometry(i, pointCollections);
					if (geometry != null)
					{
						FrameworkElement element = GetShapeElement(i, item);
						// Styling is cleared before data and style are applied because pooled
						// elements keep whatever values the previous item set.
						ClearValues(element);
						ApplyData(element, geometry);
						ApplyStyling(element, item);
						ShapeCount++;
					}
				}
			}
		}

		/// <summary>
		/// Retrieves a shape from the shapes pool and returns it. 
		/// </summary>
		/// <param name="i">The index of on the pool</param>
		/// <param name="item">The item for which the shape will be created.</param>
		/// <returns>A Path that will be used to render the shape.</returns>
		protected virtual FrameworkElement GetShapeElement(int i, object item)
		{
			// Elements are taken in render order by ShapeCount, not by the item index i, so the
			// pool holds no gaps.
			var path = Elements[ShapeCount];
			if (path.DataContext != null)
				((DataContext)path.DataContext).Item = item;
			return path;
		}

		internal static void ApplyStyling(ShapeSeriesViewBase view, Path shape, object item)
		{
			if (shape.Fill == null)
				shape.Fill = view.Model.ActualBrush;
			if (shape.Stroke == null)
				shape.Stroke = view.Model.ActualOutline;
		}

		/// <summary>
		/// Gets the active shape style for the series view.
		/// </summary>
		/// <value>The active shape style for the series view.</value>
		protected Style ShapeStyle
		{
			get { return _shapeStyle; }
		}

		/// <summary>
		/// Applies the styling to a shape.
		/// </summary>
		/// <param name="shape">The path for which to apply the styling.</param>
		/// <param name="item">The item for the shape.</param>
		protected virtual void ApplyStyling(FrameworkElement shape, object item)
		{
			if (shape == null)
				return;
			var styleToApply = null as System.Windows.Style;
			// A style from the selector wins; the series ShapeStyle is used only when there is no
			// selector or it returns null.
			if (_shapeStyleSelector != null)
			{
				styleToApply = _shapeStyleSelector.SelectStyle(item, shape);
			}
			if (styleToApply == null)
			{
				styleToApply = _shapeStyle;
			}
			// Reassigning the same style is skipped to avoid a needless restyle.
			if (shape.Style != styleToApply)
				shape.Style = styleToApply;
		}

		/// <summary>
		/// Clears the style set on a shape on the view.
		/// </summary>
		/// <param name="element">The shape to clear the styling for.</param>
		protected virtual void ClearValues(FrameworkElement element)
		{
			element.ClearValue(FrameworkElement.StyleProperty);
		}

		/// <summary>
		/// Binds the geometry to the shape element.
		/// </summary>
		/// <param name="element">The element to which to bind the geometry.</param>
		/// <param name="data">The data for the element.</param>
		protected abstract void ApplyData(FrameworkElement element, PathGeometry data);

		internal virtual void InitializeShapes()
		{
			ShapeCount = 0;
		}
		internal virtual void FinalizeShapes()
		{
			this.Elements.Count = ShapeCount;
		}

		private int ShapeCount { get; set; }

		/// <summary>
		/// Clears the rendering of a series.
		/// </summary>
		protected internal virtual void ClearRendering()
		{
			Elements.Count = 0;
		}

		internal FrameworkElement ElementCreate()
		{
			var thisSeries = ShapeModel;
			var path = new Path
			{
				DataContext = new DataContext() { Series = thisSeries }
			};
			// Detach is called even on a new path so it can be added to the shape canvas below.
			path.Detach();
			ShapeCanvas.Children.Add(path);
			return path;
		}

		internal void ElementActivate(FrameworkElement path)
		{
			path.Visibility = Visibility.Visible;
		}

		internal void ElementDeactivate(FrameworkElement path)
		{
			(path.DataContext as DataContext).Item = null;
			path.Visibility = Visibility.Collapsed;
		}

		internal void ElementDestroy(FrameworkElement path)
		{
			if (path.Parent is Panel)
			{
				ShapeCanvas.Children.Remove(path);
			}
		}

		/// <summary>
		/// Gets the elements pool of the view.
		/// </summary>
		/// <value>The path pool of the view.</value>
		protected Pool<FrameworkElement> Elements { get; set; }

		#endregion

		#region Shape drawing

		/// <summary>
		/// Calculates the geometry to draw for a particular shape.
		/// </summary>
		/// <param name="i">The index of the shape.</param>
		/// <param name="points">The points on which the geometry for the shape should calculated.</param>
		/// <returns>A PathGeometry that represents the shape.</returns>
		protected abstract PathGeometry GetShapeGeometry(int i, List<PointCollection> points);

		/// <summary>
		/// Calculates the geometry to draw for a particular shape.
		/// </summary>
		/// <param name="i">The index of the shape.</param>
		/// <param name="points">The points on which the geometry for the shape should calculated.</param>
		/// <param name="fill">Determines if the shape should be filled.</param>
		/// <returns>A PathGeometry that represents the shape.</returns>
		internal PathGeometry GetShapeGeometry(int i, List<PointCollection> points, bool fill)
		{
			if (points == null)
				return null;

			PathGeometry data = new PathGeometry();

			foreach (var point in points)
			{
				if (point.Count == 0)
					continue;
				// A filled figure needs at least three points to enclose an area, so shorter rings
				// are dropped; unfilled lines keep any non-empty ring.
				if (fill && point.Count < 3)
					continue;
				PathFigure figure = new PathFigure();
				// The segment repeats the start point as its first point, giving a zero-length
				// first edge.
				PolyLineSegment outline = new PolyLineSegment { Points = point };
				figure.IsFilled = fill;
				figure.IsClosed = fill;
				figure.StartPoint = point[0];
				figure.Segments.Add(outline);
				data.Figures.Add(figure);
			}

			return data;
		}
		#endregion


		private StyleSelector _shapeStyleSelector;
		private System.Windows.Style _shapeStyle;

		internal void ShapeStyleSelectorChanged(StyleSelector styleSelector)
		{
			_shapeStyleSelector = styleSelector;
		}

		internal void ShapeStyleChanged(Style shapeStyle)
		{
			_shapeStyle = shapeStyle;
		}

		internal void ProvideBounds(double[] boundsLeft, double[] boundsTop, double[] boundsRight, double[] boundsBottom)
		{
		}

		/// <summary>
		/// Updates the clip rect.
		/// </summary>
		internal virtual void UpdateClipRect()
		{
			Rect viewport = Viewport;
			// The style is applied to a throwaway path only to read its StrokeThickness, so
			// strokes on the viewport edge are not clipped.
			var path = new Path() { Style = _shapeStyle };
			ShapeModel.ClipRect = RectUtil.Inflate(viewport, path.StrokeThickness);
		}

		/// <summary>
		/// Receives notification that the model's visibility changed.
		/// </summary>
		public override void VisibilityChanged()
		{
			base.VisibilityChanged();
			if (RootCanvas != null)
				RootCanvas.Visibility = Model.Visibility;
		}
	}
}
