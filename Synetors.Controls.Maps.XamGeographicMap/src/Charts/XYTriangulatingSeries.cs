using System.Collections.Generic;
using System.Windows;
using System.Collections;
using Synetors.Controls;
using System;
using System.ComponentModel.Design;

#pragma warning disable Synetors0001
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents an abstract base class for series that use the triangulation method on two properties from the item's values.
    /// </summary>
    /// <remarks>
    /// The triangulated series uses the triangulation method on an array of x values and an array of y values
    /// in order to create a mesh of triangles from the pair of X-Y values.
    /// </remarks>
    public abstract class XYTriangulatingSeries : Series
    {
        /// <summary>
        /// The values of these names must match the strings compared in PropertyUpdatedOverride.
        /// Renaming one without the other silently stops that case from running.
        /// </summary>
        private const string XMemberPathPropertyName = "XMemberPath";

        private const string YMemberPathPropertyName = "YMemberPath";

        private const string XColumnPropertyName = "XColumn";

        private const string YColumnPropertyName = "YColumn";

        internal const string XAxisPropertyName = "XAxis";

        internal const string YAxisPropertyName = "YAxis";

        private const string TrianglesSourcePropertyName = "TrianglesSource";

        private const string FastTrianglesSourcePropertyName = "FastTrianglesSource";

        private const string TriangleVertexMemberPath1PropertyName = "TriangleVertexMemberPath1";

        private const string TriangleVertexMemberPath2PropertyName = "TriangleVertexMemberPath2";

        private const string TriangleVertexMemberPath3PropertyName = "TriangleVertexMemberPath3";

        private const string TriangleVertexColumn1PropertyName = "TriangleVertexColumn1";

        private const string TriangleVertexColumn2PropertyName = "TriangleVertexColumn2";

        private const string TriangleVertexColumn3PropertyName = "TriangleVertexColumn3";

        /// <summary>
        /// Identifies the <see cref="XMemberPath"/> dependency property.
        /// </summary>
        /// <remarks>
        /// When the XAxis and YAxis are both ValueAxisBase-derived Axes, this property is used to 
        /// describe a member or column in the data source models containing the X value.
        /// </remarks>
        /// <seealso cref="XMemberPath"/>
        public static readonly DependencyProperty XMemberPathProperty = DependencyProperty.Register("XMemberPath", typeof(string), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((XYTriangulatingSeries)sender).RaisePropertyChanged("XMemberPath", e.OldValue, e.NewValue);

        }));

        /// <summary>
        /// Identifies the <see cref="YMemberPath"/> dependency property.
        /// </summary>
        /// <remarks>
        /// When the XAxis and YAxis are both ValueAxisBase-derived Axes, this property is used to 
        /// describe a member or column in the data source models containing the Y value.
        /// </remarks>
        /// <seealso cref="YMemberPath"/>
        public static readonly DependencyProperty YMemberPathProperty = DependencyProperty.Register("YMemberPath", typeof(string), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((XYTriangulatingSeries)sender).RaisePropertyChanged("YMemberPath", e.OldValue, e.NewValue);

        }));

        /// <summary>
        /// Gets or sets the member or column path containing the X value.
        /// </summary>
        /// <remarks>
        /// When the XAxis and YAxis are both ValueAxisBase-derived Axes, this property is used to 
        /// describe a member or column in the data source models containing the X value.
        /// </remarks>
        /// <seealso cref="XMemberPathProperty"/>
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

        /// <summary>
        /// Gets or sets the member or column path containing the Y value.
        /// </summary>
        /// <remarks>
        /// When the XAxis and YAxis are both ValueAxisBase-derived Axes, this property is used to 
        /// describe a member or column in the data source models containing the Y value.
        /// </remarks>
        /// <seealso cref="YMemberPathProperty"/>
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

        private IFastItemColumn<double> _XColumn;

        /// <summary>
        /// Gets the <see cref="IFastItemColumn"/> that is satisfied by the <see cref="ItemsSource"/> collection, 
        /// and the <see cref="XMemberPath"/> property, if they are both set.
        /// </summary>
        /// <remarks>
        /// When the XAxis and YAxis are both ValueAxisBase-derived Axes, this property is used as 
        /// the mechanism for accessing the X data of a series.
        /// </remarks>
        /// <seealso cref="XAxis"/>
        protected IFastItemColumn<double> XColumn
        {
            get
            {
                return _XColumn;
            }
            private set
            {
                // The change notification is raised only when a different column instance is set.
                // Assigning the same column, or null twice, raises nothing.
                if (XColumn != value)
                {
                    object oldValue = XColumn;
                    _XColumn = value;
                    RaisePropertyChanged(XColumnPropertyName, oldValue, XColumn);
                }
            }
        }

        private IFastItemColumn<double> _YColumn;

        /// <summary>
        /// Gets the <see cref="IFastItemColumn"/> that is satisfied by the <see cref="ItemsSource"/> collection, 
        /// and the <see cref="YMemberPath"/> property, if they are both set.
        /// </summary>
        /// <remarks>
        /// When the XAxis and YAxis are both ValueAxisBase-derived Axes, this property is used as 
        /// the mechanism for accessing the Y data of a series.
        /// </remarks>
        /// <seealso cref="YAxis"/>
        protected IFastItemColumn<double> YColumn
        {
            get
            {
                return _YColumn;
            }
            private set
            {
                // The change notification is raised only when a different column instance is set.
                if (YColumn != value)
                {
                    object oldValue = YColumn;
                    _YColumn = value;
                    RaisePropertyChanged(YColumnPropertyName, oldValue, YColumn);
                }
            }
        }

        /// <summary>
        /// Identifies the <see cref="XAxis"/> dependency property.
        /// </summary>
        /// <seealso cref="XAxis"/>
        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(XAxisPropertyName, typeof(NumericXAxis), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((XYTriangulatingSeries)sender).RaisePropertyChanged(XAxisPropertyName, e.OldValue, e.NewValue);

        }));

        /// <summary>
        /// Identifies the <see cref="YAxis"/> dependency property.
        /// </summary>
        /// <seealso cref="YAxis"/>
        public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register(YAxisPropertyName, typeof(NumericYAxis), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((XYTriangulatingSeries)sender).RaisePropertyChanged(YAxisPropertyName, e.OldValue, e.NewValue);

        }));

        /// <summary>
        /// Gets or sets the XAxis to align this series with.
        /// </summary>
        /// <seealso cref="XAxisProperty"/>
        /// <seealso cref="XColumn"/>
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

        /// <summary>
        /// Gets or sets the YAxis to align this series with.
        /// </summary>
        /// <seealso cref="YAxisProperty"/>
        /// <seealso cref="YColumn"/>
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

        /// <summary>
        /// True from the start of an automatic triangulation until the next reset. It is
        /// independent of whether the run has finished.
        /// </summary>
        private bool AutoTriangulated
        {
            get;
            set;
        }

        /// <summary>
        /// Renders the series, starting the automatic triangulation when it is needed.
        /// </summary>
        protected override void RenderSeriesOverride(bool animate)
        {
            // Auto-triangulation starts only when no user triangle source exists, no result is
            // held yet, both columns have at least 3 values (the fewest that can form a triangle)
            // and no run has begun since the last reset. With 2 points nothing starts and
            // ValidateSeries keeps the series unrendered.
            if (FastItemsSource != null &&
                FastTrianglesSource == null &&
                Triangulation == null &&
                XColumn != null && YColumn != null &&
                XColumn.Count >= 3 && YColumn.Count >= 3 && AutoTriangulated == false)
            {
                StartTriangulation();
                // The flag is set right after the asynchronous start so that renders during the
                // run don't start a second Triangulator. It is cleared only by
                // RefreshAutoTriangulation.
                AutoTriangulated = true;
            }
        }

        /// <summary>
        /// Method that starts the triangulation calculation asynchronously.
        /// </summary>
        private void StartTriangulation()
        {
            // The point count and both columns are captured at start. Data changes after this
            // point are not seen by this run.
            _triangulator = new Triangulator(this.FastItemsSource.Count, this.XColumn, this.YColumn);
            _triangulator.TriangulationStatusChanged += new TriangulationStatusEventHandler(triangulator_TriangulationStatusChanged);
            _triangulator.TriangulateAsync();            
        }

        /// <summary>
        /// Method that cancels the triangulation calculation.
        /// </summary>
        private void CancelTriangulation()
        {
            // Calling this with no run in progress does nothing, so it can be called freely.
            if (_triangulator == null)
            {
                return;
            }

            // After cancelling, the handler is detached and the field cleared. A status raised
            // later is then ignored, both by the detached handler and by the null check in the
            // handler.
            _triangulator.Cancel();
            _triangulator.TriangulationStatusChanged -= new TriangulationStatusEventHandler(triangulator_TriangulationStatusChanged);
            _triangulator = null;
        }

        /// <summary>
        /// Event that fires to report on progress of the triangulation calculation.
        /// </summary>
        public event TriangulationStatusEventHandler TriangulationStatusChanged;

        /// <summary>
        /// Store reference to Triangulator so we can use it to cancel the recalculation. 
        /// </summary>
        private Triangulator _triangulator;

        /// <summary>
        /// Method that is responsible for triggering a re-render when the Triangulation is finished,
        /// reading the data and finalizing the triangulation source collections from it.
        /// </summary>
        /// <param name="sender">The Triangulator (or array of Triangles) that triggered this event.</param>
        /// <param name="args">The arguments for when the triangulation status (percent done) has changed.</param>
        private void triangulator_TriangulationStatusChanged(object sender, TriangulationStatusEventArgs args)
        {
            // Progress is re-raised with this series as sender, so listeners never see the
            // Triangulator. It is forwarded for every status, including the final one, before
            // completion is handled.
            if (TriangulationStatusChanged != null)
            {
                TriangulationStatusChanged(this, new TriangulationStatusEventArgs(args.CurrentStatus));
            }
            int triangulationStatus = args.CurrentStatus;
            // Only a status of 100 or more counts as finished. Lower values are progress reports
            // only.
            if (triangulationStatus >= 100)
            {
                // A completion can arrive after CancelTriangulation or a later finish has already
                // cleared the field. That late result is dropped, so it can't overwrite the
                // current state.
                if (_triangulator == null)
                {
                    return;
                }

                // The handler is detached before the result is read, so a repeated completion
                // status from the same Triangulator has no effect.
                _triangulator.TriangulationStatusChanged -= new TriangulationStatusEventHandler(triangulator_TriangulationStatusChanged);
                Triangulation = _triangulator.GetResult();
                _triangulator = null;

                // The result is wrapped in a local FastItemsSource, not in FastTrianglesSource.
                // This keeps the user triangle path and its handlers out of the automatic path,
                // and leaves the RenderSeriesOverride check for a null FastTrianglesSource true.
                FastItemsSource triangleSource = new FastItemsSource
                {
                    ItemsSource = this.Triangulation
                };

                // The fixed member names V1, V2 and V3 are used here. TriangleVertexMemberPath1-3
                // apply only to a user-supplied TrianglesSource.
                TriangleVertexColumn1 = RegisterTriangleIntColumn(triangleSource, "V1");
                TriangleVertexColumn2 = RegisterTriangleIntColumn(triangleSource, "V2");
                TriangleVertexColumn3 = RegisterTriangleIntColumn(triangleSource, "V3");

                // Re-rendering is needed because the vertex columns only now exist. Until then
                // ValidateSeries returned false and nothing was drawn.
                RenderSeries(false);                
            }
        }

        /// <summary>
        /// Method responsible for constructing the vertex column from the respective member path.
        /// </summary>
        /// <param name="itemsSource"></param>
        /// <param name="memberPath"></param>
        /// <returns></returns>
        protected IFastItemColumn<int> RegisterTriangleIntColumn(FastItemsSource itemsSource, string memberPath)
        {
            return itemsSource.RegisterColumnInt(memberPath);
        }



        /// <summary>
        /// Called when a property has been updated.
        /// </summary>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            switch (propertyName)
            {
                case "FastItemsSource":
                    {
                        // Columns are deregistered from the old source before the references are
                        // dropped, so the old source does not keep them.
                        FastItemsSource osr = oldValue as FastItemsSource;
                        if (osr != null)
                        {
                            osr.DeregisterColumn(this.XColumn);
                            osr.DeregisterColumn(this.YColumn);

                            this.XColumn = null;
                            this.YColumn = null;
                        }

                        // This runs between dropping the old columns and registering the new ones.
                        // Any automatic mesh built from the old points is discarded, so the next
                        // render triangulates the new data.
                        RefreshAutoTriangulation();

                        FastItemsSource nsr = newValue as FastItemsSource;
                        // Setting XColumn and YColumn raises their own change notifications. These
                        // reach this method but match no case here.
                        if (nsr != null)
                        {
                            this.XColumn = RegisterDoubleColumn(XMemberPath);
                            this.YColumn = RegisterDoubleColumn(YMemberPath);
                        }

                        // The render runs even when the new source is null. ValidateSeries then
                        // fails and the series shows nothing.
                        this.RenderSeries(false);
                        break;
                    }
                case XMemberPathPropertyName:
                    {
                        // Without an items source there is nothing to register against. The column
                        // is registered when FastItemsSource is next set.
                        if (this.FastItemsSource != null)
                        {
                            this.FastItemsSource.DeregisterColumn(this.XColumn);
                            this.XColumn = RegisterDoubleColumn(XMemberPath);
                        }

                        // A new X member means the old mesh was built from other values, so the
                        // automatic triangulation is reset.
                        RefreshAutoTriangulation();

                        this.RenderSeries(false);

                        break;
                    }
                case YMemberPathPropertyName:
                    {
                        if (this.FastItemsSource != null)
                        {
                            this.FastItemsSource.DeregisterColumn(this.YColumn);
                            this.YColumn = RegisterDoubleColumn(YMemberPath);
                        }

                        // A new Y member means the old mesh was built from other values, so the
                        // automatic triangulation is reset.
                        RefreshAutoTriangulation();

                        this.RenderSeries(false);

                        break;
                    }
                case XAxisPropertyName:
                    {
                        // The old axis is deregistered before the new one is registered, so the
                        // series is never tied to both axes at once.
                        if (oldValue != null)
                        {
                            (oldValue as Axis).DeregisterSeries(this);
                        }
                        if (newValue != null)
                        {
                            (newValue as Axis).RegisterSeries(this);
                        }
                        // The series renders itself only when UpdateRange reports false, or when
                        // the axis was removed. Otherwise no render is requested here.
                        if ((this.XAxis != null && !this.XAxis.UpdateRange()) || (newValue == null && oldValue != null))
                        {
                            this.RenderSeries(false);
                        }

                        break;
                    }
                case YAxisPropertyName:
                    {
                        if (oldValue != null)
                        {
                            (oldValue as Axis).DeregisterSeries(this);
                        }
                        if (newValue != null)
                        {
                            (newValue as Axis).RegisterSeries(this);
                        }
                        // This uses the same rule as for the X axis: render when UpdateRange
                        // reports false or when the axis was removed.
                        if ((this.YAxis != null && !this.YAxis.UpdateRange()) || (newValue == null && oldValue != null))
                        {
                            this.RenderSeries(false);
                        }

                        break;
                    }
                case TrianglesSourcePropertyName:
                    {
                        // A user mesh replaces any automatic run, so a background Triangulator
                        // still running is cancelled first.
                        if (TrianglesSource != null)
                        {
                            this.CancelTriangulation();
                            // Setting FastTrianglesSource triggers its own case below, which
                            // registers the vertex columns.
                            FastTrianglesSource = new FastItemsSource { ItemsSource = this.TrianglesSource };
                        }
                        else
                        {
                            // Clearing this also clears the user vertex columns through the
                            // FastTrianglesSource case. The automatic path can then run again once
                            // the flag is reset.
                            FastTrianglesSource = null;
                        }
                        break;
                    }
                case FastTrianglesSourcePropertyName:
                    {

                        // Only columns registered on the old user source are deregistered here.
                        // Columns built from an automatic result belong to its local source and
                        // are simply replaced.
                        FastItemsSource tsr = oldValue as FastItemsSource;
                        if (tsr != null)
                        {
                            tsr.DeregisterColumn(this.TriangleVertexColumn1);
                            tsr.DeregisterColumn(this.TriangleVertexColumn2);
                            tsr.DeregisterColumn(this.TriangleVertexColumn3);

                            this.TriangleVertexColumn1 = null;
                            this.TriangleVertexColumn2 = null;
                            this.TriangleVertexColumn3 = null;
                        }

                        FastItemsSource tnr = newValue as FastItemsSource;
                        if (tnr != null)
                        {
                            // Each vertex column reads an integer index into XColumn and YColumn,
                            // taken from the member named by TriangleVertexMemberPath1-3.
                            this.TriangleVertexColumn1 = RegisterTriangleIntColumn(tnr, TriangleVertexMemberPath1);
                            this.TriangleVertexColumn2 = RegisterTriangleIntColumn(tnr, TriangleVertexMemberPath2);
                            this.TriangleVertexColumn3 = RegisterTriangleIntColumn(tnr, TriangleVertexMemberPath3);
                        }

                        this.RenderSeries(false);
                        break;
                    }
                case TriangleVertexMemberPath1PropertyName:
                    {
                        // If there is no triangle source yet, the path is stored and used when
                        // FastTrianglesSource is next set.
                        if (this.FastTrianglesSource != null)
                        {
                            this.FastTrianglesSource.DeregisterColumn(this.TriangleVertexColumn1);
                            this.TriangleVertexColumn1 = RegisterTriangleIntColumn(this.FastTrianglesSource, TriangleVertexMemberPath1);
                        }

                        this.RenderSeries(false);

                        break;
                    }
                case TriangleVertexMemberPath2PropertyName:
                    {
                        if (this.FastTrianglesSource != null)
                        {
                            this.FastTrianglesSource.DeregisterColumn(this.TriangleVertexColumn2);
                            this.TriangleVertexColumn2 = RegisterTriangleIntColumn(this.FastTrianglesSource, TriangleVertexMemberPath2);
                        }

                        this.RenderSeries(false);

                        break;
                    }
                case TriangleVertexMemberPath3PropertyName:
                    {
                        if (this.FastTrianglesSource != null)
                        {
                            this.FastTrianglesSource.DeregisterColumn(this.TriangleVertexColumn3);
                            this.TriangleVertexColumn3 = RegisterTriangleIntColumn(this.FastTrianglesSource, TriangleVertexMemberPath3);
                        }

                        this.RenderSeries(false);

                        break;
                    }
            }
        }

        /// <summary>
        /// Validates the series state.
        /// </summary>
        /// <returns>true if the series can be rendered, false otherwise.</returns>
        protected override bool ValidateSeries(Rect viewportRect, Rect windowRect, SeriesView view)
        {
            bool baseResult = base.ValidateSeries(viewportRect, windowRect, view);
            if (baseResult == false)
            {
                return false;
            }

            // Rendering needs both axes, a viewport with positive width and height, and non-empty
            // point and vertex columns. A series whose triangulation has not finished fails here
            // and draws nothing.
            if (this.FastItemsSource == null ||
                XAxis == null ||
                YAxis == null ||
                viewportRect.Width <= 0 || viewportRect.Height <= 0 ||
                TriangleVertexColumn1 == null || TriangleVertexColumn1.Count <= 0 ||
                TriangleVertexColumn2 == null || TriangleVertexColumn2.Count <= 0 ||
                TriangleVertexColumn3 == null || TriangleVertexColumn3.Count <= 0 ||
                XColumn == null || XColumn.Count <= 0 ||
                YColumn == null || YColumn.Count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the triangulated arrays when needed.
        /// </summary>
        private void RefreshAutoTriangulation()
        {
            // A user-supplied TrianglesSource is never reset here, so data or member changes keep
            // the user mesh. Otherwise the result and vertex columns are cleared and the flag
            // reset, so the next render triangulates again.
            if (TrianglesSource == null)
            {
                this.CancelTriangulation();
                Triangulation = null;
                TriangleVertexColumn1 = null;
                TriangleVertexColumn2 = null;
                TriangleVertexColumn3 = null;
                AutoTriangulated = false;
            }
        }

        /// <summary>
        /// This represents the result from the Triangulator in the FastItemsSource column 
        /// format for rendering to the triangle vertices.
        /// </summary>
        private IEnumerable<Triangle> Triangulation
        {
            get;
            set;
        }

        /// <summary>
        /// Invalidates the axes and conditionally re-renders them.
        /// </summary>
        protected override void InvalidateAxes()
        {
            // Both axes are redrawn after the base work, and each only when it is set.
            base.InvalidateAxes();

            if (this.XAxis != null)
            {
                this.XAxis.RenderAxis();
            }
            if (this.YAxis != null)
            {
                this.YAxis.RenderAxis();
            }
        }

        /// <summary>
        /// Called as a result of changes in the data source.
        /// </summary>
        protected override void DataUpdatedOverride(FastItemsSourceEventAction action, int position, int count, string propertyName)
        {
            // Any change to the items, of any kind and size, invalidates the automatic mesh. Even
            // a single edited value causes a full re-triangulation on the next render.
            base.DataUpdatedOverride(action, position, count, propertyName);

            RefreshAutoTriangulation();

            RenderSeries(false);
        }

        /// <summary>
        /// Gets the range for a given axis.
        /// </summary>
        protected override AxisRange GetRange(Axis axis)
        {
            // Each axis gets the minimum and maximum of its own column. For example, X values 2, 5
            // and 9 give a range of 2 to 9. An unrelated axis, or a missing column, gives null.
            if (axis != null && axis == XAxis && XColumn != null)
            {
                return new AxisRange(XColumn.Minimum, XColumn.Maximum);
            }
            if (axis != null && axis == YAxis && YColumn != null)
            {
                return new AxisRange(YColumn.Minimum, YColumn.Maximum);
            }
            return null;
        }

        /// <summary>
        /// Called when the window rect has changed.
        /// </summary>
        protected override void WindowRectChangedOverride(Rect oldWindowRect, Rect newWindowRect)
        {
            // Any change to the window makes the triangles render again at the new positions.
            this.RenderSeries(false);
        }

        /// <summary>
        /// Called when the viewport rect has changed.
        /// </summary>
        protected override void ViewportRectChangedOverride(Rect oldViewportRect, Rect newViewportRect)
        {
            // Any change to the viewport makes the triangles render again at the new size.
            this.RenderSeries(false);
        }

        /// <summary>
        /// Identifies the <see cref="TrianglesSource"/> property.
        /// </summary>
        public static readonly DependencyProperty TrianglesSourceProperty = DependencyProperty.Register(TrianglesSourcePropertyName, typeof(IEnumerable), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((XYTriangulatingSeries)sender).RaisePropertyChanged(TrianglesSourcePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Gets or sets a collection of XYTriangulatingTriangle items that represent the fixed TrianglesSource instead of using the ItemsSource + Vertex MemberPath's. 
        /// This is of the form V1, V2, V3 that represent the indexes to each vertice.
        /// </summary>
        /// <remarks>
        /// This is an advanced property meant for more custom mesh, such as 3d surface graphs with many thousands of data points or specific scenarios that require a custom mesh.
        /// Please see the examples on our website for sample code with this property.
        /// </remarks>
        /// <seealso cref="TrianglesSourceProperty"/>
        public IEnumerable TrianglesSource
        {
            get
            {
                return (IEnumerable)GetValue(TrianglesSourceProperty);
            }
            set
            {
                SetValue(TrianglesSourceProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="FastTrianglesSource"/> property.
        /// </summary>        
        protected internal static readonly DependencyProperty FastTrianglesSourceProperty =
               DependencyProperty.Register("FastTrianglesSource", typeof(FastItemsSource), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((XYTriangulatingSeries)sender).RaisePropertyChanged("FastTrianglesSource", e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Gets or sets a FastItemsSource instance containing fixed collection of XYTriangulatingTriangle items that represent the TrianglesSource column format for the triangle vertices.
        /// </summary>
        protected internal FastItemsSource FastTrianglesSource
        {
            get
            {
                return (FastItemsSource)GetValue(FastTrianglesSourceProperty);
            }
            set
            {
                SetValue(FastTrianglesSourceProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="TriangleVertexMemberPath1"/> property.
        /// </summary>
        public static readonly DependencyProperty TriangleVertexMemberPath1Property = DependencyProperty.Register("TriangleVertexMemberPath1", typeof(string), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((XYTriangulatingSeries)sender).RaisePropertyChanged("TriangleVertexMemberPath1", e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Gets or sets the member or column path containing the 1st point of the XYTriangulatingTriangle used to render those vertices.
        /// </summary>
        /// <seealso cref="TriangleVertexMemberPath1Property"/>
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

        /// <summary>
        /// Identifies the <see cref="TriangleVertexMemberPath2"/> property.
        /// </summary>
        public static readonly DependencyProperty TriangleVertexMemberPath2Property = DependencyProperty.Register("TriangleVertexMemberPath2", typeof(string), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as XYTriangulatingSeries).RaisePropertyChanged("TriangleVertexMemberPath2", e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Gets or sets the member or column path containing the 2nd point of the XYTriangulatingTriangle used to render those vertices.
        /// </summary>
        /// <seealso cref="TriangleVertexMemberPath2Property"/>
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

        /// <summary>
        /// Identifies the <see cref="TriangleVertexMemberPath3"/> property.
        /// </summary>
        public static readonly DependencyProperty TriangleVertexMemberPath3Property = DependencyProperty.Register("TriangleVertexMemberPath3", typeof(string), typeof(XYTriangulatingSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((XYTriangulatingSeries)sender).RaisePropertyChanged("TriangleVertexMemberPath3", e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Gets or sets the member or column path containing the 3rd point of the XYTriangulatingTriangle used to render those vertices.
        /// </summary>
        /// <seealso cref="TriangleVertexMemberPath3Property"/>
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

        private IFastItemColumn<int> _TriangleVertexColumn1;

        /// <summary>
        /// Gets the <see cref="IFastItemColumn"/> that is satisfied by itemsSource collection, 
        /// and the <see cref="TriangleVertexMemberPath1"/> property, if they are both set.
        /// </summary>
        protected IFastItemColumn<int> TriangleVertexColumn1
        {
            get
            {
                return _TriangleVertexColumn1;
            }
            private set
            {
                // The change notification is raised only when the column instance actually
                // changes.
                if (TriangleVertexColumn1 != value)
                {
                    object oldValue = TriangleVertexColumn1;
                    _TriangleVertexColumn1 = value;
                    RaisePropertyChanged(TriangleVertexColumn1PropertyName, oldValue, TriangleVertexColumn1);
                }
            }
        }

        private IFastItemColumn<int> _TriangleVertexColumn2;

        /// <summary>
        /// Gets the <see cref="IFastItemColumn"/> that is satisfied by itemsSource collection, 
        /// and the <see cref="TriangleVertexMemberPath2"/> property, if they are both set.
        /// </summary>
        protected IFastItemColumn<int> TriangleVertexColumn2
        {
            get
            {
                return _TriangleVertexColumn2;
            }
            private set
            {
                if (TriangleVertexColumn2 != value)
                {
                    object oldValue = TriangleVertexColumn2;
                    _TriangleVertexColumn2 = value;
                    RaisePropertyChanged(TriangleVertexColumn2PropertyName, oldValue, TriangleVertexColumn2);
                }
            }
        }

        private IFastItemColumn<int> _TriangleVertexColumn3;

        /// <summary>
        /// Gets the <see cref="IFastItemColumn"/> that is satisfied by itemsSource collection, 
        /// and the <see cref="TriangleVertexMemberPath3"/> property, if they are both set.
        /// </summary>
        protected IFastItemColumn<int> TriangleVertexColumn3
        {
            get
            {
                return _TriangleVertexColumn3;
            }
            private set
            {
                if (TriangleVertexColumn3 != value)
                {
                    object oldValue = TriangleVertexColumn3;
                    _TriangleVertexColumn3 = value;
                    RaisePropertyChanged(TriangleVertexColumn3PropertyName, oldValue, TriangleVertexColumn3);
                }
            }
        }
    }
}
