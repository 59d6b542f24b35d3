using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Controls.Charts.Util;
#if SILVERLIGHT
using Synetors.Shared;
using ColorPropertyValue = System.Windows.Media.Color;
#endif

namespace Synetors.Controls.Charts
{
	public class ContourLineSeries : XYTriangulatingSeries
	{
		/// <summary>
		/// Identifies the ValueMemberPath dependency property
		/// </summary>
		public static readonly DependencyProperty ValueMemberPathProperty = DependencyProperty.Register("ValueMemberPath", typeof(string), typeof(ContourLineSeries), new PropertyMetadata(
			null,
			(sender, e) => ((ContourLineSeries)sender).RaisePropertyChanged("ValueMemberPath", e.OldValue, e.NewValue)
			));
		private const string ValueMemberPathPropertyName = "ValueMemberPath";

		private const string ValueColumnPropertyName = "ValueColumn";
		private Synetors.IFastItemColumn<double> _ValueColumn;
		public ContourLineSeries()
			: base()
		{
			this.DefaultStyleKey = typeof(ContourLineSeries);
			this.ValueResolver = new LinearContourValueResolver();
		}

		/// <summary>
		/// Gets the instance casted to it's view. Convenient accessor.
		/// </summary>
		private ContourLineSeriesView ContourLineView { get; set; }

		/// <summary>
		/// Called to create the instance of the view
		/// </summary>
		protected override SeriesView CreateView()
		{
			this.ContourLineView = new ContourLineSeriesView(this);
			return this.ContourLineView;
		}

		/// <summary>
		/// Determines the name of the property used to retrieve the contour value from the underlying data.
		/// </summary>
		public string ValueMemberPath
		{
			get
			{
				return (string)GetValue(ValueMemberPathProperty);
			}
			set
			{
				SetValue(ValueMemberPathProperty, value);
			}
		}

		protected internal Synetors.IFastItemColumn<double> ValueColumn
		{
			get
			{
				return _ValueColumn;
			}
			private set
			{
				if (ValueColumn != value)
				{
					var oldValue = ValueColumn;
					_ValueColumn = value;
					this.RaisePropertyChanged(ContourLineSeries.ValueColumnPropertyName, oldValue, ValueColumn);
				}
			}
		}

		/// <summary>
		/// Called when any property is changed.
		/// </summary>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			switch (propertyName)
			{
				case "FastItemsSource":
					var oldSource = oldValue as FastItemsSource;
					if (oldSource != null)
					{
						oldSource.DeregisterColumn(this.ValueColumn);
						this.ValueColumn = null;
					}

					var newFIS = newValue as FastItemsSource;
					if (newFIS != null)
					{
						this.ValueColumn = this.RegisterDoubleColumn(this.ValueMemberPath);
					}

					RenderSeries(false);
					break;

				case ValueMemberPathPropertyName:
					{
						if (this.FastItemsSource != null)
						{
							this.FastItemsSource.DeregisterColumn(this.ValueColumn);
							this.ValueColumn = this.RegisterDoubleColumn(this.ValueMemberPath);
						}

						RenderSeries(false);
						break;
					}

				case ValueResolverPropertyName:
					{
						RenderSeries(false);
						break;
					}

				case FillScalePropertyName:
					{
						var oldScale = (BrushScale)oldValue;
						var newScale = (BrushScale)newValue;
						if (oldScale != null)
						{
							oldScale.UnregisterSeries(this);
						}
						if (newScale != null)
						{
							newScale.RegisterSeries(this);
						}

						RenderSeries(false);
						break;
					}

				case "ActualBrush":
					{
						RenderSeries(false);
						break;
					}
			}
		}

		protected override void ClearRendering(bool wipeClean, SeriesView view)
		{
			base.ClearRendering(wipeClean, view);
			if (wipeClean)
			{
				((ContourLineSeriesView)view).ClearContours(wipeClean);
			}
		}

		/// <summary>
		/// Overridable. Called to render the series in proportion to the current dynamic/resized state of the UI.
		/// </summary>
		protected override void RenderSeriesOverride(bool animate)
		{
			base.RenderSeriesOverride(animate);
			if (ClearAndAbortIfInvalid(View))
			{
				return;
			}

			Rect viewport;
			Rect windowRect;
			GetViewInfo(out windowRect, out viewport);

			var parametersX = new ScalerParams(viewport, windowRect, this.XAxis.IsInverted)
				{ EffectiveViewportRect = SeriesViewer.EffectiveViewport };
			var parametersY = new ScalerParams(viewport, windowRect, this.YAxis.IsInverted)
				{ EffectiveViewportRect = SeriesViewer.EffectiveViewport };

			var numericXAxis = this.XAxis;
			var numericYAxis = this.YAxis;

			var count = this.TriangleVertexColumn1.Count;
			double[] xList = new double[this.XColumn.Count];
			double[] yList = new double[this.YColumn.Count];

			this.XColumn.CopyTo(xList, 0);
			this.YColumn.CopyTo(yList, 0);

			var zList = this.ValueColumn;

			var targets = this.TriangleVertexColumn1;
			var targets2 = this.TriangleVertexColumn2;
			var targets3 = this.TriangleVertexColumn3;

			List<double> contourValues = new List<double>(this.ValueResolver.GetContourValues(this.ValueColumn));
			double[] contourValuesArray = contourValues.ToArray();

			numericXAxis.GetScaledValueList(xList, 0, xList.Length, parametersX);
			numericYAxis.GetScaledValueList(yList, 0, yList.Length, parametersY);

			int numBands = contourValuesArray.Length;
			ContourBuilder[] contourBuilders = new ContourBuilder[numBands];
			for (int i = 0; i < numBands; i++)
			{
				contourBuilders[i] = new ContourBuilder();
			}

			double windowTop = this.Viewport.Top;
			double windowLeft = this.Viewport.Left;
			double windowRight = this.Viewport.Right;
			double windowBottom = this.Viewport.Bottom;

			for (int i = 0, n = xList.Length; i < count; i++)
			{
				var indexA = targets[i];
				var indexB = targets2[i];
				var indexC = targets3[i];

				// Guard against any invalid indexes from point collision by verifying within valid index range.
				if (indexA < n && indexB < n && indexC < n &&
					indexA >= 0 && indexB >= 0 && indexC >= 0)
				{
					double xa = xList[indexA];
					double ya = yList[indexA];
					Point A = new Point(xa, ya);

					double xb = xList[indexB];
					double yb = yList[indexB];
					Point B = new Point(xb, yb);

					double xc = xList[indexC];
					double yc = yList[indexC];
					Point C = new Point(xc, yc);

					double by = B.Y < C.Y ? B.Y : C.Y;
					by = A.Y < by ? A.Y : by;

					double ty = B.Y > C.Y ? B.Y : C.Y;
					ty = A.Y > ty ? A.Y : ty;

					double lx = B.X < C.X ? B.X : C.X;
					lx = A.X < lx ? A.X : lx;

					double rx = B.X > C.X ? B.X : C.X;
					rx = A.X > rx ? A.X : rx;

					if (by < windowBottom &&
						ty > windowTop &&
						lx < windowRight &&
						rx > windowLeft)
					{
						var zA = zList[indexA];
						var zB = zList[indexB];
						var zC = zList[indexC];

						if (!double.IsNaN(zA) && !double.IsNaN(zB) && !double.IsNaN(zC))
						{
							for (int j = 0; j < numBands; j++)
							{
								double d = contourValuesArray[j];
								ContourBuilder x = contourBuilders[j];

								switch ((zA < d ? 1 : 0) + (zB < d ? 2 : 0) + (zC < d ? 4 : 0))
								{
									case 0: // 000
									case 7: // 111
										continue;

									case 1: // 001
										x.AddSegment(x.Point(indexA, xa, ya, zA, indexB, xb, yb, zB, d), x.Point(indexC, xc, yc, zC, indexA, xa, ya, zA, d));
										break;

									case 2: // 010
										x.AddSegment(x.Point(indexB, xb, yb, zB, indexC, xc, yc, zC, d), x.Point(indexA, xa, ya, zA, indexB, xb, yb, zB, d));
										break;

									case 3: // 011
										x.AddSegment(x.Point(indexB, xb, yb, zB, indexC, xc, yc, zC, d), x.Point(indexC, xc, yc, zC, indexA, xa, ya, zA, d));
										break;

									case 4: // 100
										x.AddSegment(x.Point(indexC, xc, yc, zC, indexA, xa, ya, zA, d), x.Point(indexB, xb, yb, zB, indexC, xc, yc, zC, d));
										break;

									case 5: // 101
										x.AddSegment(x.Point(indexA, xa, ya, zA, indexB, xb, yb, zB, d), x.Point(indexB, xb, yb, zB, indexC, xc, yc, zC, d));
										break;

									case 6: // 110
										x.AddSegment(x.Point(indexC, xc, yc, zC, indexA, xa, ya, zA, d), x.Point(indexA, xa, ya, zA, indexB, xb, yb, zB, d));
										break;
								}
							}
						}
					}
				}
			}

			Clipper clipper = new Clipper(RectUtil.Inflate(windowRect, 2), false);
			List<List<List<Point>>> contours = new List<List<List<Point>>>();

			for (int i = 0; i < numBands; i++)
			{
				ContourBuilder builder = contourBuilders[i];
				List<List<Point>> polylines = new List<List<Point>>();
				var lists = builder.GetPolylines();
				for (int j = 0; j < lists.Count; j++)
				{
					List<int> indexes = lists[j];
					var segment = new List<Point>();
					clipper.Target = segment;
					foreach (int index in indexes)
					{
						clipper.Add(new Point(builder.X[index], builder.Y[index]));
					}
					clipper.Target = null;
					polylines.Add(segment);
				}

				contours.Add(polylines);
			}

			ContourLineView.ApplyVisuals(contours, contourValuesArray);
		}

		/// <summary>
		/// Gets or sets the brush scale used to color the contour lines by their values.
		/// </summary>
		public ValueBrushScale FillScale
		{
			get
			{
				return (ValueBrushScale)GetValue(FillScaleProperty);
			}
			set
			{
				SetValue(FillScaleProperty, value);
			}
		}

		/// <summary>
		/// Identifies the FillScale dependency property.
		/// </summary>
		public static readonly DependencyProperty FillScaleProperty =
			DependencyProperty.Register("FillScale", typeof(ValueBrushScale), typeof(ContourLineSeries), new PropertyMetadata(null,
		(sender, e) => ((ContourLineSeries)sender).RaisePropertyChanged("FillScale", e.OldValue, e.NewValue)
			));
		private const string FillScalePropertyName = "FillScale";

		private ContourValueResolver _ValueResolver;
		public ContourValueResolver ValueResolver
		{
			get
			{
				return _ValueResolver;
			}
			set
			{
				if (value != this.ValueResolver)
				{
					if (_ValueResolver != null)
					{
						_ValueResolver.Updated -= ValueResolverEvent;
					}
					var oldValue = _ValueResolver;
					_ValueResolver = value;
					if (_ValueResolver != null)
					{
						_ValueResolver.Updated += ValueResolverEvent;
					}
					this.RaisePropertyChanged(ValueResolverPropertyName, oldValue, value);
					this.RenderSeries(false);
				}
			}
		}

		private const string ValueResolverPropertyName = "ValueResolver";

		private void ValueResolverEvent(object sender, EventArgs e)
		{
			this.RenderSeries(false);
		}

		protected override bool ValidateSeries(Rect viewportRect, Rect windowRect, SeriesView view)
		{
			return base.ValidateSeries(viewportRect, windowRect, view) &&
				this.ValueResolver != null && this.ValueColumn != null &&
				this.XColumn != null && this.YColumn != null && this.TriangleVertexColumn1 != null && this.TriangleVertexColumn2 != null && this.TriangleVertexColumn3 != null &&
				this.XColumn.Count > 0 && this.YColumn.Count > 0 && this.TriangleVertexColumn1.Count > 0 && this.TriangleVertexColumn2.Count > 0 && this.TriangleVertexColumn3.Count > 0;
		}
	}
}
