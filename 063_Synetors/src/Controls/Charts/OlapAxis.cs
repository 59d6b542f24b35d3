/*
 * Turns an OLAP view model's query result into chart series and a set of axis labels. When the
 * data source, the axis source or the series viewer changes, or the data source reports a new
 * result, the axis runs ArrangeLayoutInternal. That method reinitialises the label provider,
 * rebuilds one category series per non-total tuple of the opposite result axis, sets the label
 * panel's breadth count, and renders. Each series gets one OlapAxisCell per label, taken from the
 * matching result cell. Label controls come from a pool whose callbacks add them to, show, hide
 * and detach them from the axis label panel. The OlapLabelPanel subclasses measure and place those
 * controls in rows and columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts.Util;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using Synetors.Olap;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows.Threading;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Base axis that links an IOlapViewModel to the series of its SeriesViewer. Subclasses supply
    /// the category axis setup, the series type and its initialisation, and the category mode
    /// update used by BuildSeries.
    /// </summary>
    public abstract class OlapAxis : Axis
    {
        internal const string LabelStylePropertyName = "OlapLabelStyle";
        private const string CategoryModePropertyName = "CategoryMode";
        /// <summary>
        /// Names of the series this axis added or reused in the last build. They are the only
        /// series that RemovePreviousAxes takes out of the viewer before the next build.
        /// </summary>
        List<string> _previousSeriesNames;
        OlapLabelProvider _labelProvider;
        private CategoryMode _categoryMode;

        protected OlapAxis()
        {
            // The pool gets callbacks from this axis to create, show, hide and detach label
            // controls. A label's look therefore follows LabelStyle, and its parent is the axis
            // LabelPanel.
            this.LabelControls = new Pool<OlapLabelControl>()
            {
                Create = this.OlapLabelControlCreate,
                Activate = this.OlapLabelControlActivate,
                Disactivate = this.OlapLabelControlDisactivate,
                Destroy = this.OlapLabelControlDestroy
            };
            this._labelProvider = new OlapLabelProvider() { OlapAxis = this };
            this._previousSeriesNames = new List<string>();
            // Listens to its own change notifications so a new SeriesViewer starts a layout pass;
            // see OlapAxis_PropertyChanged.
            this.PropertyChanged += OlapAxis_PropertyChanged;
        }

        #region DataSource

        public IOlapViewModel DataSource
        {
            get { return (IOlapViewModel)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(IOlapViewModel), typeof(OlapAxis), new PropertyMetadata(DataSourceChanged));

        /// <summary>
        /// Moves the ResultChanged subscription from the old model to the new one, so only the
        /// current model's results trigger a rebuild. The subclass hook runs before the
        /// subscription and before the schema load starts, so it sees the new model first. The
        /// layout runs even when the new value is null; BuildSeries then removes the previous
        /// series and BreadthCount becomes 0.
        /// </summary>
        private static void DataSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            OlapAxis axis = obj as OlapAxis;
            if (axis != null)
            {
                IOlapViewModel model = e.NewValue as IOlapViewModel;
                IOlapViewModel oldModel = e.OldValue as IOlapViewModel;

                if (oldModel != null)
                {
                    oldModel.ResultChanged -= axis.DataSourceResultChanged;
                }
                if (model != null)
                {
                    axis.OnDataSourceChanged(model);
                    model.ResultChanged += axis.DataSourceResultChanged;
                    // The load is started after the handler is attached, so its completion raises
                    // ResultChanged on a handler that is already subscribed.
                    model.LoadSchemaAsync();
                }

                axis.ArrangeLayoutInternal();
            }
        }

        /// <summary>
        /// Rebuilds only when the result is non-null; a completed load that produced no result
        /// leaves the current series and labels as they are.
        /// </summary>
        private void DataSourceResultChanged(object sender, AsyncCompletedEventArgs e)
        {
            IOlapViewModel model = sender as IOlapViewModel;
            if (model != null && model.Result != null)
            {
                ArrangeLayoutInternal();
            }
        }

        protected virtual void OnDataSourceChanged(IOlapViewModel viewModel)
        {
        }

    #endregion //DataSource

        /// <summary>
        /// Number of labels the provider produced, copied in ArrangeLayoutInternal after the
        /// provider has been reinitialised.
        /// </summary>
        public int ItemsCount
        {
            get;
            protected internal set;
        }


        public OlapAxisSource OlapAxisSource
        {
            get { return (OlapAxisSource)GetValue(OlapAxisSourceProperty); }
            set { SetValue(OlapAxisSourceProperty, value); }
        }

        public static readonly DependencyProperty OlapAxisSourceProperty =
            DependencyProperty.Register("OlapAxisSource", typeof(OlapAxisSource), typeof(OlapAxis), new PropertyMetadata(OlapAxisSourceChanged));

        /// <summary>
        /// Switching between rows and columns swaps which result axis feeds the series and which
        /// feeds the labels, so a full rebuild is needed. It is skipped while there is no result
        /// yet.
        /// </summary>
        private static void OlapAxisSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            OlapAxis axis = obj as OlapAxis;
            if (axis != null)
            {
                IOlapViewModel model = axis.DataSource;
                if (model != null && model.Result != null)
                {
                    axis.ArrangeLayoutInternal();
                }
            }
        }

        public event EventHandler<SeriesCreatingEventArgs> SeriesCreating;

        public event EventHandler<SeriesInitializingEventArgs> SeriesInitializing;

        #region LabelStyle

        /// <summary>
        /// Identifies the <see cref="LabelStyle"></see> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelStyleProperty =
            DependencyProperty.Register(LabelStylePropertyName, typeof(Style), typeof(OlapAxis), new PropertyMetadata((sender, e) =>
                {
                    // The callback pushes the new style onto every pooled label control. The pool
                    // factory also applies LabelStyle, so controls created later match.
                    OlapAxis axis = sender as OlapAxis;
                    if (axis != null)
                    {
                        // Update all the cached labels.
                        axis.LabelControls.DoToAll(item =>
                        {
                            if (e.NewValue != null)
                            {
                                item.Style = (Style)e.NewValue;
                            }
                            else
                            {
                                // A null style clears the local value instead of setting null, so
                                // the control falls back to its default style key.
                                item.ClearValue(Control.StyleProperty);
                            }
                        });

                        // Forwards the change through the axis's own notification under the
                        // OlapLabelStyle name rather than the dependency property's name.
                        axis.RaisePropertyChanged(OlapAxis.LabelStylePropertyName, e.OldValue, e.NewValue);
                    }
                }));

        /// <summary>
        /// Gets or sets the style to apply to the labels of the axis.
        /// </summary>
        /// <seealso cref="LabelStyleProperty"/>
        public Style LabelStyle
        {
            get { return (Style)GetValue(OlapAxis.LabelStyleProperty); }
            set
            {
                SetValue(OlapAxis.LabelStyleProperty, value);
            }
        }


        #endregion //LabelStyle

        internal Pool<OlapLabelControl> LabelControls
        {
            get;
            set;
        }

        /// <summary>
        /// Hook called at the very end of ArrangeLayoutInternal, after the series are built and the
        /// axis is rendered.
        /// </summary>
        internal virtual void LayoutArranged()
        {
        }

        internal OlapLabelPanel OlapLabelPanel
        {
            get; set;
        }

        internal OlapLabelControl OlapLabelControlCreate()
        {
            OlapLabelControl control = new OlapLabelControl();
            if (this.LabelStyle != null)
            {
                control.Style = this.LabelStyle;
            }

            return control;
        }

        /// <summary>
        /// Pool activation callback: resets the visual state to Normal, makes the control visible,
        /// and adds it to LabelPanel only if it has no parent yet. A reused control is therefore
        /// not added twice.
        /// </summary>
        internal void OlapLabelControlActivate(OlapLabelControl label)
        {
            // Re-initialize state. The visibility of an object is established by the
            // panel that is carrying out the arrangement, so the panel must handle this.
            label.EnsureDefaultState();
            label.Visibility = System.Windows.Visibility.Visible;

            if (label.Parent == null)
            {
                this.LabelPanel.Children.Add(label);
            }
        }

        /// <summary>
        /// Deactivated controls stay in the panel but are collapsed, so they can be activated again
        /// cheaply.
        /// </summary>
        internal void OlapLabelControlDisactivate(OlapLabelControl label)
        {
            label.Visibility = Visibility.Collapsed;
        }

        internal void OlapLabelControlDestroy(OlapLabelControl label)
        {
            // The control will never be used again, so we need to be clear about holding
            // references to a lot of heavy visual components, so we clear the DataContext.
            label.DataContext = null;

            // A control is only removed from LabelPanel when it has a Panel parent. A control that
            // never got attached is just dropped.
            if (label.Parent is Panel)
            {
                this.LabelPanel.Children.Remove(label);
            }
        }


        /// <summary>
        /// Main rebuild path, used by every trigger in this class. It does nothing until a
        /// SeriesViewer is set. The provider is initialised before BuildSeries, which reads its
        /// LabelsInfo. ItemsCount is read only after both have run. The pooled controls are cleared
        /// before RenderAxis lays out the new labels.
        /// </summary>
        internal void ArrangeLayoutInternal()
        {
            if (this.SeriesViewer == null)
            {
                return;
            }

            this._labelProvider.Init();
            BuildSeries();
            if (DataSource != null && DataSource.Result != null)
            {
                if (this.OlapAxisSource == OlapAxisSource.Columns)
                {
                    // The breadth count is the last entry of the axis's MaxDepthAxis array. The
                    // horizontal panel uses it as its number of label rows.
                    this.OlapLabelPanel.BreadthCount = DataSource.Result.ColumnAxis.MaxDepthAxis[DataSource.Result.ColumnAxis.MaxDepthAxis.Length - 1];
                }
                else
                {
                    this.OlapLabelPanel.BreadthCount = DataSource.Result.RowAxis.MaxDepthAxis[DataSource.Result.RowAxis.MaxDepthAxis.Length - 1];
                }
            }
            else
            {
                this.OlapLabelPanel.BreadthCount = 0;
            }
            ItemsCount = _labelProvider.ItemsCount;
            this.LabelControls.Clear();
            this.RenderAxis();
            this.LayoutArranged();
        }

        internal abstract void SetCategoryAxis();

        internal abstract CategorySeries CreateSeries();

        internal abstract void InitializeSeries(CategorySeries series);


        /// <summary>
        /// Rebuilds the chart series from the current result. Each tuple of the axis opposite
        /// OlapAxisSource becomes one series, unless one of its members is a total. For each
        /// series, one OlapAxisCell is added per label the provider produced. Previous series are
        /// removed only after all series infos are collected. SeriesInitializing is raised once,
        /// and SeriesCreating is raised for each new series.
        /// </summary>
        internal void BuildSeries()
        {
            SetCategoryAxis();

            // SetCategoryAxis still runs on an empty source. Without a data source, a result or any
            // measures, the series from the previous build are removed and none are built.
            if (DataSource == null || DataSource.Result == null || DataSource.Measures.Count == 0)
            {
                RemovePreviousAxes();
                return;
            }

            DynamicTypeBuilder builder = new DynamicTypeBuilder();
            builder.DynamicAssemblyName = "XamDataChart";
            builder.DynamicTypeName = "OlapSeriesRowData";

            ReadOnlyCollection<ITuple> olapTuples;
            bool isEmpty = false;
            IResultAxis axis;

            // Rows as the axis source means labels run along the result rows, so the series come
            // from the column tuples; Columns does the reverse.
            if (this.OlapAxisSource == OlapAxisSource.Rows)
            {
                axis = DataSource.Result.ColumnAxis;
            }
            else
            {
                axis = DataSource.Result.RowAxis;
            }

            olapTuples = axis.Tuples;
            isEmpty = axis == ResultAxis.Empty;

            var seriesInfoList = new List<OlapSeriesInfo>();
            var dynamicTypePropertyInfoList = new List<DynamicTypePropertyInfo>();
            for (int i = 0; i < olapTuples.Count; i++)
            {
                ITuple tuple = olapTuples[i];
                bool shouldSkip = false;
                for (int j = 0; j < tuple.Members.Count; j++)
                {
                    IMember member = tuple.Members[j];
                    // A tuple is skipped if any of its members is a total. The loop ORs every
                    // member and does not stop at the first total.
                    shouldSkip |= member.IsTotal;
                }
                if (!shouldSkip)
                {
                    // The base name comes from the hash code of the tuple collection, so all
                    // series in one build share the same prefix. The rest of the name comes from
                    // the member captions, or from measure captions on an empty axis.
                    string seriesName = "_" + olapTuples.GetHashCode().ToString();
                    string seriesTitle = "";
                    // Replaces every character outside a-z, A-Z and 0-9 with an underscore plus
                    // the two-digit hex of each of its UTF-8 bytes. For example, "Bikes & Parts"
                    // becomes "Bikes_20_26_20Parts".
                    Func<string, string> encoding = s => Regex.Replace(s, "[^a-zA-Z0-9]", (m) =>
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(m.Value);
                        IEnumerable<string> hexes = from b in bytes select String.Format("_{0:x2}", b);
                        return string.Concat(hexes);
                    });

                    foreach (IMember member in tuple.Members)
                    {
                        // On the empty axis the measure captions are appended instead of the
                        // member caption. For a tuple with members "Q1" and "Bikes & Parts" on a
                        // normal axis, the name ends "_H_Q1_H_Bikes_20_26_20Parts" and the title
                        // is "Q1/Bikes & Parts".
                        if (isEmpty && DataSource.Measures.Count > 0)
                        {
                            foreach (IAreaItemViewModel measure in DataSource.Measures)
                            {
                                //NOTE: We need to include the measure so that we hash from the series row onto the correct axis tuple
                                seriesName += "_M_" + encoding(measure.Caption);
                                seriesTitle += measure.Caption + "/";
                            }
                            continue;
                        }
                        seriesName += "_H_" + encoding(member.Caption);
                        seriesTitle += member.Caption + "/";
                    }
                    seriesTitle = seriesTitle.TrimEnd('/');

                    // OriginalTupleIndex keeps the tuple's position in the unfiltered axis,
                    // because skipping totals makes the list index differ from the result index.
                    OlapSeriesInfo seriesInfo = new OlapSeriesInfo { Name = seriesName, Title = seriesTitle, OriginalTupleIndex = i };
                    seriesInfoList.Add(seriesInfo);
                    DynamicTypePropertyInfo seriesInfoDynamicPropertyInfo = new DynamicTypePropertyInfo { PropertyName = seriesTitle, PropertyType = typeof(object) };
                    dynamicTypePropertyInfoList.Add(seriesInfoDynamicPropertyInfo);
                }
            }

            // Remove the earlier series.
            this.RemovePreviousAxes();

            // The series information has been collected, so raise the initializing event.
            this.OnSeriesInitializing();

            foreach (OlapSeriesInfo seriesInfo in seriesInfoList)
            {
                List<OlapAxisCell> rowsList = new List<OlapAxisCell>();
                seriesInfo.ItemsSource = rowsList;

                foreach (OlapLabelInfo labelInfo in _labelProvider.LabelsInfo)
                {
                    // Cell coordinates depend on the axis source. With Columns, series tuple 5 and
                    // label tuple 2 read Cells[5,2]. With Rows, they read Cells[2,5]. The row and
                    // column tuples are looked up with the same indices.
                    int rowIndex = seriesInfo.OriginalTupleIndex;
                    int columnIndex = labelInfo.OriginalTupleIndex;
                    if (this.OlapAxisSource == OlapAxisSource.Rows)
                    {
                        rowIndex = labelInfo.OriginalTupleIndex;
                        columnIndex = seriesInfo.OriginalTupleIndex;
                    }
                    ICell cell = DataSource.Result.Cells[rowIndex, columnIndex];
                    ITuple rowTuple = DataSource.Result.RowAxis.Tuples[rowIndex];
                    ITuple columnTuple = DataSource.Result.ColumnAxis.Tuples[columnIndex];
                    rowsList.Add(new OlapAxisCell { RowIndex = rowIndex, ColumnIndex = columnIndex, Cell = cell, RowTuple = rowTuple, ColumnTuple = columnTuple });
                }

                // The series recorded by the previous build were already removed above. A series
                // found here is therefore one with this name that this axis had not recorded; it
                // is reused and only its ItemsSource is replaced.
                CategorySeries series = this.SeriesViewer.Series[seriesInfo.Name] as CategorySeries;
                if (series != null)
                {
                    ((Series)series).ItemsSource = (IEnumerable)seriesInfo.ItemsSource;
                }
                else
                {
                    series = CreateSeries();
                    ((Series)series).Title = seriesInfo.Title;
                    ((Series)series).ItemsSource = (IEnumerable)seriesInfo.ItemsSource;
                    ((FrameworkElement)series).Name = seriesInfo.Name;
                    SeriesCreatingEventArgs arg = new SeriesCreatingEventArgs { SeriesInfo = seriesInfo, Series = series };
                    // Handlers of SeriesCreating may replace the series or set it to null. The
                    // name check below uses the series as returned by the handlers.
                    this.OnSeriesCreating(arg);
                    series = arg.Series;
                    // A null series, or one whose name is already present in the viewer, is not
                    // initialised, not added and not recorded. It is therefore not removed by the
                    // next build either.
                    if (series == null || this.SeriesViewer.Series[series.Name] != null)
                    {
                        continue;
                    }
                    InitializeSeries(series);
                    this.SeriesViewer.Series.Add(series);
                }
                // Both reused and newly added series are recorded, so the next build removes them.
                this._previousSeriesNames.Add(series.Name);
            }
            UpdateCategoryMode();
        }

        internal abstract void UpdateCategoryMode();

        /// <summary>
        /// Raised once per build that has data, after the old series are removed and before any new
        /// one is created.
        /// </summary>
        protected void OnSeriesInitializing()
        {
            if (this.SeriesInitializing != null)
            {
                SeriesInitializingEventArgs args = new SeriesInitializingEventArgs();
                this.SeriesInitializing(this, args);
            }
        }

        protected void OnSeriesCreating(SeriesCreatingEventArgs args)
        {
            if (this.SeriesCreating != null)
            {
                this.SeriesCreating(this, args);
            }
        }

        /// <summary>
        /// Removes from the viewer every series recorded by the last build, then forgets the names.
        /// It runs both before a rebuild and when there is nothing to build.
        /// </summary>
        private void RemovePreviousAxes()
        {
            // Remove the earlier series.
            foreach (string name in this._previousSeriesNames)
            {
                Series series = this.SeriesViewer.Series[name];
                this.SeriesViewer.Series.Remove(series);
            }

            _previousSeriesNames.Clear();
        }

        /// <summary>
        /// The rebuild is queued on the dispatcher instead of run inline, so it happens after the
        /// current property change has finished.
        /// </summary>
        private void OlapAxis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SeriesViewer")
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.ArrangeLayoutInternal();
                    }));
            }
        }

        #region COMMON


        /// <summary>
        /// Changing the value raises the axis's change notification under "CategoryMode"; setting
        /// the same value again raises nothing.
        /// </summary>
        internal CategoryMode CategoryMode
        {
            get
            {
                return this._categoryMode;
            }
            set
            {
                if (this._categoryMode != value)
                {
                    CategoryMode oldValue = this._categoryMode;
                    this._categoryMode = value;
                    this.RaisePropertyChanged(CategoryModePropertyName, oldValue, value);
                }
            }
        }


        /// <summary>
        /// Exposes the provider that ArrangeLayoutInternal reinitialises on every layout pass.
        /// </summary>
        internal OlapLabelProvider LabelProvider
        {
            get
            {
                return this._labelProvider;
            }
        }

        #endregion
    }

    /// <summary>
    /// Passed to SeriesCreating with a newly built series whose title, name and ItemsSource are
    /// already set. Setting Series replaces what is added to the viewer; null skips it.
    /// </summary>
    public class SeriesCreatingEventArgs : EventArgs
    {
        public OlapSeriesInfo SeriesInfo { get; internal set; }
        public CategorySeries Series { get; set; }
    }

    public class SeriesInitializingEventArgs : EventArgs
    {

    }

    /// <summary>
    /// One data point of an OLAP series. It holds the result cell at RowIndex and ColumnIndex,
    /// together with the row and column tuples at those indices.
    /// </summary>
    public class OlapAxisCell
    {
        public int RowIndex {get;set;}
        public int ColumnIndex {get;set;}
        public ICell Cell {get;set;}
        public ITuple RowTuple { get; set; }
        public ITuple ColumnTuple { get; set; }
    }


    /// <summary>
    /// View-side label for one axis member. It carries the label's grid position, spans, parent
    /// label and expand state.
    /// </summary>
    public class OlapLabel : DependencyObjectNotifier
    {
        #region IsExpanded

        /// <summary>
        /// Identifies the <see cref="IsExpanded"></see> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded",
            typeof(bool),
            typeof(OlapLabel),
            new PropertyMetadata(IsExpandedChanged));

        /// <summary>
        /// Gets or sets whether the member of this label is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)GetValue(OlapLabel.IsExpandedProperty); }
            set { this.SetValue(OlapLabel.IsExpandedProperty, value); }
        }


        private bool _ignorePropertyChange = false;
        /// <summary>
        /// A change of IsExpanded asks the axis's data source to switch the member of this label.
        /// The exception is a change made through SetIsExpandedSilent, which is swallowed once.
        /// </summary>
        private static void IsExpandedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            OlapLabel label = obj as OlapLabel;

            //If the flag is marked to ignore the property change, reset the flag and do not
            //perform any action.
            if (label._ignorePropertyChange)
            {
                label._ignorePropertyChange = false;
                return;
            }

            //Call the SwitchAxisMember method of the axis data source, passing the member of this label.
            if (label.Axis != null)
            {
                // Requires the axis to have a DataSource when Axis is set; the member passed is
                // this label's current Member.
                label.Axis.DataSource.SwitchAxisMember(label.Member);
            }
        }

        /// <summary>
        /// Returns early when the value is unchanged, because the dependency property raises no
        /// callback then. Without that check the flag would stay set and swallow the next real user
        /// change.
        /// </summary>
        internal void SetIsExpandedSilent(bool value)
        {
            if (IsExpanded == value)
            {
                return;
            }

            _ignorePropertyChange = true;
            IsExpanded = value;
        }

        #endregion //IsExpanded



        #region IsToggleVisible
        private bool _isToggleVisible;
        public bool IsToggleVisible
        {
            get { return _isToggleVisible; }
            set
            {
                if (_isToggleVisible != value)
                {
                    _isToggleVisible = value;
                    // Plain notifying property; OlapLabelControl.EnsureVisualState reads it to
                    // choose the indicator state.
                    OnPropertyChanged("IsToggleVisible");
                }
            }
        }
        #endregion //IsToggleVisible

        internal OlapAxis Axis { get; set; }

        public OlapLabel ParentLabel
        {
            get;
            set;
        }

        #region Member
        private IMember _member;
        public IMember Member
        {
            get
            {
                return _member; 
            }
            set
            {
                if (_member != value)
                {
                    _member = value;
                    OnPropertyChanged("Member");
                }
            }
        }
        #endregion // Member

        /// <summary>
        /// The grid column and row index the label panel uses as keys into its position and size
        /// dictionaries. The spans say how many consecutive entries are added up.
        /// </summary>
        internal int ColumnIndex { get; set; }

        internal int RowIndex { get; set; }

        internal int ColumnSpan { get; set; }

        internal int RowSpan { get; set; }

        #region ToString
        /// <summary>
        /// Shows the member caption, or the base text when no member is assigned.
        /// </summary>
        public override string ToString()
        {
            if (this.Member == null)
            {
                return base.ToString();
            }
            else
            {
                return this.Member.Caption;
            }
        }
        #endregion // ToString

    }

    /// <summary>
    /// Visual for one OlapLabel. It is pooled by OlapAxis and placed by OlapLabelPanel. Its visual
    /// states cover mouse hover and the expand-indicator visibility.
    /// </summary>
    public class OlapLabelControl : ContentControl
    {
        internal const string IndicatorCollapsedState = "IndicatorCollapsed";
        internal const string IndicatorVisibleState = "IndicatorVisible";

        #region Label

        /// <summary>
        /// Identifies the <see cref="Label"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label",
            typeof(OlapLabel),
            typeof(OlapLabelControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Gets/sets the label that is displayed by the control.
        /// </summary>
        public OlapLabel Label
        {
            get { return (OlapLabel)this.GetValue(OlapLabelControl.LabelProperty); }
            set { this.SetValue(OlapLabelControl.LabelProperty, value); }
        }

        #endregion //Label

        public OlapLabelControl()
	    {
            this.DefaultStyleKey = typeof(OlapLabelControl);
	    }

        /// <summary>
        /// Requires Label to be set. It is called during panel measurement so the indicator state
        /// is applied before the final measure.
        /// </summary>
        public void EnsureVisualState()
        {
            if (this.Label.IsToggleVisible)
            {
                VisualStateManager.GoToState(this, OlapLabelControl.IndicatorVisibleState, false);
            }
            else
            {
                VisualStateManager.GoToState(this, OlapLabelControl.IndicatorCollapsedState, false);
            }
        }

        #region Override

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            VisualStateManager.GoToState(this, "MouseOver", false);
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            VisualStateManager.GoToState(this, "Normal", false);
        }

        /// <summary>
        /// Used by the pool when a control is reactivated, so a reused control does not keep a
        /// MouseOver state from earlier use.
        /// </summary>
        public void EnsureDefaultState()
        {
            VisualStateManager.GoToState(this, "Normal", false);
        }

        #endregion
    }

    /// <summary>
    /// Labels for one tuple of the label axis. OriginalTupleIndex is the tuple's index in the
    /// result axis, used by BuildSeries to address cells.
    /// </summary>
    public class OlapLabelInfo
    {
        public OlapLabelInfo()
        {
            Lables = new List<OlapLabel>();
        }

        public List<OlapLabel> Lables { get; set; }

        public int OriginalTupleIndex { get; set; }
    }

    /// <summary>
    /// Lays out the axis's pooled label controls in a grid. Row and column sizes and positions are
    /// kept in dictionaries keyed by the index; a missing key counts as zero when sizes are added
    /// up.
    /// </summary>
    public abstract class OlapLabelPanel : HorizontalAxisLabelPanel
    {
        internal Dictionary<int, double> RowsHeight;
        internal Dictionary<int, double> RowsPosition;

        internal Dictionary<int, double> ColumnsWidth;
        internal Dictionary<int, double> ColumnsPosition;

        public OlapLabelPanel()
        {
            RowsHeight = new Dictionary<int, double>();
            RowsPosition = new Dictionary<int, double>();

            ColumnsWidth = new Dictionary<int, double>();
            ColumnsPosition = new Dictionary<int, double>();
        }

        protected OlapAxis OlapAxis { get { return this.Axis as OlapAxis; } }

        protected abstract void ClearBreadthDimensions();

        /// <summary>
        /// Each control is measured twice. The first measure uses the full available size. If the
        /// control is then wider than its columns, it is left-aligned and measured again at the
        /// size GetMeasuredSize returns; otherwise it is centred and measured again at the full
        /// size. The second result updates the breadth dimensions. Panel width is the sum of the
        /// final desired widths, and height comes from EstimateBreadthPositions.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Breadth sizes are cleared first so that they hold maxima from this pass only.
            this.ClearBreadthDimensions();

            // Measure the minimums for all labels so everyone can get the same size.
            // If the value being measured is the cached size, it will bubble out immediately.
            Size panelSize = new Size();
            var axis = this.OlapAxis;
            for (int i = 0; i < axis.LabelControls.Count; i++)
            {
                var control = axis.LabelControls[i];
                Size newAvailableSize = availableSize;

                control.Measure(availableSize);
                if(this.IsDesiredSizeBigger(control))
                {   
                    control.HorizontalContentAlignment = HorizontalAlignment.Left;
                    newAvailableSize = this.GetMeasuredSize(control, availableSize);
                }
                else
                {
                    control.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                }


                // The indicator state is applied between the two measures, so the final desired
                // size includes it.
                control.EnsureVisualState();
                control.Measure(newAvailableSize);
                this.CompareBreadthDimension(control);

                panelSize.Width = panelSize.Width + control.DesiredSize.Width;
            }

            panelSize.Height = EstimateBreadthPositions();
            return panelSize;
        }

        protected abstract double EstimateBreadthPositions();

        protected abstract void CompareBreadthDimension(OlapLabelControl ctrl);

        /// <summary>
        /// Each control is placed in the rectangle its row, column and spans select; the panel
        /// reports back the size it was given.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            OlapAxis axis = this.OlapAxis;
            for (int i = 0; i < axis.LabelControls.Count; i++)
            {
                var control = axis.LabelControls[i];
                Rect arrangeSize = this.GetArrangeSize(control);
                control.Arrange(arrangeSize);
            }

            return finalSize;
        }

        protected abstract Size GetMeasuredSize(OlapLabelControl control, Size availableSize);

        protected abstract bool IsDesiredSizeBigger(OlapLabelControl control);

        /// <summary>
        /// Number of label rows to place. ArrangeLayoutInternal sets it from the result's
        /// MaxDepthAxis, or to 0 when there is no result.
        /// </summary>
        public int BreadthCount { get; internal set; }

        /// <summary>
        /// The position comes from the dictionaries' indexers and requires entries for the label's
        /// first column and row. The size adds up the spanned entries, with missing ones counting
        /// as zero. For example, ColumnIndex 1 with ColumnSpan 2 and widths {1: 40, 2: 60} gives a
        /// width of 100.
        /// </summary>
        private Rect GetArrangeSize(OlapLabelControl ctrl)
        {
            Rect arrangeSize = new Rect();

            arrangeSize.X = ColumnsPosition[ctrl.Label.ColumnIndex];
            arrangeSize.Y = RowsPosition[ctrl.Label.RowIndex];

            int colIndex = ctrl.Label.ColumnIndex;
            for (int i = 0; i < ctrl.Label.ColumnSpan; i++)
            {
                double colWidth;
                ColumnsWidth.TryGetValue(colIndex, out colWidth);

                arrangeSize.Width += colWidth;

                colIndex++;
            }

            int rowIndex = ctrl.Label.RowIndex;
            for (int i = 0; i < ctrl.Label.RowSpan; i++)
            {
                double rowHeight;
                RowsHeight.TryGetValue(rowIndex, out rowHeight);

                arrangeSize.Height += rowHeight;

                rowIndex++;
            }

            return arrangeSize;
        }
    }


    /// <summary>
    /// Horizontal layout, where labels are stacked in rows whose heights are measured and columns
    /// whose widths are read from ColumnsWidth.
    /// </summary>
    public class OlapLabelPanelHorizontal : OlapLabelPanel
    {
        /// <summary>
        /// Rebuilds row offsets for rows 0 to BreadthCount-1 as a running total of heights. For
        /// example, heights {0: 20, 1: 15} with BreadthCount 3 give positions 0, 20 and 35 and a
        /// total of 35; row 2 has no height and adds 0.
        /// </summary>
        protected override double EstimateBreadthPositions()
        {
            RowsPosition.Clear();
            double position = 0.0;
            {  
                double rowHeight;
                for (int i = 0; i < BreadthCount; i++)
                {
                    RowsPosition.Add(i, position);

                    RowsHeight.TryGetValue(i, out rowHeight);
                    position += rowHeight;
                }
            }

            return position;
        }

        /// <summary>
        /// Keeps the largest desired height seen for each row, so every label in a row gets the
        /// height of the tallest one.
        /// </summary>
        protected override void CompareBreadthDimension(OlapLabelControl ctrl)
        {
            double rowHeight;
            if (!RowsHeight.TryGetValue(ctrl.Label.RowIndex, out rowHeight))
            {
                RowsHeight.Add(ctrl.Label.RowIndex, ctrl.DesiredSize.Height);
            }
            else if (ctrl.DesiredSize.Height > rowHeight)
            {
                RowsHeight[ctrl.Label.RowIndex] = ctrl.DesiredSize.Height;
            }
        }

        /// <summary>
        /// Only row heights are cleared each pass; column widths and positions are left as they
        /// are.
        /// </summary>
        protected override void ClearBreadthDimensions()
        {
            RowsHeight.Clear();
        }

        /// <summary>
        /// Requires a ColumnsWidth entry for the label's first column. The label is limited to that
        /// single column's width and keeps the full available height.
        /// </summary>
        protected override Size GetMeasuredSize(OlapLabelControl control, Size availableSize)
        {
            return new Size(ColumnsWidth[control.Label.ColumnIndex], availableSize.Height);
        }

        /// <summary>
        /// Compares the desired width with the summed width of all spanned columns. A label over
        /// columns of widths 30 and 50 that wants 90 counts as bigger; if it wants 70, it does not.
        /// </summary>
        protected override bool IsDesiredSizeBigger(OlapLabelControl control)
        {
            int colIndex = control.Label.ColumnIndex;
            double colWidth, totalColWidth = 0.0;
            for (int j = 0; j < control.Label.ColumnSpan; j++)
            {
                ColumnsWidth.TryGetValue(colIndex, out colWidth);
                totalColWidth += colWidth;
                colIndex++;
            }
            return control.DesiredSize.Width > totalColWidth;
        }
    }



    /// <summary>
    /// Vertical variant that tracks no breadth sizes. Every label counts as too wide, so each is
    /// left-aligned and measured a second time at an empty Size. The reported panel height is 0.
    /// </summary>
    class OlapLabelPaneVertical : OlapLabelPanel
    {

        protected override void CompareBreadthDimension(OlapLabelControl ctrl)
        {
        }

        protected override double EstimateBreadthPositions()
        {
            return 0.0;
        }

        protected override void ClearBreadthDimensions()
        {
        }

        protected override Size GetMeasuredSize(OlapLabelControl control, Size availableSize)
        {
            return new Size();
        }

        protected override bool IsDesiredSizeBigger(OlapLabelControl control)
        {
            return true;
        }
    }
}
