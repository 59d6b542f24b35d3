/*
 * Pivot grid that adds row and column group-by views. The constructor installs a grouping layout
 * and rows manager, and OnApplyTemplate hands the template's rows-area panel and first-column
 * separator to that layout before the base template runs. Each time a data source is set,
 * UseRowGroupByView is bound two-way to its MergeHierarchySettings.AllowMergeOfRowsGroups.
 * UseColumnGroupByView writes its value into AllowMergeOfColumns, or only rearranges the layout
 * when the two already match. The group-by settings objects are created on first read and are
 * attached to this grid again on each read.
 */
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Grids.Primitives;
using Synetors.Olap;
using Synetors.Olap.Core;
using Synetors.Controls.Grids.Grouping;
using System.Windows.Data;

namespace Synetors.Controls.Grids
{
    public class XamPivotGridGrouping : XamPivotGrid
    {
        #region Members

        ColumnGroupBySettings _columnGroupBySettings;
        RowGroupBySettings _rowGroupBySettings;
        /// <summary>
        /// Both properties are registered in the static constructor with change callbacks that
        /// raise PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty UseColumnGroupByViewProperty;
        public static readonly DependencyProperty UseRowGroupByViewProperty; 
        #endregion //Members

        #region Constructor

        static XamPivotGridGrouping()
		{
            UseColumnGroupByViewProperty = DependencyProperty.Register("UseColumnGroupByView",typeof(bool),typeof(XamPivotGridGrouping),new PropertyMetadata(new PropertyChangedCallback(UseColumnGroupByViewChanged)));
            UseRowGroupByViewProperty = DependencyProperty.Register("UseRowGroupByView",typeof(bool),typeof(XamPivotGridGrouping),new PropertyMetadata(new PropertyChangedCallback(UseRowGroupByViewChanged)));

            // Lets themes supply a default style keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XamPivotGridGrouping) , new FrameworkPropertyMetadata(typeof(XamPivotGridGrouping)));
        }

        public XamPivotGridGrouping()
        {
            // Both are set before any template or data source is applied, since OnApplyTemplate
            // casts GridLayout to GroupingGridLayout.
            this.RowsManager = new RowsManager(this);
            this.GridLayout = new GroupingGridLayout(this);   
        } 
        #endregion //Constructor

        #region Properties

        #region Internal

        internal GroupingFlatDataSource.DataSourceState GroupingDataSourceState
        {
            get
            {
                // Null when the current state is not the grouping data source's state type.
                return this.DataSourceState as GroupingFlatDataSource.DataSourceState;
            }
        }

        #endregion //Internal

        #region Public

        #region UseColumnGroupByView

        public bool UseColumnGroupByView
        {
            get { return (bool)this.GetValue(UseColumnGroupByViewProperty); }
            set { this.SetValue(UseColumnGroupByViewProperty, value); }
        }

        private static void UseColumnGroupByViewChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var xamDataGrid = (XamPivotGridGrouping)obj;
            // Acts only when the source is a GroupingFlatDataSource with a result; otherwise the
            // change only raises the property notification.
            if (xamDataGrid.DataSource != null && xamDataGrid.DataSource.Result != null && xamDataGrid.DataSource is GroupingFlatDataSource)
            {
                // When the merge flag already equals the new value the layout is arranged
                // directly; otherwise only the flag is assigned.
                if ((xamDataGrid.DataSource as GroupingFlatDataSource).MergeHierarchySettings.AllowMergeOfColumns == (bool)e.NewValue)
                    xamDataGrid.ArrangeLayout();
                else
                (xamDataGrid.DataSource as GroupingFlatDataSource).MergeHierarchySettings.AllowMergeOfColumns = (bool)e.NewValue;
            }

            xamDataGrid.OnUseColumnGroupByViewChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        /// <summary>
        /// Raised when value of UseColumnGroupByView property is changed.
        /// </summary>
        /// <param name="newValue">New value.</param>
        /// <param name="oldValue">Old value.</param>
        protected virtual void OnUseColumnGroupByViewChanged(bool newValue, bool oldValue)
        {
            this.OnPropertyChanged("UseColumnGroupByView");
        }
        #endregion //UseColumnGroupByView

        #region UseRowGroupByView	
        public bool UseRowGroupByView
        {
            get { return (bool)this.GetValue(UseRowGroupByViewProperty); }
            set { this.SetValue(UseRowGroupByViewProperty, value); }
        }

        /// <summary>
        /// Unlike the column callback, this leaves the data source alone; the two-way binding set
        /// in OnDataSourceChanged carries the value to AllowMergeOfRowsGroups.
        /// </summary>
        private static void UseRowGroupByViewChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var xamDataGrid = (XamPivotGridGrouping)obj;
            xamDataGrid.OnUseRowGroupByViewChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        /// <summary>
        /// Raised when value of UseRowGroupByView property is changed.
        /// </summary>
        /// <param name="newValue">New value.</param>
        /// <param name="oldValue">Old value.</param>
        protected virtual void OnUseRowGroupByViewChanged(bool newValue, bool oldValue)
        {
            this.OnPropertyChanged("UseRowGroupByView");
        }
        #endregion //UseRowGroupByView

        #region ColumnGroupBySettings

        public ColumnGroupBySettings ColumnGroupBySettings
        {
            get
            {
                // Created on first read; Grid is reassigned on every read, so an instance given to
                // the setter is attached when it is next read.
                if (_columnGroupBySettings == null)
                {
                    _columnGroupBySettings = new ColumnGroupBySettings();
                }
                _columnGroupBySettings.Grid = this;
                return _columnGroupBySettings;
            }
            set
            {
                // Only a different instance replaces the field and raises PropertyChanged; Grid is
                // not set here but on the next read.
                if (_columnGroupBySettings != value)
                {
                    _columnGroupBySettings = value;
                    this.OnPropertyChanged("ColumnGroupBySettings");
                }
            }
        } 
        #endregion //ColumnGroupBySettings	

        #region RowGroupBySettings

        public RowGroupBySettings RowGroupBySettings
        {
            get
            {
                if (_rowGroupBySettings == null)
                {
                    _rowGroupBySettings = new RowGroupBySettings();
                }
                _rowGroupBySettings.Grid = this;
                return _rowGroupBySettings;
            }
            set
            {
                if (_rowGroupBySettings != value)
                {
                    _rowGroupBySettings = value;

                    this.OnPropertyChanged("RowGroupBySettings");
                }
            }
        }	
        #endregion //RowGroupBySettings	


        #endregion //Public
        #endregion //Properties

        #region Methods

        #region Public

        #region OnApplyTemplate

        public override void OnApplyTemplate()
        {
            // GridLayout is the GroupingGridLayout created in the constructor.
            var groupingLayout = this.GridLayout as GroupingGridLayout;

            // Both parts are assigned before the base template step; a missing part leaves null,
            // which RowsViewGrouping treats as having no separator.
            groupingLayout.PivotRowsAreaPanel = this.GetTemplateChild("PivotRowsArea") as PivotRowDataAreaPanel;
            groupingLayout.FirstColumnSeparator = this.GetTemplateChild("FirstColumnSeparator") as UIElement;

            base.OnApplyTemplate();
        }

        #endregion OnApplyTemplate

        #region OnDataSourceChanged
        protected override void OnDataSourceChanged(IOlapViewModel newDataSource, IOlapViewModel oldDataSource)
        {

            // Base handling first, then the new source takes the grid's parent-in-front settings
            // for columns and rows.
            base.OnDataSourceChanged(newDataSource, oldDataSource);

            if (newDataSource != null)
            {

                newDataSource.ParentInFrontForColumns = this.ParentInFrontForColumns;
                newDataSource.ParentInFrontForRows = this.ParentInFrontForRows;

                // A grouping source starts with the grid's current row group-by flag, before the
                // binding links the two.
                if (newDataSource is GroupingFlatDataSource)
                {
                    (newDataSource as GroupingFlatDataSource).MergeHierarchySettings.AllowMergeOfRowsGroups = this.UseRowGroupByView;
                }

                // TwoWay keeps UseRowGroupByView and AllowMergeOfRowsGroups in step from now on;
                // SetBinding replaces any earlier binding to the previous source.
                Binding binding = new Binding("MergeHierarchySettings.AllowMergeOfRowsGroups")
                {
                    Mode = BindingMode.TwoWay,
                    Source = newDataSource
                };

                this.SetBinding(UseRowGroupByViewProperty, binding);
            }


        }

        #endregion //OnDataSourceChanged

        #region OnPivotItemDragDrop

        protected override void OnPivotItemDrop(PivotItemDragDropEventArgs args)
        {
            // Only the base drop handling takes effect here.
            base.OnPivotItemDrop(args);

            var eventArgs = args.DragDropEventArgs;
            var dropTarget = eventArgs.DropTarget;
        }

        #endregion OnPivotItemDragDrop

        #region OnPivotItemDragStart

        protected override bool OnPivotItemDragStart(PivotItemDragDropStartEventArgs args)
        {
            // Defers entirely to the base drag-start handling.
            return base.OnPivotItemDragStart(args);
        }

        #endregion //OnPivotItemDragStart
        
        #endregion //Public
        #endregion //Methods
    }
}
