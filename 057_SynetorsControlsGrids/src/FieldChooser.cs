using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Synetors.Olap.Data;
using System.ComponentModel;
using Synetors.Olap;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// A custom control that represents a FieldChooser.
    /// </summary>
    [TemplateVisualState(Name = "Opened", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    public class FieldChooser : Control
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldChooser"/> class.
        /// </summary>
        public FieldChooser()
        {
            // The read-only SelectedItems wrapper is built over _selectedItemsList, so callers see
            // every later change to the list but cannot modify it themselves.
            DefaultStyleKey = typeof(FieldChooser);
            _selectedItemsList = new List<FieldChooserItem>();
            SelectedItems = new ReadOnlyCollection<FieldChooserItem>(_selectedItemsList);
            // Positive infinity leaves the drop-down height uncapped until a caller sets a limit.
            MaxDropDownHeight = double.PositiveInfinity;
        }

        #endregion //Constructor

        #region Public Events

        /// <summary>
        /// Occurs when [is open changed].
        /// </summary>
        public event EventHandler<EventArgs> IsOpenChanged;

        /// <summary>
        /// Occurs when [selection changed].
        /// </summary>
        public event EventHandler<FieldChooserSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Occurs when the DataSource is updated
        /// </summary>
        public event EventHandler<FieldChooserDataSourceUpdateEventArgs> DataSourceUpdate;

        #endregion //Public Events

        #region Public Properties

        #region Display Member Path

        /// <summary>
        /// Gets or sets the DisplayMemberPath.
        /// </summary>
        /// <value>The display member path.</value>
        public string DisplayMemberPath { get; set; }

        #endregion //Display Member Path

        #region FieldUniqueNameMemberPath

        /// <summary>
        /// Gets or sets the FieldName MemberPath
        /// </summary>
        public string FieldUniqueNameMemberPath { get; set; }

        #endregion //FieldUniqueNameMemberPath

        #region FieldOrdinalMemberPath

        /// <summary>
        /// Gets or sets the FieldOrdinal MemberPath
        /// </summary>
        public string FieldOrdinalMemberPath { get; set; }

        #endregion //FieldOrdinalMemberPath

        #region StaysOpen
        /// <summary>
        /// Gets/sets whether the chooser will or will not
        /// auto-close when a user clicks out of it.
        /// </summary>
        /// <value>Type is <see cref="System.Boolean"/></value>
        public bool StaysOpen
        {
            get { return (bool)this.GetValue(FieldChooser.StaysOpenProperty); }
            set { this.SetValue(FieldChooser.StaysOpenProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="StaysOpen" /> dependency property
        /// </summary>
        /// <value>The identifier for the <see cref="StaysOpen"/> dependency property.</value>
        public static readonly DependencyProperty StaysOpenProperty =
            DependencyProperty.Register("StaysOpen",
            typeof(bool),
            typeof(FieldChooser), null);
        #endregion //StaysOpen

        #region IsOpen
        /// <summary>
        /// Gets/sets whether the field chooser is dropped down or not.
        /// </summary>
        /// <value>Type is <see cref="System.Boolean"/></value>
        public bool IsOpen
        {
            get { return (bool)this.GetValue(FieldChooser.IsOpenProperty); }
            set { this.SetValue(FieldChooser.IsOpenProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="FieldChooser.IsOpen" /> dependency property
        /// </summary>
        /// <value>The identifier for the <see cref="FieldChooser.IsOpen"/> dependency property.</value>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen",
            typeof(bool),
            typeof(FieldChooser),
            new PropertyMetadata(
            new PropertyChangedCallback(OnIsOpenChanged)));
        #endregion //IsOpen
        #region SelectedItems

        /// <summary>
        /// Gets the SelectedItems.
        /// </summary>
        /// <value>The selected items.</value>
        public ReadOnlyCollection<FieldChooserItem> SelectedItems { get; private set; }

        #endregion //SelectedItems

        #region RowsGroup

        /// <summary>
        /// Gets the RowsGroup.
        /// </summary>
        /// <value>The rows group.</value>
        public FieldChooserGroup RowsGroup { get; protected set; }

        #endregion //RowsGroup

        #region ColumnsGroup

        /// <summary>
        /// Gets the ColumnsGroup.
        /// </summary>
        /// <value>The columns group.</value>
        public FieldChooserGroup ColumnsGroup { get; protected set; }

        #endregion //ColumnsGroup

        #region FiltersGroup

        /// <summary>
        /// Gets the FiltersGroup.
        /// </summary>
        /// <value>The filters group.</value>
        public FieldChooserGroup FiltersGroup { get; protected set; }

        #endregion //FiltersGroup

        #region MeasuresGroup

        /// <summary>
        /// Gets the MeasuresGroup.
        /// </summary>
        /// <value>The measures group.</value>
        public FieldChooserGroup MeasuresGroup { get; protected set; }

        #endregion //MeasuresGroup

        #region RowsGroupHeader

        /// <summary>
        /// Gets/sets the RowsGroupHeader.
        /// </summary>
        public object RowsGroupHeader
        {
            get { return this.GetValue(FieldChooser.RowsGroupHeaderProperty); }
            set { this.SetValue(FieldChooser.RowsGroupHeaderProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="RowsGroupHeader" /> dependency property
        /// </summary>
        /// <value>The identifier for the <see cref="RowsGroupHeader"/> dependency property.</value>
        public static readonly DependencyProperty RowsGroupHeaderProperty =
            DependencyProperty.Register("RowsGroupHeader",
            typeof(object),
            typeof(FieldChooser),
            new PropertyMetadata(
                new PropertyChangedCallback(OnRowsGroupHeaderChanged)));

        /// <summary>
        /// Processes the action when RowsGroupHeader property is changed.
        /// </summary>
        /// <param name="d">FieldChooser instance.</param>
        /// <param name="e">Property changed arguments.</param>
        private static void OnRowsGroupHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            fieldChooser.OnChooserGroupHeaderChanged(e.NewValue, ChooserGroupType.Rows);
        }
        #endregion //RowsGroupHeader

        #region ColumnsGroupHeader

        /// <summary>
        /// Gets/sets the ColumnsGroupHeader.
        /// </summary>
        public object ColumnsGroupHeader
        {
            get { return this.GetValue(FieldChooser.ColumnsGroupHeaderProperty); }
            set { this.SetValue(FieldChooser.ColumnsGroupHeaderProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="ColumnsGroupHeader" /> dependency property
        /// </summary>
        /// <value>The identifier for the <see cref="ColumnsGroupHeader"/> dependency property.</value>
        public static readonly DependencyProperty ColumnsGroupHeaderProperty =
            DependencyProperty.Register("ColumnsGroupHeader",
            typeof(object),
            typeof(FieldChooser),
            new PropertyMetadata(
            new PropertyChangedCallback(OnColumnsGroupHeaderChanged)));

        /// <summary>
        /// Processes the action when ColumnsGroupHeader property is changed.
        /// </summary>
        /// <param name="d">FieldChooser instance.</param>
        /// <param name="e">Property changed arguments.</param>
        private static void OnColumnsGroupHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            fieldChooser.OnChooserGroupHeaderChanged(e.NewValue, ChooserGroupType.Columns);
        }

        #endregion //ColumnsGroupHeader

        #region FiltersGroupHeader

        /// <summary>
        /// Gets/sets the FiltersGroupHeader.
        /// </summary>
        public object FiltersGroupHeader
        {
            get { return this.GetValue(FieldChooser.FiltersGroupHeaderProperty); }
            set { this.SetValue(FieldChooser.FiltersGroupHeaderProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="FiltersGroupHeader" /> dependency property
        /// </summary>
        /// <value>The identifier for the <see cref="FiltersGroupHeader"/> dependency property.</value>
        public static readonly DependencyProperty FiltersGroupHeaderProperty =
            DependencyProperty.Register("FiltersGroupHeader",
            typeof(object),
            typeof(FieldChooser),
            new PropertyMetadata(
            new PropertyChangedCallback(OnFiltersGroupHeaderChanged)));

        /// <summary>
        /// Processes the action when FiltersGroupHeader property is changed.
        /// </summary>
        /// <param name="d">FieldChooser instance.</param>
        /// <param name="e">Property changed arguments.</param>
        private static void OnFiltersGroupHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            fieldChooser.OnChooserGroupHeaderChanged(e.NewValue, ChooserGroupType.Filters);
        }

        #endregion //FiltersGroupHeader

        #region MeasuresGroupHeader

        /// <summary>
        /// Gets/sets the MeasuresGroupHeader.
        /// </summary>
        public object MeasuresGroupHeader
        {
            get { return this.GetValue(FieldChooser.MeasuresGroupHeaderProperty); }
            set { this.SetValue(FieldChooser.MeasuresGroupHeaderProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="MeasuresGroupHeader" /> dependency property
        /// </summary>
        /// <value>The identifier for the <see cref="MeasuresGroupHeader"/> dependency property.</value>
        public static readonly DependencyProperty MeasuresGroupHeaderProperty =
            DependencyProperty.Register("MeasuresGroupHeader",
            typeof(object),
            typeof(FieldChooser),
            new PropertyMetadata(
            new PropertyChangedCallback(OnMeasuresGroupHeaderChanged)));

        /// <summary>
        /// Processes the action when MeasuresGroupHeader property is changed.
        /// </summary>
        /// <param name="d">FieldChooser instance.</param>
        /// <param name="e">Property changed arguments.</param>
        private static void OnMeasuresGroupHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            fieldChooser.OnChooserGroupHeaderChanged(e.NewValue, ChooserGroupType.Measures);
        }

        #endregion //MeasuresGroupHeader

        #region GroupHeaderTemplate

        /// <summary>
        /// Gets/sets the GroupHeaderTemplate.
        /// </summary>
        public DataTemplate GroupHeaderTemplate
        {
            get { return (DataTemplate)this.GetValue(FieldChooser.GroupHeaderTemplateProperty); }
            set { this.SetValue(FieldChooser.GroupHeaderTemplateProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="GroupHeaderTemplate" /> dependency property
        /// </summary>
        /// <value>The identifier for the <see cref="GroupHeaderTemplate"/> dependency property.</value>
        public static readonly DependencyProperty GroupHeaderTemplateProperty =
            DependencyProperty.Register("GroupHeaderTemplate",
            typeof(DataTemplate),
            typeof(FieldChooser),
            new PropertyMetadata(
            new PropertyChangedCallback(OnGroupHeaderTemplateChanged)));

        /// <summary>
        /// Processes the action when GroupHeaderTemplate property is changed.
        /// </summary>
        /// <param name="d">FieldChooser instance.</param>
        /// <param name="e">Property changed arguments.</param>
        private static void OnGroupHeaderTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            fieldChooser.GroupHeaderTemplateChanged((DataTemplate)e.NewValue);
        }

        #endregion //GroupHeaderTemplate

        #region RowsItemsSource

        /// <summary>
        /// Gets or sets the items source
        /// </summary>
        public IEnumerable RowsItemsSource
        {
            get { return (IEnumerable)this.GetValue(FieldChooser.RowsItemsSourceProperty); }
            set { this.SetValue(FieldChooser.RowsItemsSourceProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="RowsItemsSource"/> dependency property
        /// </summary>
        public static readonly DependencyProperty RowsItemsSourceProperty = DependencyProperty.Register("RowsItemsSource",
            typeof(IEnumerable), typeof(FieldChooser),
            new PropertyMetadata(new PropertyChangedCallback(OnRowsItemsSourceChanged)));

        /// <summary>
        /// Called when [rows items source changed].
        /// </summary>
        /// <param name="d">The FieldChooser instance.</param>
        /// <param name="e">The instance containing the event data.</param>
        private static void OnRowsItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            fieldChooser.OnChooserGroupItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue, ChooserGroupType.Rows);
        }

        #endregion //RowsItemsSource

        #region FiltersItemsSource

        /// <summary>
        /// Gets or sets the FiltersItemsSource
        /// </summary>
        public IEnumerable FiltersItemsSource
        {
            get { return (IEnumerable)this.GetValue(FieldChooser.FiltersItemsSourceProperty); }
            set { this.SetValue(FieldChooser.FiltersItemsSourceProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="FiltersItemsSource"/> dependency property
        /// </summary>
        public static readonly DependencyProperty FiltersItemsSourceProperty = DependencyProperty.Register("FiltersItemsSource",
            typeof(IEnumerable), typeof(FieldChooser),
            new PropertyMetadata(new PropertyChangedCallback(OnFiltersItemsSourceChanged)));

        /// <summary>
        /// Called when [filters items source changed].
        /// </summary>
        /// <param name="d">The FieldChooser instance.</param>
        /// <param name="e">The instance containing the event data.</param>
        private static void OnFiltersItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            fieldChooser.OnChooserGroupItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue, ChooserGroupType.Filters);
        }
        #endregion //FiltersItemsSource

        #region ColumnsItemsSource
        /// <summary>
        /// Gets or sets the Columns items
        /// </summary>
        public IEnumerable ColumnsItemsSource
        {
            get { return (IEnumerable)this.GetValue(FieldChooser.ColumnsItemsSourceProperty); }
            set { this.SetValue(FieldChooser.ColumnsItemsSourceProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="ColumnsItemsSource"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ColumnsItemsSourceProperty = DependencyProperty.Register("ColumnsItemsSource",
            typeof(IEnumerable), typeof(FieldChooser),
            new PropertyMetadata(new PropertyChangedCallback(OnColumnsItemsSourceChanged)));

        /// <summary>
        /// Called when [columns items source changed].
        /// </summary>
        /// <param name="d">The FieldChooser instance.</param>
        /// <param name="e">The instance containing the event data.</param>
        private static void OnColumnsItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            fieldChooser.OnChooserGroupItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue, ChooserGroupType.Columns);
        }
        #endregion //ColumnsItemsSource

        #region MeasuresItemsSource

        /// <summary>
        /// Gets or sets the MeasuresItemsSource
        /// </summary>
        public IEnumerable MeasuresItemsSource
        {
            get { return (IEnumerable)this.GetValue(FieldChooser.MeasuresItemsSourceProperty); }
            set { this.SetValue(FieldChooser.MeasuresItemsSourceProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="MeasuresItemsSource"/> dependency property
        /// </summary>
        public static readonly DependencyProperty MeasuresItemsSourceProperty = DependencyProperty.Register("MeasuresItemsSource",
            typeof(IEnumerable), typeof(FieldChooser),
            new PropertyMetadata(new PropertyChangedCallback(OnMeasuresItemsSourceChanged)));

        /// <summary>
        /// Called when [measures items source changed].
        /// </summary>
        /// <param name="d">The FieldChooser instance.</param>
        /// <param name="e">The instance containing the event data.</param>
        private static void OnMeasuresItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            fieldChooser.OnChooserGroupItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue, ChooserGroupType.Measures);
        }
        #endregion //MeasuresItemsSource

        #region Default ItemTemplate

        /// <summary>
        /// Gets or sets the default item template.
        /// </summary>
        /// <value>The default item template.</value>
        public DataTemplate DefaultItemTemplate
        {
            get { return (DataTemplate)this.GetValue(DefaultItemTemplateProperty); }
            set { this.SetValue(DefaultItemTemplateProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DefaultItemTemplate" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultItemTemplateProperty =
            DependencyProperty.Register("DefaultItemTemplate", typeof(DataTemplate), typeof(FieldChooser),
            new PropertyMetadata(new PropertyChangedCallback(OnDefaultItemTemplateChanged)));

        /// <summary>
        /// Called when [default item template changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnDefaultItemTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            fieldChooser.OnDefaultItemsTemplateChanged((DataTemplate)e.OldValue, (DataTemplate)e.NewValue);
        }
        #endregion //Default ItemTemplate

        #region MaxDropDownHeight

        /// <summary>
        /// Gets or sets the MaxDropDownHeight
        /// </summary>
        public double MaxDropDownHeight
        {
            get { return (double)GetValue(MaxDropDownHeightProperty); }
            set { SetValue(MaxDropDownHeightProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="MaxDropDownHeight"/> dependency property
        /// </summary>
        public static readonly DependencyProperty MaxDropDownHeightProperty =
            DependencyProperty.Register("MaxDropDownHeight", typeof(double), typeof(FieldChooser), null);

        #endregion //MaxDropDownHeight

        #region Rows

        /// <summary>
        /// Gets rows
        /// </summary>
        /// <value>The rows.</value>
        public ItemCollection Rows
        {
            get
            {
                // The group is created on first access, so reading Rows always returns a usable
                // collection even before a template or items source exists.
                if (RowsGroup == null)
                    SetChooserGroup(ChooserGroupType.Rows, new FieldChooserGroup(ChooserGroupType.Rows));
                return RowsGroup.Items;
            }
        }

        #endregion //Rows

        #region Columns

        /// <summary>
        /// Gets columns
        /// </summary>
        /// <value>The columns.</value>
        public ItemCollection Columns
        {
            get
            {
                // The group is created on first access, as with Rows.
                if (ColumnsGroup == null)
                    SetChooserGroup(ChooserGroupType.Columns, new FieldChooserGroup(ChooserGroupType.Columns));
                return ColumnsGroup.Items;
            }
        }

        #endregion //Columns

        #region Filters
        /// <summary>
        /// Gets filters
        /// </summary>
        /// <value>The filters.</value>
        public ItemCollection Filters
        {
            get
            {
                // The group is created on first access, as with Rows.
                if (FiltersGroup == null)
                    SetChooserGroup(ChooserGroupType.Filters, new FieldChooserGroup(ChooserGroupType.Filters));
                return FiltersGroup.Items;
            }
        }
        #endregion //Filters

        #region Measures

        /// <summary>
        /// Gets Measures
        /// </summary>
        /// <value>The measures.</value>
        public ItemCollection Measures
        {
            get
            {
                // The group is created on first access, as with Rows.
                if (MeasuresGroup == null)
                    SetChooserGroup(ChooserGroupType.Measures, new FieldChooserGroup(ChooserGroupType.Measures));
                return MeasuresGroup.Items;
            }
        }
        #endregion //Measures

        #endregion //Public Properties

        #region Internal Properties
        /// <summary>
        /// Gets or sets the pivot grid that owns this field chooser
        /// </summary>
        /// <value>The owner.</value>
        internal XamPivotGrid Owner
        {
            get { return _owner; }
            set
            {
                // Assigning the same owner again does nothing, so handlers are never attached
                // twice.
                if (_owner != value)
                {
                    // The old owner's PropertyChanged handler and the old data source's collection
                    // handlers are detached before the field changes, because afterwards the old
                    // instances can no longer be reached.
                    if (_owner != null)
                    {
                        _owner.PropertyChanged -= XamPivotGrid_PropertyChanged;
                        if (_olapViewModel != null)
                        {
                            UnsubscribeDataSource();
                        }
                    }

                    _owner = value;
                    if (_owner != null)
                    {
                        _owner.PropertyChanged += XamPivotGrid_PropertyChanged;
                        // The new owner's current data source is hooked at once, since its
                        // PropertyChanged only reports later replacements.
                        SubscribeDataSource(_owner.DataSource);
                    }
                }
            }
        }
        #endregion //Internal Properties

        #region Public methods

        /// <summary>
        /// When implemented in a derived class, is invoked whenever application 
        /// code or internal processes (such as a rebuilding layout pass) call
        /// <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms,
        /// this means the method is called just before a UI element displays in an
        /// application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Groups hosted in the panels of the previous template are detached first, so they can
            // be added to the new panels without having two parents.
            if (_rowsGroupPanel != null)
                _rowsGroupPanel.Children.Clear();

            if (_columnsGroupPanel != null)
                _columnsGroupPanel.Children.Clear();

            if (_filtersGroupPanel != null)
                _filtersGroupPanel.Children.Clear();

            if (_measuresGroupPanel != null)
                _measuresGroupPanel.Children.Clear();

            // Missing template parts yield null panels, and groups are then kept but not shown.
            this._rowsGroupPanel = this.GetTemplateChild("RowsGroupPanel") as Panel;
            this._columnsGroupPanel = this.GetTemplateChild("ColumnsGroupPanel") as Panel;
            this._filtersGroupPanel = this.GetTemplateChild("FiltersGroupPanel") as Panel;
            this._measuresGroupPanel = this.GetTemplateChild("MeasuresGroupPanel") as Panel;

            // Preparing the groups to be added on the UI

            this.SetChooserGroup(ChooserGroupType.Rows, RowsGroup);
            // Each existing group is passed back through SetChooserGroup to re-host it in the new
            // panel and refresh its header, templates and owner. A null group is skipped.
            this.SetChooserGroup(ChooserGroupType.Columns, ColumnsGroup);
            this.SetChooserGroup(ChooserGroupType.Filters, FiltersGroup);
            this.SetChooserGroup(ChooserGroupType.Measures, MeasuresGroup);
        }

        /// <summary>
        /// Raises the <see cref="SelectionChanged"/> event.
        /// </summary>
        protected virtual void OnItemIsSelectedChanged(FieldChooserSelectionChangedEventArgs args)
        {
            if (this.SelectionChanged != null)
                SelectionChanged(this, args);
        }

        /// <summary>
        /// Raises the <see cref="DataSourceUpdate"/> event.
        /// </summary>
        /// <param name="args">The args.</param>
        protected virtual void OnDataSourceUpdate(FieldChooserDataSourceUpdateEventArgs args)
        {
            if (this.DataSourceUpdate != null)
                DataSourceUpdate(this, args);
        }

        /// <summary>
        /// Raises the <see cref="E:IsOpenChanged"/> event.
        /// </summary>
        protected virtual void OnIsOpenChanged()
        {
            if (this.IsOpenChanged != null)
                IsOpenChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Changes the control's visual state(s)
        /// </summary>
        /// <param name="stateName">New state</param>
        /// <param name="useTransitions">True to use standard visual state
        /// group transitions.</param>
        protected virtual void GoToState(string stateName, bool useTransitions)
        {
            VisualStateManager.GoToState(this, stateName, useTransitions);
        }

        #endregion //Public methods

        #region Internal methods

        /// <summary>
        /// Updates the selection for the item and raises the <see cref="SelectionChanged"/> event.
        /// </summary>
        internal void ItemSelectionChanged(FieldChooserItem item)
        {
            // The event args are built before the lists change, and the event is raised after the
            // item has been added to or removed from SelectedItems.
            FieldChooserSelectionChangedEventArgs e = new FieldChooserSelectionChangedEventArgs(item);

            // A second call for the same item reverses the first, so SelectedItems tracks the
            // current check state.
            if (_selectedItemsList.Contains(item))
                _selectedItemsList.Remove(item);
            else
                _selectedItemsList.Add(item);

            OnItemIsSelectedChanged(e);

            // A check change caused by syncing to the data source already matches the data source,
            // so it is not queued to be applied when the list closes.
            if (item.IsSyncToDataSource)
                return;

            // Pending changes toggle as well. Checking and then unchecking an item before the list
            // closes cancels out, and nothing is sent to the data source.
            if (_selectionChangedItems.Contains(item))
            {
                _selectionChangedItems.Remove(item);
            }
            else
            {
                _selectionChangedItems.Add(item);
            }
        }
        #endregion //Internal methods

        #region Private methods

        private int GetItemInsertIndex(int index, FieldChooserItem item, IAreaItemViewModel newAreaItem, IList<IAreaItemViewModel> targetCollection)
        {
            // Handlers of DataSourceUpdate may change e.Index. The value they leave is the one
            // returned.
            FieldChooserDataSourceUpdateEventArgs e = new FieldChooserDataSourceUpdateEventArgs(index, item, newAreaItem, targetCollection);

            this.OnDataSourceUpdate(e);

            return e.Index;
        }

        /// <summary>
        /// Called when [is open changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooser fieldChooser = (FieldChooser)d;
            // The visual state changes without transitions before any pending changes are applied.
            if (fieldChooser.IsOpen)
                fieldChooser.GoToState("Opened", false);
            else
                fieldChooser.GoToState("Normal", false);

            fieldChooser.RaiseIsOpenChanged();
        }

        /// <summary>
        /// Called when [group header template changed].
        /// </summary>
        /// <param name="dataTemplate">The data template.</param>
        private void GroupHeaderTemplateChanged(DataTemplate dataTemplate)
        {
            // Only groups that already exist get the template here. Groups created later get it in
            // PrepareChoserGroup.
            if (RowsGroup != null)
                RowsGroup.HeaderTemplate = dataTemplate;

            if (ColumnsGroup != null)
                ColumnsGroup.HeaderTemplate = dataTemplate;

            if (FiltersGroup != null)
                FiltersGroup.HeaderTemplate = dataTemplate;

            if (MeasuresGroup != null)
                MeasuresGroup.HeaderTemplate = dataTemplate;
        }

        /// <summary>
        /// Called when [default items template changed].
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnDefaultItemsTemplateChanged(DataTemplate oldValue, DataTemplate newValue)
        {
            if (this.RowsGroup != null)
                this.RowsGroup.ItemTemplate = newValue;

            if (this.ColumnsGroup != null)
                this.ColumnsGroup.ItemTemplate = newValue;

            if (this.FiltersGroup != null)
                this.FiltersGroup.ItemTemplate = newValue;

            if (this.MeasuresGroup != null)
                this.MeasuresGroup.ItemTemplate = newValue;
        }

        /// <summary>
        /// Pending check changes reach the data source only when the list closes, and only if an
        /// owner with a data source exists.
        /// </summary>
        private void RaiseIsOpenChanged()
        {
            // Opening the list, or closing it with nothing pending, only raises IsOpenChanged.
            if (!this.IsOpen && this.Owner != null && this.Owner.DataSource != null && _selectionChangedItems.Count > 0)
            {
                // DeferredLayoutUpdate is forced on so that all the adds and removes below are
                // laid out once, and it is then set back to the caller's value rather than to
                // false.
                bool deferredlayout = this.Owner.DataSource.DeferredLayoutUpdate;
                this.Owner.DataSource.DeferredLayoutUpdate = true;

                // Areas are processed in a fixed order: rows, columns, filters, measures. A move
                // out of an earlier area is therefore handled by the target area's pass.
                if (RowsGroup != null)
                    ProcessSelectedItems(this.Owner.DataSource, this.Owner.DataSource.Rows, Synetors.Controls.Grids.ChooserGroupType.Rows);

                if (ColumnsGroup != null)
                    ProcessSelectedItems(this.Owner.DataSource, this.Owner.DataSource.Columns, Synetors.Controls.Grids.ChooserGroupType.Columns);

                if (FiltersGroup != null)
                    ProcessSelectedItems(this.Owner.DataSource, this.Owner.DataSource.Filters, Synetors.Controls.Grids.ChooserGroupType.Filters);

                if (MeasuresGroup != null)
                    ProcessSelectedItems(this.Owner.DataSource, this.Owner.DataSource.Measures, Synetors.Controls.Grids.ChooserGroupType.Measures);

                // Pending changes are cleared only after every area has been processed, so each
                // pass sees the full set.
                _selectionChangedItems.Clear();

                this.Owner.DataSource.DeferredLayoutUpdate = deferredlayout;
            }

            // IsOpenChanged is raised after the data source has been updated, whether or not there
            // were changes.
            this.OnIsOpenChanged();
        }

        private void SubscribeDataSource(Synetors.Olap.IOlapViewModel olapViewModel)
        {
            // The view model is stored even when null, so a later UnsubscribeDataSource returns
            // early instead of detaching from nothing.
            _olapViewModel = olapViewModel;

            if (_olapViewModel == null)
            {
                return;
            }

            ((SwapCollection<IAreaItemViewModel>)this._olapViewModel.Rows).CollectionChanged += DataSourceRows_CollectionChanged;
            ((SwapCollection<IAreaItemViewModel>)this._olapViewModel.Columns).CollectionChanged += DataSourceColumns_CollectionChanged;
            ((SwapCollection<IAreaItemViewModel>)this._olapViewModel.Filters).CollectionChanged += DataSourceFilters_CollectionChanged;
            ((SwapCollection<IAreaItemViewModel>)this._olapViewModel.Measures).CollectionChanged += DataSourceMeasures_CollectionChanged;
        }

        /// <summary>
        /// Brings the check state of every group in line with the current data source after the
        /// data source is replaced.
        /// </summary>
        private void SyncCheckedItemsToDataSource()
        {
            // When there is no data source, every checked item is unchecked, because no field can
            // be placed.
            if (this._olapViewModel == null)
            {
                foreach (FieldChooserItem fci in this.SelectedItems)
                    fci.IsSelected = false;
                return;
            }

            this.VerifyGroupItemIsSelected(ChooserGroupType.Rows);
            this.VerifyGroupItemIsSelected(ChooserGroupType.Columns);
            this.VerifyGroupItemIsSelected(ChooserGroupType.Filters);
            this.VerifyGroupItemIsSelected(ChooserGroupType.Measures);
        }

        /// <summary>
        /// Only pending items whose group matches groupType are applied to this area's collection.
        /// </summary>
        private void ProcessSelectedItems(IOlapViewModel olapViewModel, AreaItemsCollection collection, ChooserGroupType groupType)
        {
            foreach (FieldChooserItem item in _selectionChangedItems)
            {
                if (item.ChooserGroup.GroupType != groupType)
                    continue;

                ProcessChangedAreaItemData(item, olapViewModel, collection);
            }

            return;
        }

        /// <summary>
        /// function that process the updates made for the field chooser in data model
        /// </summary>
        /// <param name="item">areaitem based object</param>
        /// <param name="dataSource">olap view model instance</param>
        /// <param name="itemsCollection">destination of the specified item</param>
        private void ProcessChangedAreaItemData(FieldChooserItem item, IOlapViewModel dataSource, AreaItemsCollection itemsCollection)
        {
            IAreaItemViewModel originalAreaItem;
            AreaItemsCollection originalCollection;
            IMeasure measure;
            IHierarchy hierarchy;
            int itemInsertIndex;

            if (dataSource == null)
                return;

            if (dataSource.Cube == null)
                return;

            // The current area item for the field is looked up by unique name: for measures by
            // Measure.UniqueName, for every other group by Hierarchy.UniqueName.
            if (item.ChooserGroup.GroupType == ChooserGroupType.Measures)
                originalAreaItem = itemsCollection.OfType<IMeasureViewModel>().FirstOrDefault(mvm => mvm.Measure.UniqueName == item.FieldUniqueName);
            else
                originalAreaItem = itemsCollection.OfType<IFilterViewModel>().FirstOrDefault(fvm => fvm.Hierarchy.UniqueName == item.FieldUniqueName);

            // A field that is not yet in its target area is being checked and must be added. A
            // field that is already there is being unchecked and is removed in the else branch.
            if (originalAreaItem == null)
            {
                // The area item was not found in the target collection, then search it in the other areas
                if (this.TryGetAreaItem(dataSource, item.FieldUniqueName, item.ChooserGroup.GroupType, out originalAreaItem,  out originalCollection ))
                {
                    // Turn the property IsSwitchingAreaItemLocation in true to avoid duplicate notifications in areaitemscollections because the remove and add
                    dataSource.IsSwitchingAreaItemLocation = true;
                    // The remove here and the add below together make one move, and the flag stays
                    // set until the add has finished.
                    originalCollection.Remove(originalAreaItem);
                }

                // The field is in no area yet, so a view model is built from the cube. A field
                // that is missing from the cube is skipped without changing anything.
                if (originalAreaItem == null)
                {
                    if (item.ChooserGroup.GroupType == ChooserGroupType.Measures)
                    {
                        measure = dataSource.Cube.Measures.FirstOrDefault(m => m.UniqueName == item.FieldUniqueName);

                        if (measure == null)
                            return;

                        originalAreaItem = dataSource.CreateMeasureViewModel(measure);
                    }
                    else
                    {
                        hierarchy = dataSource.Cube.Dimensions.SelectMany(d => d.Hierarchies).FirstOrDefault(h => h.UniqueName == item.FieldUniqueName);

                        if (hierarchy == null)
                            return;

                        // Checking if the filter already exist in other hierachies in the columns/rows or filters
                        originalAreaItem = ((DataSourceBase)dataSource).GetFilterViewModelFromHierarchy(hierarchy);
                        if (originalAreaItem == null)
                            originalAreaItem = dataSource.CreateFilterViewModel(hierarchy);
                    }

                }

                // The default position keeps the area in field ordinal order relative to the other
                // checked fields of the same group.
                itemInsertIndex = GetInsertIndex(item, itemsCollection);

                // Raising the DataSourceUpdate event to allow modifications in the index that
                // will be used to insert the new item.

                itemInsertIndex = GetItemInsertIndex(itemInsertIndex, item, originalAreaItem, itemsCollection);

                // An index of -1, or one past the end, appends the item. For example, -1 with 3
                // items adds at position 3.
                if (itemInsertIndex == -1 || itemInsertIndex > itemsCollection.Count)
                    itemsCollection.Add(originalAreaItem);
                else
                    itemsCollection.Insert(itemInsertIndex, originalAreaItem);

                // The flag is cleared only after the item has reached its new area.
                dataSource.IsSwitchingAreaItemLocation = false;
            }
            else
            {
                // The field is already present, so this pending change is an uncheck.
                itemsCollection.Remove(originalAreaItem);
            }
        }

        /// <summary>
        /// Looks for the field's hierarchy in the row, column and filter areas other than the
        /// target, in that order, and returns the first match with the collection that holds it.
        /// Measure areas are never searched.
        /// </summary>
        private bool TryGetAreaItem(IOlapViewModel dataSource, string fieldUniqueName, ChooserGroupType groupType, out IAreaItemViewModel areaItemViewModel, out AreaItemsCollection itemCollection)
        {
            areaItemViewModel = null;
            itemCollection = null;

            if (groupType != ChooserGroupType.Rows)
            {
                areaItemViewModel = dataSource.Rows.OfType<IFilterViewModel>().FirstOrDefault(fvm => fvm.Hierarchy.UniqueName == fieldUniqueName);
                if (areaItemViewModel != null)
                {
                    itemCollection = dataSource.Rows;
                    return true;
                }
            }

            if (groupType != ChooserGroupType.Columns)
            {
                areaItemViewModel = dataSource.Columns.OfType<IFilterViewModel>().FirstOrDefault(fvm => fvm.Hierarchy.UniqueName == fieldUniqueName);
                if (areaItemViewModel != null)
                {
                    itemCollection = dataSource.Columns;
                    return true;
                }
            }

            if (groupType != ChooserGroupType.Filters)
            {
                areaItemViewModel = dataSource.Filters.OfType<IFilterViewModel>().FirstOrDefault(fvm => fvm.Hierarchy.UniqueName == fieldUniqueName);
                if (areaItemViewModel != null)
                {
                    itemCollection = dataSource.Filters;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the Insert Index where the item will inserted
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
        private int GetInsertIndex(FieldChooserItem item, AreaItemsCollection items)
        {
            // An empty area falls back to the item's own FieldOrdinal, so ordinal 0 inserts at 0
            // and any larger ordinal appends.
            if (items.Count == 0)
                return item.FieldOrdinal;

            int index = -1;
            int lastMatchIndex = -1;

            //we get all the fields from the item chooser which are selected,
            // also they must belong to the same type to which the current item belongs
            IEnumerable<FieldChooserItem> selectedChooserItems = SelectedItems.Where(i => i.ChooserGroup == item.ChooserGroup);

            // The loop walks the area in order and stops at the first checked field with a higher
            // ordinal. For example, area [A(2), B(5)] and a new ordinal 4 give index 1, and a new
            // ordinal 7 gives lastMatchIndex 1 and so index 2.
            for (int i = 0; i < items.Count; i++)
            {
                IAreaItemViewModel areaItem = items[i];
                FieldChooserItem originalChooserItem = null;

                if (item.ChooserGroup.GroupType == ChooserGroupType.Measures)
                {
                    originalChooserItem = selectedChooserItems.FirstOrDefault(chi => chi.FieldUniqueName == ((IMeasureViewModel)areaItem).Measure.UniqueName);
                }
                else
                {
                    IFilterViewModel filterItem = areaItem as IFilterViewModel;
                    // Area items that are not filter view models take no part in ordering for
                    // rows, columns and filters.
                    if (filterItem == null)
                        continue;

                    originalChooserItem = selectedChooserItems.FirstOrDefault(chi => chi.FieldUniqueName == filterItem.Hierarchy.UniqueName);
                }

                if (originalChooserItem != null)
                {
                    lastMatchIndex = i;

                    if (item.FieldOrdinal < originalChooserItem.FieldOrdinal)
                    {
                        index = i;
                        break;
                    }
                }

            }

            // When no later-ordered field is found, the item goes right after the last matched
            // one. When nothing matched, -1 is returned and the caller appends.
            if (index == -1 && lastMatchIndex != -1)
            {
                index = lastMatchIndex + 1;
            }

            return index;
        }

        private void UnsubscribeDataSource()
        {
            if (_olapViewModel == null)
            {
                return;
            }

            ((SwapCollection<IAreaItemViewModel>)this._olapViewModel.Rows).CollectionChanged -= DataSourceRows_CollectionChanged;
            ((SwapCollection<IAreaItemViewModel>)this._olapViewModel.Columns).CollectionChanged -= DataSourceColumns_CollectionChanged;
            ((SwapCollection<IAreaItemViewModel>)this._olapViewModel.Filters).CollectionChanged -= DataSourceFilters_CollectionChanged;
            ((SwapCollection<IAreaItemViewModel>)this._olapViewModel.Measures).CollectionChanged -= DataSourceMeasures_CollectionChanged;

            // Clearing the reference makes a second call a no-op.
            this._olapViewModel = null;
        }

        private void XamPivotGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a replaced DataSource matters here. The old collections are detached, the new
            // ones hooked, and the checks re-synced in that order.
            if (e.PropertyName == "DataSource")
            {
                UnsubscribeDataSource();
                SubscribeDataSource(this._owner.DataSource);

                SyncCheckedItemsToDataSource();
            }
        }

        private void VerifyGroupItemIsSelected(ChooserGroupType groupType)
        {
            FieldChooserGroup chooserGroup = this.GetChooserGroup(groupType);

            if (chooserGroup != null)
                this.VerifyGroupItemIsSelected(chooserGroup);
        }

        /// <summary>
        /// Items may be data objects instead of FieldChooserItem instances, and the container is
        /// used in that case. Items whose container has not been generated are skipped.
        /// </summary>
        private void VerifyGroupItemIsSelected(FieldChooserGroup chooserGroup)
        {
            FieldChooserItem chooserItem;

            foreach (object item in chooserGroup.Items)
            {
                // First check if the item IS A FieldChooserItem
                chooserItem = item as FieldChooserItem;

                // If not then retrive the fieldchooser item using the container generator
                if (chooserItem == null)
                    chooserItem = chooserGroup.ItemContainerGenerator.ContainerFromItem(item) as FieldChooserItem;

                // Check if the item is a FieldChooserItem
                if (chooserItem != null && chooserItem.ChooserGroup != null)
                    chooserItem.VerifyItemIsSelected();
            }
        }

        private void DataSourceRows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems is null for notifications that add nothing, such as removes and resets.
            // Only added items can require moving a chooser entry between groups.
            if (e.NewItems != null)
                this.VerifyNewItemGroup(e.NewItems, ChooserGroupType.Rows);

            // The check state is re-verified on every change to the area, including removes.
            this.VerifyGroupItemIsSelected(ChooserGroupType.Rows);
        }

        private void DataSourceColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                this.VerifyNewItemGroup(e.NewItems, ChooserGroupType.Columns);

            this.VerifyGroupItemIsSelected(ChooserGroupType.Columns);
        }

        private void DataSourceFilters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                this.VerifyNewItemGroup(e.NewItems, ChooserGroupType.Filters);

            this.VerifyGroupItemIsSelected(ChooserGroupType.Filters);
        }

        private void DataSourceMeasures_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Added measures are not matched against other groups. Only the check state is
            // refreshed.
            this.VerifyGroupItemIsSelected(ChooserGroupType.Measures);
        }

        /// <summary>
        /// This function is to prevent a item that is already in a Area is also added
        /// to another area by a "Drag and drop" or a "Copy and paste" operation.
        /// It will remove the item from its old area.
        /// </summary>
        private void VerifyNewItemGroup(IList items, ChooserGroupType groupType)
        {
            // When a hierarchy is added to one area, its chooser entry is moved out of whichever
            // other group lists it and into the target group's items source.
            if (items == null)
                return;

            FieldChooserGroup group = this.GetChooserGroup(groupType);

            if (group == null)
                return;

            FieldChooserGroup sourceGroup = null;
            object item = null;

            if (TryGetSourceItemFromGroup(items, group, out item, out sourceGroup))
            {
                // The entry is moved only when the target group is bound to an observable IList.
                // Otherwise nothing is removed or added.
                IList targetList = this.GetTargetList(group);

                if (targetList == null)
                    return;

                // The entry is removed from the source group before it is added to the target, so
                // it is never listed in both.
                if (RemoveGroupItem(sourceGroup, item))
                    targetList.Add(item);
            }
        }

        private bool RemoveGroupItem(FieldChooserGroup chooserGroup, object item)
        {
            // A group without an ItemsSource holds its items directly, so they are removed from
            // Items.
            if (chooserGroup.ItemsSource == null)
            {
                chooserGroup.Items.Remove(item);
                return true;
            }

            // Any IList source counts as handled. The removal itself happens only when the list
            // also raises change notifications, so the group display follows it.
            IList sourceList = chooserGroup.ItemsSource as IList;

            if (sourceList != null)
            {
                INotifyCollectionChanged collection = chooserGroup.ItemsSource as INotifyCollectionChanged;

                if (collection != null)
                {
                    sourceList.Remove(item);
                }

                // Sources that are not an IList cannot be edited, so false is returned and the
                // caller adds nothing.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the target group's source only when it is an IList that raises change
        /// notifications, so an added entry shows up in the group. Any other source returns null.
        /// </summary>
        private IList GetTargetList(FieldChooserGroup chooserGroup)
        {
            if (chooserGroup.ItemsSource != null)
            {
                IList targetList = chooserGroup.ItemsSource as IList;

                if (targetList != null)
                {
                    INotifyCollectionChanged collection = chooserGroup.ItemsSource as INotifyCollectionChanged;
                    if (collection != null)
                        return targetList;
                }

            }

            return null;
        }

        /// <summary>
        /// Source groups are tried in the order rows, columns, filters, skipping the target's own
        /// type. Measures are never a source, and the first match wins.
        /// </summary>
        private bool TryGetSourceItemFromGroup(IList items, FieldChooserGroup targetGroup, out object sourceItem,  out FieldChooserGroup sourceGroup)
        {
            sourceGroup = null;
            sourceItem = null;

            if (targetGroup.GroupType != ChooserGroupType.Rows)
            {
                sourceItem = GetSourceItemFromGroup(items, ChooserGroupType.Rows);
                if (sourceItem != null)
                {
                    sourceGroup = this.RowsGroup;
                    return true;
                }
            }

            if (targetGroup.GroupType != ChooserGroupType.Columns)
            {
                sourceItem = GetSourceItemFromGroup(items, ChooserGroupType.Columns);
                if (sourceItem != null)
                {
                    sourceGroup = this.ColumnsGroup;
                    return true;
                }
            }

            if (targetGroup.GroupType != ChooserGroupType.Filters)
            {
                sourceItem = GetSourceItemFromGroup(items, ChooserGroupType.Filters);
                if (sourceItem != null)
                {
                    sourceGroup = this.FiltersGroup;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the value in a chooser group if a specific item is in the group
        /// </summary>
        /// <param name="items">items to find</param>
        /// <param name="groupType">chooser group</param>
        /// <returns></returns>
        private object GetSourceItemFromGroup(IList items, ChooserGroupType groupType)
        {
            var group = this.GetChooserGroup(groupType);
            if (group == null)
                return null;


            // Only groups bound to an observable IList can give up an entry, which matches what
            // RemoveGroupItem can remove.
            if (group.ItemsSource == null)
                return null;

            IList sourceList = group.ItemsSource as IList;

            if (sourceList == null)
                return null;

            INotifyCollectionChanged collection = group.ItemsSource as INotifyCollectionChanged;

            if (collection == null)
                return null;
            
            // Only filter view models among the new items are matched. The first match is
            // returned, so at most one entry is moved for each notification.
            foreach (IAreaItemViewModel newArea in items)
            {
                IFilterViewModel newFilter = newArea as IFilterViewModel;

                if (newFilter == null)
                    continue;

                foreach (object item in group.Items)
                {
                    FieldChooserItem chooserItem = item as FieldChooserItem;

                    if (chooserItem != null)
                    {
                        if (chooserItem.FieldUniqueName != newFilter.Hierarchy.UniqueName)
                            continue;

                        return item;
                    }

                    // Plain data items are matched through reflection on the public property named
                    // by FieldUniqueNameMemberPath.
                    string fieldName = (string)item.GetType().GetProperty(FieldUniqueNameMemberPath).GetValue(item, null);

                    if (fieldName == newFilter.Hierarchy.UniqueName)
                        return item;
                }
            }

            return null;
        }

        private FieldChooserGroup GetChooserGroup(ChooserGroupType groupType)
        {
            switch (groupType)
            {
                case ChooserGroupType.Rows:
                    return this.RowsGroup;
                case ChooserGroupType.Columns:
                    return this.ColumnsGroup;
                case ChooserGroupType.Filters:
                    return this.FiltersGroup;
                case ChooserGroupType.Measures:
                // Any value outside the first three cases resolves to the measures group.
                default:
                    return this.MeasuresGroup;
            }
        }

        /// <summary>
        /// The old group is detached from its panel and from this chooser before the new one is
        /// stored and prepared. Value may be null, which only detaches the old group.
        /// </summary>
        private void SetChooserGroup(ChooserGroupType groupType, FieldChooserGroup value)
        {
            switch (groupType)
            {
                case ChooserGroupType.Rows:
                    this.CleanChooserGroup(this.RowsGroup, this._rowsGroupPanel);
                    this.RowsGroup = value;
                    this.PrepareChoserGroup(RowsGroup, this._rowsGroupPanel, ChooserGroupType.Rows);
                    break;
                case ChooserGroupType.Columns:
                    this.CleanChooserGroup(this.ColumnsGroup, this._columnsGroupPanel);
                    this.ColumnsGroup = value;
                    this.PrepareChoserGroup(ColumnsGroup, this._columnsGroupPanel, ChooserGroupType.Columns);
                    break;
                case ChooserGroupType.Filters:
                    this.CleanChooserGroup(this.FiltersGroup, this._filtersGroupPanel);
                    this.FiltersGroup = value;
                    this.PrepareChoserGroup(FiltersGroup, this._filtersGroupPanel, ChooserGroupType.Filters);
                    break;
                case ChooserGroupType.Measures:
                // Any value outside the first three cases is treated as measures.
                default:
                    this.CleanChooserGroup(this.MeasuresGroup, this._measuresGroupPanel);
                    this.MeasuresGroup = value;
                    this.PrepareChoserGroup(MeasuresGroup, this._measuresGroupPanel, ChooserGroupType.Measures);
                    break;
            }
        }

        private void CleanChooserGroup(FieldChooserGroup group, Panel hostPanel)
        {
            if (group != null)
            {
                group.FieldChooser = null;
                // The old group is reset so that a detached group no longer refers back to this
                // chooser or uses its template.
                group.ItemTemplate = null;

                if (hostPanel != null)
                    hostPanel.Children.Remove(group);
            }
        }

        /// <summary>
        /// Copies the chooser's current owner, item template, display path, header and header
        /// template into the group. DisplayMemberPath is a plain property, so later changes to it
        /// do not reach groups that are already prepared.
        /// </summary>
        private void PrepareChoserGroup(FieldChooserGroup group, Panel hostPanel, ChooserGroupType groupType)
        {
            if (group != null)
            {
                group.FieldChooser = this;
                group.ItemTemplate = this.DefaultItemTemplate;
                group.DisplayMemberPath = this.DisplayMemberPath;
                group.Header = GetGroupHeader(groupType);
                group.HeaderTemplate = GroupHeaderTemplate;

                // Without a template panel the group is set up but not shown. OnApplyTemplate
                // hosts it later.
                if (hostPanel != null)
                    hostPanel.Children.Add(group);
            }
        }

        private object GetGroupHeader(ChooserGroupType groupType)
        {
            switch (groupType)
            {
                case ChooserGroupType.Rows:
                    return this.RowsGroupHeader;
                case ChooserGroupType.Columns:
                    return this.ColumnsGroupHeader;
                case ChooserGroupType.Filters:
                    return this.FiltersGroupHeader;
                case ChooserGroupType.Measures:
                default:
                    return this.MeasuresGroupHeader;
            }
        }

        /// <summary>
        /// A source set before the group exists creates the group, so the items are not lost.
        /// </summary>
        private void OnChooserGroupItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue, ChooserGroupType groupType)
        {
            FieldChooserGroup chooserGroup = this.GetChooserGroup(groupType);
            if (chooserGroup == null)
            {
                chooserGroup = new FieldChooserGroup(groupType);
                this.SetChooserGroup(groupType, chooserGroup);
            }

            chooserGroup.ItemsSource = newValue;
        }

        /// <summary>
        /// Only existing groups are updated here. Groups created later read the header in
        /// PrepareChoserGroup.
        /// </summary>
        private void OnChooserGroupHeaderChanged(object newValue, ChooserGroupType groupType)
        {
            switch (groupType)
            {
                case ChooserGroupType.Rows:
                    if (this.RowsGroup != null)
                        this.RowsGroup.Header = newValue;
                    break;
                case ChooserGroupType.Columns:
                    if (this.ColumnsGroup != null)
                        this.ColumnsGroup.Header = newValue;
                    break;
                case ChooserGroupType.Filters:
                    if (this.FiltersGroup != null)
                        this.FiltersGroup.Header = newValue;
                    break;
                case ChooserGroupType.Measures:
                default:
                    if (this.MeasuresGroup != null)
                        this.MeasuresGroup.Header = newValue;
                    break;
            }
        }
        #endregion //Private methods

        #region Members

        /// <summary>
        /// Checked items in toggle order. SelectedItems exposes this list read-only.
        /// </summary>
        private IList<FieldChooserItem> _selectedItemsList;
        /// <summary>
        /// Check changes not yet applied to the data source. They are consumed and cleared when the
        /// list closes.
        /// </summary>
        private IList<FieldChooserItem> _selectionChangedItems = new List<FieldChooserItem>();

        private Panel _rowsGroupPanel;
        private Panel _columnsGroupPanel;
        private Panel _filtersGroupPanel;
        private Panel _measuresGroupPanel;

        private XamPivotGrid _owner;
        /// <summary>
        /// The data source whose area collections are currently hooked, kept so the handlers can be
        /// detached from the same instances later.
        /// </summary>
        private IOlapViewModel _olapViewModel;
        #endregion Members
    }
}
