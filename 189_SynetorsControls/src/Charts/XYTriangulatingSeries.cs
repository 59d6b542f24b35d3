using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Base class for series which triangulate X and Y points into a layout of triangles.
	/// </summary>
	public abstract class XYTriangulatingSeries : Series
	{
		const string XMemberPathPropertyName = "XMemberPath";
		/// <summary>
		/// The identifies the XMemberPath dependency property.
		/// </summary>
		public static readonly DependencyProperty XMemberPathProperty = DependencyProperty.Register(XMemberPathPropertyName, typeof(string), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{
				((XYTriangulatingSeries)sender).RaisePropertyChanged(XMemberPathPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the member path to the x coordinate value
		/// </summary>
		public string XMemberPath
		{
			get
			{
				return (string)GetValue(XMemberPathProperty);
			}
			set
			{
				SetValue(XMemberPathProperty, value);
			}
		}

		const string YMemberPathPropertyName = "YMemberPath";
		/// <summary>
		/// The identifies the YMemberPath dependency property.
		/// </summary>
		public static readonly DependencyProperty YMemberPathProperty = DependencyProperty.Register(YMemberPathPropertyName, typeof(string), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{
				((XYTriangulatingSeries)sender).RaisePropertyChanged(YMemberPathPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the member path to the y coordinate value
		/// </summary>
		public string YMemberPath
		{
			get
			{
				return (string)GetValue(YMemberPathProperty);
			}
			set
			{
				SetValue(YMemberPathProperty, value);
			}
		}

		const string XColumnPropertyName = "XColumn";
		Synetors.IFastItemColumn<double> _XColumn;
		/// <summary>
		/// Gets the x coordinate column
		/// </summary>
		protected Synetors.IFastItemColumn<double> XColumn
		{
			get
			{
				return this._XColumn;
			}
			private set
			{
				if (XColumn != value)
				{
					var oldValue = XColumn;
					this._XColumn = value;
					RaisePropertyChanged(XColumnPropertyName, oldValue, XColumn);
				}
			}
		}

		const string YColumnPropertyName = "YColumn";
		Synetors.IFastItemColumn<double> _YColumn;
		/// <summary>
		/// Gets the y coordinate column
		/// </summary>
		protected Synetors.IFastItemColumn<double> YColumn
		{
			get
			{
				return this._YColumn;
			}
			private set
			{
				if (YColumn != value)
				{
					var oldValue = YColumn;
					this._YColumn = value;
					RaisePropertyChanged(YColumnPropertyName, oldValue, YColumn);
				}
			}
		}
		#region Axes

		internal const string XAxisPropertyName = "XAxis";
		/// <summary>
		/// The identifies the XAxis dependency property.
		/// </summary>
		public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(XAxisPropertyName, typeof(NumericXAxis), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{
				((XYTriangulatingSeries)sender).RaisePropertyChanged(XAxisPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the XAxis the series is associated with.
		/// </summary>
		public NumericXAxis XAxis
		{
			get
			{
				return (NumericXAxis)GetValue(XAxisProperty);
			}
			set
			{
				SetValue(XAxisProperty, value);
			}
		}

		internal const string YAxisPropertyName = "YAxis";
		/// <summary>
		/// The identifies the YAxis dependency property.
		/// </summary>
		public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register(YAxisPropertyName, typeof(NumericYAxis), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{
				((XYTriangulatingSeries)sender).RaisePropertyChanged(YAxisPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the YAxis the series is associated with.
		/// </summary>
		public NumericYAxis YAxis
		{
			get
			{
				return (NumericYAxis)GetValue(YAxisProperty);
			}
			set
			{
				SetValue(YAxisProperty, value);
			}
		}

		#endregion		

		#region Triangulated triangles data source

		Triangulator _triangulator = null;

		bool AutoTriangulated
		{
			get;
			set;
		}

		/// <summary>
		/// Tries to triangulate the points if Triangles collection is not defined.
		/// </summary>
		/// <param name="animate"></param>
		protected override void RenderSeriesOverride(bool animate)
		{
			// Auto triangulation starts only when no triangles were supplied, no earlier result is
			// held, and both columns have at least three points, the fewest that can form a
			// triangle. The AutoTriangulated flag keeps later renders from starting a second run
			// until RefreshAutoTriangulation clears it.
			if (FastItemsSource != null &&
				FastTrianglesSource == null && Triangulation == null &&
				XColumn != null && YColumn != null && XColumn.Count >= 3 && YColumn.Count >= 3 && !AutoTriangulated)
			{
				StartTriangulation();
				AutoTriangulated = true;
			}
		}

		/// <summary>
		/// Begins triangulation
		/// </summary>
		private void StartTriangulation()
		{
			// start triangulating asynchronously using the prepared columns
			_triangulator = new Triangulator(FastItemsSource.Count, XColumn, YColumn);
			// The handler is attached before TriangulateAsync so that no status report raised by
			// the run is missed.
			_triangulator.TriangulationStatusChanged += triangulator_TriangulationStatusChanged;
			_triangulator.TriangulateAsync();
		}
		/// <summary>
		/// Ends triangulation if it's running
		/// </summary>
		private void CancelTriangulation()
		{
			// This is a no-op when nothing is running, so it may be called freely, for example
			// every time a TriangleSource is assigned.
			if (_triangulator == null)
				return;

			_triangulator.Cancel();
			// Detaching the handler means a cancelled run can no longer write its result over
			// user-supplied triangles.
			_triangulator.TriangulationStatusChanged -= triangulator_TriangulationStatusChanged;
			_triangulator = null;
		}

		/// <summary>
		/// Occurs when the polygon triangulation status has changed
		/// </summary>
		public event TriangulationStatusEventHandler TriangulationStatusChanged;
		/// <summary>
		/// Status reports are forwarded to listeners as they arrive, and the series only acts on a
		/// status of 100 or more, which it treats as complete.
		/// </summary>
		private void triangulator_TriangulationStatusChanged(object sender, TriangulationStatusEventArgs args)
		{
			if (TriangulationStatusChanged != null)
				TriangulationStatusChanged(this, new TriangulationStatusEventArgs(args.CurrentStatus));

			// if triangulation is complete, use the result as the triangles source
			if (args.CurrentStatus >= 100)
			{
				// A null triangulator here means the run was cancelled or already consumed, so a
				// late completion report is ignored.
				if (_triangulator == null)
					return;

				_triangulator.TriangulationStatusChanged -= triangulator_TriangulationStatusChanged;

				// <---- write result to output
				Triangulation = _triangulator.GetResult();
				// The triangulator is cleared before the vertex columns are registered, so a
				// repeated completion report hits the null check above and cannot re-register
				// them.
				_triangulator = null;

				Synetors.IFastItemsSource trianglesSource = new Synetors.FastItemsSource()
				{
					ItemsSource = Triangulation
				};

				// Triangulator output is read through the fixed member names V1, V2 and V3, not
				// through the TriangleVertexMemberPath properties, which apply only to a user
				// TrianglesSource.
				TriangleVertexColumn1 = RegisterTriangleIntColumn(trianglesSource, "V1");
				TriangleVertexColumn2 = RegisterTriangleIntColumn(trianglesSource, "V2");
				TriangleVertexColumn3 = RegisterTriangleIntColumn(trianglesSource, "V3");

				// redraw now that we have triangles
				RenderSeries(false);
			}
		}

		/// <summary>
		/// A helper method for registering a column of intager (index) values derived from Triangles on FastItemsSource.
		/// </summary>
		/// <param name="itemsSource">An IFastItemsSource</param>
		/// <param name="memberPath">A member path to the property</param>
		protected Synetors.IFastItemColumn<int> RegisterTriangleIntColumn(Synetors.IFastItemsSource itemsSource, string memberPath)
		{
			return itemsSource.RegisterColumnInt(memberPath);
		}

		#endregion
		#region Reaction to Change


		/// <summary>
		/// Reacts to property change on the base class main thread
		/// </summary>
		/// <param name="sender">A sender</param>
		/// <param name="propertyName">A name of the property</param>
		/// <param name="oldValue">Ols value</param>
		/// <param name="newValue">New value</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				// Columns are deregistered from the old source before the new ones are registered,
				// so the old source does not keep references to this series' columns.
				case FastItemsSourcePropertyName:
					Synetors.IFastItemsSource oldSource = oldValue as Synetors.IFastItemsSource;
					if (oldSource != null)
					{
						oldSource.DeregisterColumn(XColumn);
						oldSource.DeregisterColumn(YColumn);
						XColumn = null;
						YColumn = null;
					}

					// Auto triangles are indexes into the old points, so they are dropped whenever
					// the point source changes.
					RefreshAutoTriangulation();

					if (newValue is Synetors.IFastItemsSource)
					{
						XColumn = RegisterDoubleColumn(XMemberPath);
						YColumn = RegisterDoubleColumn(YMemberPath);
					}
					RenderSeries(false);
					break;
				// Changing the X path re-registers only the X column, and the auto triangulation
				// is reset because it was built from the old coordinates.
				case XMemberPathPropertyName:
					if (FastItemsSource != null)
					{
						FastItemsSource.DeregisterColumn(XColumn);
						XColumn = RegisterDoubleColumn(XMemberPath);
					}

					RefreshAutoTriangulation();

					RenderSeries(false);
					NotifyThumbnailAppearanceChanged();
					break;
				case YMemberPathPropertyName:
					if (FastItemsSource != null)
					{
						FastItemsSource.DeregisterColumn(YColumn);
						YColumn = RegisterDoubleColumn(YMemberPath);
					}

					RefreshAutoTriangulation();

					RenderSeries(false);
					NotifyThumbnailAppearanceChanged();
					break;
				case XAxisPropertyName:
					if (oldValue != null)
						(oldValue as Axis).DeregisterSeries(this);
					if (newValue != null)
						(newValue as Axis).RegisterSeries(this);
					// UpdateRange returning false is taken to mean the axis did not redraw itself,
					// so the series renders here. The series also renders when the axis was
					// removed so that its old plot is cleared.
					if ((null != XAxis && false == XAxis.UpdateRange()) ||
						(null == newValue && null != oldValue))
						RenderSeries(false);
					NotifyThumbnailAppearanceChanged();
					break;
				case YAxisPropertyName:
					if (oldValue != null)
						(oldValue as Axis).DeregisterSeries(this);
					if (newValue != null)
						(newValue as Axis).RegisterSeries(this);
					if ((null != YAxis && false == YAxis.UpdateRange()) ||
						(null == newValue && null != oldValue))
						RenderSeries(false);
					NotifyThumbnailAppearanceChanged();
					break;

				// triangles data source
				case TrianglesSourcePropertyName:
					// Setting TrianglesSource to null drops the fast source, and
					// RefreshAutoTriangulation clears the automatic flag and earlier result, so
					// triangulation restarts on the next render.
					if (TrianglesSource == null)
					{
						RefreshAutoTriangulation();
						FastTrianglesSource = null;
					}
					else
					{
						// ensure auto triangulation ends
						CancelTriangulation();

						FastTrianglesSource = new Synetors.FastItemsSource() { ItemsSource = TrianglesSource };
					}
					break;

				case FastTrianglesSourcePropertyName:

					// Supplied triangles and auto triangles share the same three vertex columns,
					// so the old columns must be released before new ones are assigned.
					Synetors.IFastItemsSource oldSourceTri = oldValue as Synetors.IFastItemsSource;
					if (oldSourceTri != null)
					{
						oldSourceTri.DeregisterColumn(TriangleVertexColumn1);
						oldSourceTri.DeregisterColumn(TriangleVertexColumn2);
						oldSourceTri.DeregisterColumn(TriangleVertexColumn3);
						TriangleVertexColumn1 = null;
						TriangleVertexColumn2 = null;
						TriangleVertexColumn3 = null;
					}

					Synetors.IFastItemsSource newSourceTri = newValue as Synetors.IFastItemsSource;
					if(newSourceTri != null)
					{
						TriangleVertexColumn1 = RegisterTriangleIntColumn(newSourceTri, TriangleVertexMemberPath1);
						TriangleVertexColumn2 = RegisterTriangleIntColumn(newSourceTri, TriangleVertexMemberPath2);
						TriangleVertexColumn3 = RegisterTriangleIntColumn(newSourceTri, TriangleVertexMemberPath3);
					}

					RenderSeries(false);
					NotifyThumbnailAppearanceChanged();
					break;
				case TriangleVertexMemberPath1PropertyName:
					if (FastTrianglesSource != null)
					{
						FastTrianglesSource.DeregisterColumn(TriangleVertexColumn1);
						TriangleVertexColumn1 = RegisterTriangleIntColumn(FastTrianglesSource, TriangleVertexMemberPath1);
					}

					RenderSeries(false);
					NotifyThumbnailAppearanceChanged();
					break;
				case TriangleVertexMemberPath2PropertyName:
					if (FastTrianglesSource != null)
					{
						FastTrianglesSource.DeregisterColumn(TriangleVertexColumn2);
						TriangleVertexColumn2 = RegisterTriangleIntColumn(FastTrianglesSource, TriangleVertexMemberPath2);
					}

					RenderSeries(false);
					NotifyThumbnailAppearanceChanged();
					break;
				case TriangleVertexMemberPath3PropertyName:
					if (FastTrianglesSource != null)
					{
						FastTrianglesSource.DeregisterColumn(TriangleVertexColumn3);
						TriangleVertexColumn3 = RegisterTriangleIntColumn(FastTrianglesSource, TriangleVertexMemberPath3);
					}

					RenderSeries(false);
					NotifyThumbnailAppearanceChanged();
					break;
			}
		}

		/// <summary>
		/// Gets whether the series is valid to be rendered.
		/// </summary>
		/// <param name="viewportRect">A viewport rectangle</param>
		/// <param name="windowRect">A window rectangle</param>
		/// <param name="view">A current series view</param>
		/// <returns></returns>
		protected override bool ValidateSeries(Rect viewportRect, Rect windowRect, SeriesView view)
		{
			// A series with an empty column on any of the three vertex columns or either
			// coordinate column is not drawn. This also holds while auto triangulation is still
			// running.
			return
				base.ValidateSeries(viewportRect, windowRect, view) &&
				FastItemsSource != null &&
				XAxis != null && YAxis != null &&
				viewportRect.Width > 0 && viewportRect.Height > 0 &&
				TriangleVertexColumn1 != null && TriangleVertexColumn1.Count > 0 &&
				TriangleVertexColumn2 != null && TriangleVertexColumn2.Count > 0 &&
				TriangleVertexColumn3 != null && TriangleVertexColumn3.Count > 0 &&
				XColumn != null && XColumn.Count > 0 &&
				YColumn != null && YColumn.Count > 0;
		}

		/// <summary>
		/// Auto results are cleared only when no user TrianglesSource is set, so supplied triangles
		/// survive changes to the points.
		/// </summary>
		private void RefreshAutoTriangulation()
		{
			// reset automatically triangulated data if not using user-defined triangles
			if(TrianglesSource == null)
			{
				// Clearing Triangulation and AutoTriangulated together lets RenderSeriesOverride
				// start a fresh triangulation on the next render.
				CancelTriangulation();
				Triangulation = null;
				TriangleVertexColumn1 = null;
				TriangleVertexColumn2 = null;
				TriangleVertexColumn3 = null;
				AutoTriangulated = false;
			}
		}

		private IEnumerable<Triangle> Triangulation { get; set; }

		/// <summary>
		/// Invalidates axes.
		/// </summary>
		protected override void InvalidateAxes()
		{
			base.InvalidateAxes();
			if (XAxis != null)
				XAxis.RenderAxis();
			if (YAxis != null)
				YAxis.RenderAxis();
		}

		/// <summary>
		/// Calls the overridden functionality, then resets the automatic triangulation and renders the series.
		/// </summary>
		/// <param name="action">A data updated action</param>
		/// <param name="position">A position</param>
		/// <param name="count">A number of items added or removed.</param>
		/// <param name="propertyName">A member path of the changed column or String.Empty in case of the add, remove or replace actions</param>
		protected override void DataUpdatedOverride(Synetors.FastItemsSourceEventAction action, int position, int count, string propertyName)
		{
			base.DataUpdatedOverride(action, position, count, propertyName);

			// Any data change, including an edit to a single value, invalidates the auto
			// triangles, so the whole point set is triangulated again.
			RefreshAutoTriangulation();

			RenderSeries(false);
		}

		/// <summary>
		/// Gets the range on a corresponding column based on the specified axis
		/// </summary>
		/// <param name="axis">A corresponding axis</param>
		/// <returns>A minimum and a maximum values on the axis</returns>
		protected override AxisRange GetRange(Axis axis)
		{
			// When the same axis is both XAxis and YAxis, the X column's range wins. A null return
			// tells the axis that this series contributes no range.
			if (axis != null && axis == XAxis && XColumn != null)
				return new AxisRange(XColumn.Minimum, XColumn.Maximum);
			if (axis != null && axis == YAxis && YColumn != null)
				return new AxisRange(YColumn.Minimum, YColumn.Maximum);
			return null;
		}
		/// <summary>
		/// Renders the series when the window rectangle changes.
		/// </summary>
		/// <param name="oldWindowRect">A previous window rectangle</param>
		/// <param name="newWindowRect">A new window rectangle</param>		
		protected override void WindowRectChangedOverride(Rect oldWindowRect, Rect newWindowRect)
		{
			RenderSeries(false);
		}

		/// <summary>
		/// Renders the series when the viewport rectangle changes.
		/// </summary>
		/// <param name="oldViewportRect">A previous viewport rectangle.</param>
		/// <param name="newViewportRect">A new viewport rectangle</param>
		protected override void ViewportRectChangedOverride(Rect oldViewportRect, Rect newViewportRect)
		{
			RenderSeries(false);
		}
		#endregion
		#region Triangles Data Source (assuming points are indexed already by the data)

		/// <summary>
		/// Sets and gets triangles data source
		/// </summary>
		public IEnumerable TrianglesSource
		{
			get { return (IEnumerable)GetValue(TrianglesSourceProperty); }
			set { SetValue(TrianglesSourceProperty, value); }
		}

		const string TrianglesSourcePropertyName = "TrianglesSource";
		/// <summary>
		/// The identifies the TrianglesSource dependency property.
		/// </summary>
		public static readonly DependencyProperty TrianglesSourceProperty = DependencyProperty.Register(TrianglesSourcePropertyName, typeof(IEnumerable), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			((XYTriangulatingSeries)sender).RaisePropertyChanged(TrianglesSourcePropertyName, e.OldValue, e.NewValue);
		}));

		const string FastTrianglesSourcePropertyName = "FastTrianglesSource";
		/// <summary>
		/// The identifies the FastTrianglesSource dependency property.
		/// </summary>
		protected internal static readonly DependencyProperty FastTrianglesSourceProperty = DependencyProperty.Register(FastTrianglesSourcePropertyName, typeof(Synetors.IFastItemsSource), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			((XYTriangulatingSeries)sender).RaisePropertyChanged(FastTrianglesSourcePropertyName, e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Sets and gets the fast items source for the series.
		/// </summary>
		protected internal Synetors.IFastItemsSource FastTrianglesSource
		{
			get { return (Synetors.IFastItemsSource)GetValue(FastTrianglesSourceProperty); }
			set { SetValue(FastTrianglesSourceProperty, value); }
		}
		#endregion
		#region Triangles member paths (any data source alllowed)

		const string TriangleVertexMemberPath1PropertyName = "TriangleVertexMemberPath1";
		/// <summary>
		/// The identifies the TriangleVertexMemberPath1 dependency property.
		/// </summary>
		public static readonly DependencyProperty TriangleVertexMemberPath1Property = DependencyProperty.Register(TriangleVertexMemberPath1PropertyName, typeof(string), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			((XYTriangulatingSeries)sender).RaisePropertyChanged(TriangleVertexMemberPath1PropertyName, e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Gets or sets the MemberPath of the Triangles.V1 Triangle.VertexIndex[0] in source.
		/// </summary>
		public string TriangleVertexMemberPath1
		{
			get
			{
				return (string)GetValue(TriangleVertexMemberPath1Property);
			}
			set
			{
				SetValue(TriangleVertexMemberPath1Property, value);
			}
		}

		const string TriangleVertexMemberPath2PropertyName = "TriangleVertexMemberPath2";
		/// <summary>
		/// The identifies the TriangleVertexMemberPath2 dependency property.
		/// </summary>
		public static readonly DependencyProperty TriangleVertexMemberPath2Property = DependencyProperty.Register(TriangleVertexMemberPath2PropertyName, typeof(string), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			((XYTriangulatingSeries)sender).RaisePropertyChanged(TriangleVertexMemberPath2PropertyName, e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Gets or sets the MemberPath of the Triangles.V2 Triangle.VertexIndex[1] in source.
		/// </summary>
		public string TriangleVertexMemberPath2
		{
			get
			{
				return (string)GetValue(TriangleVertexMemberPath2Property);
			}
			set
			{
				SetValue(TriangleVertexMemberPath2Property, value);
			}
		}

		const string TriangleVertexMemberPath3PropertyName = "TriangleVertexMemberPath3";
		/// <summary>
		/// The identifies the TriangleVertexMemberPath3 dependency property.
		/// </summary>
		public static readonly DependencyProperty TriangleVertexMemberPath3Property = DependencyProperty.Register(TriangleVertexMemberPath3PropertyName, typeof(string), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			((XYTriangulatingSeries)sender).RaisePropertyChanged(TriangleVertexMemberPath3PropertyName, e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Gets or sets the MemberPath of the Triangles.V3 Triangle.VertexIndex[2] in source.
		/// </summary>
		public string TriangleVertexMemberPath3
		{
			get
			{
				return (string)GetValue(TriangleVertexMemberPath3Property);
			}
			set
			{
				SetValue(TriangleVertexMemberPath3Property, value);
			}
		}


		const string TriangleVertexColumn1PropertyName = "TriangleVertexColumn1";
		Synetors.IFastItemColumn<int> _TriangleVertexColumn1;
		/// <summary>
		/// Prepared column of indexes of the first vertex of the triangles
		/// </summary>
		protected Synetors.IFastItemColumn<int> TriangleVertexColumn1
		{
			get
			{
				return this._TriangleVertexColumn1;
			}
			private set
			{
				if (TriangleVertexColumn1 != value)
				{
					var oldValue = TriangleVertexColumn1;
					this._TriangleVertexColumn1 = value;
					RaisePropertyChanged(TriangleVertexColumn1PropertyName, oldValue, TriangleVertexColumn1);
				}
			}
		}

		const string TriangleVertexColumn2PropertyName = "TriangleVertexColumn2";
		Synetors.IFastItemColumn<int> _TriangleVertexColumn2;
		/// <summary>
		/// Prepared column of indexes of the second vertex of the triangles
		/// </summary>
		protected Synetors.IFastItemColumn<int> TriangleVertexColumn2
		{
			get
			{
				return this._TriangleVertexColumn2;
			}
			private set
			{
				if (TriangleVertexColumn2 != value)
				{
					var oldValue = TriangleVertexColumn2;
					this._TriangleVertexColumn2 = value;
					RaisePropertyChanged(TriangleVertexColumn2PropertyName, oldValue, TriangleVertexColumn2);
				}
			}
		}

		const string TriangleVertexColumn3PropertyName = "TriangleVertexColumn3";
		Synetors.IFastItemColumn<int> _TriangleVertexColumn3;
		/// <summary>
		/// Prepared column of indexes of the third vertex of the triangles
		/// </summary>
		protected Synetors.IFastItemColumn<int> TriangleVertexColumn3
		{
			get
			{
				return this._TriangleVertexColumn3;
			}
			private set
			{
				if (TriangleVertexColumn3 != value)
				{
					var oldValue = TriangleVertexColumn3;
					this._TriangleVertexColumn3 = value;
					RaisePropertyChanged(TriangleVertexColumn3PropertyName, oldValue, TriangleVertexColumn3);
				}
			}
		}

		#endregion
	}
}
