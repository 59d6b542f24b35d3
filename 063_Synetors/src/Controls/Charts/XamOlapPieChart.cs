/*
 * Turns an OLAP view model's result into a row of pie charts with a shared legend. Each leaf tuple
 * on one axis becomes one pie, and each leaf tuple on the other axis becomes a slice. Property
 * changes and new results only set _needRecreation and invalidate measure, so the work happens in
 * MeasureOverride through GenerateElements. That method clears the panel, builds the title, builds
 * the legend tree from the slice axis's filter members, creates one item per pie and then gives
 * each pie the brushes of the legend leaves it actually shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Synetors.Olap;
using Synetors.Olap.Data;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// XamOlapPieChart 
    /// </summary>
    [StyleTypedProperty(Property = "ItemStyle", StyleTargetType = typeof(OlapPieChartItem))]
    public class XamOlapPieChart : Control
    {
        #region Members

        /// <summary>
        /// One shared, stateless comparer that ResolveTuple uses to match filter members against
        /// tuple members by UniqueId.
        /// </summary>
        private static readonly MemberComparer MemberComparer = new MemberComparer();
        /// <summary>
        /// Dirty flag read by GenerateElements. Each property callback sets it before
        /// InvalidateMeasure, so several changes in a row cause only one rebuild, in the next
        /// measure pass; GenerateElements clears it once the rebuild is done.
        /// </summary>
        private bool _needRecreation;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of <see cref="XamOlapPieChart"/>
        /// </summary>
        public XamOlapPieChart()
        {
            // Only runs in a designer; at run time the constructor just sets the default style
            // key.
            if (DesignerProperties.GetIsInDesignMode(this))
                new Menus.XamDataTree();
            this.DefaultStyleKey = typeof(XamOlapPieChart);    
        }

        #endregion

        #region Constants

        /// <summary>
        /// Template part names that OnApplyTemplate looks up. If either part is missing,
        /// GenerateElements returns early and nothing is drawn.
        /// </summary>
        private const string PieChartItemsPanel = "PieChartItemsPanel";
        private const string LegendName = "Legend";

        #endregion

        #region ItemHeightProperty

        /// <summary>
        /// Gets or sets the value of the <see cref="ItemHeight"/> property.
        /// </summary>
        public double ItemHeight
        {
            get
            {
                return (double)this.GetValue(ItemHeightProperty);
            }
            set
            {
                this.SetValue(ItemHeightProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="ItemHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double), typeof(XamOlapPieChart), new PropertyMetadata(0.0, OnItemHeightChanged));

        /// <summary>
        /// Static callback that forwards to the instance hook. The same pattern is used by every
        /// property below.
        /// </summary>
        private static void OnItemHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamOlapPieChart)d).OnItemHeightChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// Called when the value of the <see cref="ItemHeight"/> property has been changed.
        /// </summary>
        protected virtual void OnItemHeightChanged(double oldValue, double newValue)
        {
            // The height is copied onto each item only when the item is created, so a change
            // forces a full rebuild rather than resizing the existing pies.
            _needRecreation = true;
            this.InvalidateMeasure();
        }
        #endregion //ItemHeightProperty

        #region ItemWidthProperty

        /// <summary>
        /// Gets or sets the value of the <see cref="ItemWidth"/> property.
        /// </summary>
        public double ItemWidth
        {
            get
            {
                return (double)this.GetValue(ItemWidthProperty);
            }
            set
            {
                this.SetValue(ItemWidthProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="ItemWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(double), typeof(XamOlapPieChart), new PropertyMetadata(0.0, OnItemWidthChanged));

        private static void OnItemWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamOlapPieChart)d).OnItemWidthChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// Called when the value of the <see cref="ItemWidth"/> property has been changed.
        /// </summary>
        protected virtual void OnItemWidthChanged(double oldValue, double newValue)
        {
            // As with ItemHeight, the width is copied only into newly created items, so the
            // existing pies are rebuilt.
            _needRecreation = true;
            this.InvalidateMeasure();
        }
        #endregion //ItemWidthProperty
        
        #region ItemStyleProperty

        /// <summary>
        /// Gets or sets the value of the <see cref="ItemStyle"/> property.
        /// </summary>
        public Style ItemStyle
        {
            get { return (Style)GetValue(ItemStyleProperty); }
            set { SetValue(ItemStyleProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="ItemStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemStyleProperty =
            DependencyProperty.Register("ItemStyle", typeof(Style), typeof(XamOlapPieChart), new PropertyMetadata(null, OnItemStyleChanged));

        private static void OnItemStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamOlapPieChart)d).OnItemStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }

        /// <summary>
        /// Called when the value of the <see cref="ItemStyle"/> property has been changed.
        /// </summary>
        protected virtual void OnItemStyleChanged(Style oldValue, Style newValue)
        {
            // The style is assigned only in CreateOlapPieChartItem, so a rebuild is needed for
            // existing items to pick it up.
            _needRecreation = true;
            this.InvalidateMeasure();
        }

        #endregion //ItemStyleProperty	

        #region BrushedHierarchyProperty

        /// <summary>
        /// Gets or sets the value of the <see cref="BrushesHierarchy"/> property.
        /// </summary>
        public BrushHierarchyCollection BrushesHierarchy
        {
            get
            {
                return (BrushHierarchyCollection)this.GetValue(BrushesHierarchyProperty);
            }
            set
            {
                this.SetValue(BrushesHierarchyProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="BrushesHierarchy"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BrushesHierarchyProperty = DependencyProperty.Register("BrushesHierarchy", typeof(BrushHierarchyCollection), typeof(XamOlapPieChart), new PropertyMetadata(null, OnBrushesHierarchyChanged));

        private static void OnBrushesHierarchyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamOlapPieChart)d).OnBrushesHierarchyChanged((BrushHierarchyCollection)e.OldValue, (BrushHierarchyCollection)e.NewValue);
        }

        /// <summary>
        /// Called when the value of the <see cref="BrushesHierarchy"/> property has been changed.
        /// </summary>
        protected virtual void OnBrushesHierarchyChanged(BrushHierarchyCollection oldValue, BrushHierarchyCollection newValue)
        {
            // Brush assignment happens only during GenerateElements, so swapping the collection
            // must trigger a rebuild to recolor the legend and the pies.
            _needRecreation = true;
            this.InvalidateMeasure();
        }

        #endregion //BrushedHierarchyProperty

        #region DataSourceProperty

        /// <summary>
        /// Gets or sets the value of the <see cref="DataSource"/> property.
        /// </summary>
        public IOlapViewModel DataSource
        {
            get { return (IOlapViewModel)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DataSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(IOlapViewModel), typeof(XamOlapPieChart), new PropertyMetadata(null, OnDataSourceChanged));

        private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamOlapPieChart)d).OnDataSourceChanged((IOlapViewModel)e.OldValue, (IOlapViewModel)e.NewValue);
        }

        /// <summary>
        /// Called when the value of the <see cref="DataSource"/> property has been changed.
        /// </summary>
        private void OnDataSourceChanged(IOlapViewModel oldValue, IOlapViewModel newValue)
        {
            // Detaching the old source stops its later results from triggering rebuilds of this
            // chart.
            if (oldValue != null)
            {
                oldValue.ResultChanged -= DataSourceResultChanged;
            }
            if (newValue != null)
            {
                ((DataSourceBase)newValue).HierarchyExpansionMode = HierarchyExpansionMode.Expanded;
                // The virtual hook runs after the expansion mode is forced and before the result
                // handler is attached and the schema load starts.
                OnDataSourceChanged(newValue);
                newValue.ResultChanged += DataSourceResultChanged;
                // The load is asynchronous; the pies appear only when ResultChanged later fires
                // with a non-null Result.
                newValue.LoadSchemaAsync();
            }
            _needRecreation = true;
            InvalidateMeasure();
        }

        /// <summary>
        /// Is invoked when <see cref="IOlapViewModel.Result"/> is updated
        /// </summary>
        /// <param name="sender">Object which invokes the event handler</param>
        /// <param name="e">A <see cref="AsyncCompletedEventArgs"/></param>
        private void DataSourceResultChanged(object sender, AsyncCompletedEventArgs e)
        {
            // Results with a null Result, or results that arrive before the template has supplied
            // a Panel, are ignored; the pending OnApplyTemplate rebuild covers the second case.
            var viewModel = sender as IOlapViewModel;
            if (viewModel != null &&
                viewModel.Result != null &&
                Panel != null)
            {
                // Tooltips of the current pies are closed before their data is replaced, because
                // GenerateElements will discard these items.
                foreach (OlapPieChartItem pieChartItem in Panel.Children)
                {
                    if (pieChartItem.PieChart != null)
                    {
                        pieChartItem.PieChart.View.CloseToolTip();
                    }
                }
                _needRecreation = true;
                InvalidateMeasure();
            }
        }

        /// <summary>
        /// Called when the value of the <see cref="DataSource"/> property has been changed.
        /// </summary>
        protected virtual void OnDataSourceChanged(IOlapViewModel viewModel)
        {
        }

        #endregion //DataSourceProperty	

        #region OlapAxisSourceProperty

        /// <summary>
        /// Gets or sets the value of the <see cref="OlapAxisSource"/> property.
        /// </summary>
        public OlapAxisSource OlapAxisSource
        {
            get { return (OlapAxisSource)GetValue(OlapAxisSourceProperty); }
            set { SetValue(OlapAxisSourceProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="OlapAxisSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OlapAxisSourceProperty = DependencyProperty.Register("OlapAxisSource", typeof(OlapAxisSource), typeof(XamOlapPieChart), new PropertyMetadata(OlapAxisSource.Rows, OnOlapAxisSourceChanged));

        private static void OnOlapAxisSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamOlapPieChart)d).OnOlapAxisSourceChanged((OlapAxisSource)e.OldValue, (OlapAxisSource)e.NewValue);
        }

        /// <summary>
        /// Called when the value of the <see cref="OlapAxisSource"/> property has been changed.
        /// </summary>
        protected virtual void OnOlapAxisSourceChanged(OlapAxisSource oldValue, OlapAxisSource newValue)
        {
            // The axis choice decides which axis yields pies and which yields slices and legend
            // entries, and it also affects the title, so everything is rebuilt.
            _needRecreation = true;
            this.InvalidateMeasure();
        }

        #endregion //OlapAxisSourceProperty	

        #region TitleProperty

        /// <summary>
        /// Gets or sets the value of the <see cref="Title"/> property.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="Title"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(XamOlapPieChart), new PropertyMetadata(null, OnTitleChanged));
        /// <summary>
        /// Holds the last title that InitTitle generated. OnTitleChanged resets it to null, so a
        /// Title set from outside no longer matches it, and InitTitle then leaves that title alone.
        /// </summary>
        internal string TitleInternal { get; set; }
        
        private static void OnTitleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamOlapPieChart)d).TitleInternal = null;
            ((XamOlapPieChart)d).OnTitleChanged((string)e.OldValue, (string)e.NewValue);
        }

        /// <summary>
        /// Called when the value of the <see cref="Title"/> property has been changed.
        /// </summary>
        protected virtual void OnTitleChanged(string oldValue, string newValue)
        {
        }

        #endregion //TitleProperty	

        #region Legend

        private OlapPieChartLegend Legend { get; set; }

        #endregion

        #region Panel

        private Panel Panel { get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Items of the previous template's panel are removed before the reference is replaced,
            // so they are not left in the old visual tree.
            if (Panel != null)
            {
                Panel.Children.Clear();
            }
            Panel = GetTemplateChild(PieChartItemsPanel) as Panel;
            Legend = GetTemplateChild(LegendName) as OlapPieChartLegend;

            if (Legend != null)
            {
                // Gives the legend a back reference to this chart.
                Legend.OlapPieChart = this;
            }

            // Forces the next measure pass to populate the newly found panel and legend.
            _needRecreation = true;
        }

        /// <summary>
        /// Measures the control.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Elements are generated here, before the base measure, so the new items are measured
            // in the same pass.
            GenerateElements();

            return base.MeasureOverride(availableSize);
        }

        #endregion
       
        #region GenerateElements

        private void GenerateElements()
        {
            // Nothing is done until both template parts exist and something has marked the chart
            // dirty.
            if (Panel == null || !_needRecreation || Legend == null)
            {
                return;
            }

            // Each old item is detached from the legend and its tooltip is closed before the panel
            // is cleared.
            foreach (OlapPieChartItem pieChartItem in Panel.Children)
            {
                if (pieChartItem.PieChart != null)
                {
                    pieChartItem.PieChart.Legend = null;
                    pieChartItem.PieChart.View.CloseToolTip();
                }
            }

            Panel.Children.Clear();
            // The title is computed on every rebuild, even when there is no data.
            InitTitle();
            // The flag is raised for the whole time the legend items and fills are being replaced
            // and is cleared at the end.
            Legend.Initializing = true;

            if (DataSource == null || DataSource.Result == null)
            {
                Legend.Items = null;
            }
            else
            {
                // The legend always describes the slice axis, which is the opposite of the pie
                // axis. With Rows, each row leaf is a pie and the column filter members become
                // legend entries.
                switch (OlapAxisSource)
                {
                    case OlapAxisSource.Rows:
                        Legend.Items = GetLegendItems(DataSource.Columns);
                        GenerateElementsByRows();
                        break;
                    case OlapAxisSource.Columns:
                        Legend.Items = GetLegendItems(DataSource.Rows);
                        GenerateElementsByColumns();
                        break;
                }

                // Brushes are assigned only when the legend has entries. If BrushesHierarchy is
                // null, each pie still receives an empty BrushCollection.
                if (Legend.Items != null && Legend.Items.Count > 0)
                {
                    foreach (OlapPieChartItem pieChartItem in Panel.Children)
                    {
                        var brushCollection = new BrushCollection();
                        if (BrushesHierarchy != null)
                        {
                            // The loop index is the position of a top-level legend entry;
                            // FillBrushCollection wraps it around the hierarchy count.
                            for (var index = 0; index < Legend.Items.Count; index++)
                            {
                                var legendItemData = Legend.Items[index];
                                FillBrushCollection(legendItemData, BrushesHierarchy, index, pieChartItem, brushCollection);
                            }
                        }
                        pieChartItem.Brushes = brushCollection;
                    }
                }
            }
            Legend.Initializing = false;
            _needRecreation = false;
        }

        /// <summary>
        /// Walks one legend entry and its descendants and sets each entry's Fill from the brush
        /// hierarchy, wrapping the index at each level. Example: with 3 top-level brushes, entry
        /// index 4 gets the brush at 4 % 3 = 1. Children use that brush item's Children, or the
        /// same collection when it has none. Only leaf entries whose tuple appears among the pie's
        /// slices add their fill to brushCollection, so the brushes are added in legend order and
        /// skip the slices this pie does not have.
        /// </summary>
        private void FillBrushCollection(
            OlapPieChartLegendItemData legendItemData, 
            BrushHierarchyCollection brushHierarchy, 
            int index, 
            OlapPieChartItem item, 
            BrushCollection brushCollection)
        {
            // The modulo lets fewer brushes than entries repeat cyclically.
            var brushHierarchyItem = brushHierarchy[index % brushHierarchy.Count];
            var fill = brushHierarchyItem.Brush;
            // This overwrites the Fill set in GetLegendItems, so the legend shows the same
            // hierarchy-based colour as the slices. It is written again for every pie, with the
            // same value each time.
            legendItemData.Fill = fill;
            if (legendItemData.Items.Count == 0)
            {
                if (ExistsInItems(legendItemData, item))
                {
                    brushCollection.Add(fill);
                }
            }
            else
            {
                for (var j = 0; j < legendItemData.Items.Count; j++)
                {
                    var childLegendItemData = legendItemData.Items[j];
                    FillBrushCollection(childLegendItemData,
                        brushHierarchyItem.Children ?? brushHierarchy, j, item, brushCollection); 
                }
            }
        }

        /// <summary>
        /// Returns true when any slice data of the given pie holds the same tuple as the legend
        /// entry, compared with ==. The entry's tuple comes from ResolveTuple, and the slice tuples
        /// come from the result's leaf tuples.
        /// </summary>
        private bool ExistsInItems(OlapPieChartLegendItemData legendItemData, OlapPieChartItem item)
        {
            if (Panel.Children == null || Panel.Children.Count == 0)
            {
                return false;
            }

            if (item != null)
            {
                foreach (OlapPieChartItemData itemData in item.ItemsSource)
                {
                    if (itemData.Tuple == legendItemData.Tuple)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #region GenerateElementsByRows

        /// <summary>
        /// Builds one pie per row leaf tuple. Leaf tuples are mapped back to their position in the
        /// full Tuples list, because Cells is indexed by those positions rather than by the
        /// position among the leaves.
        /// </summary>
        private void GenerateElementsByRows()
        {
            var result = DataSource.Result;
            var rowLeaves = result.RowAxis.ResultLeafTuples();
            var columnLeaves = result.ColumnAxis.ResultLeafTuples();

            foreach (ITuple rowTuple in rowLeaves)
            {
                var rowIndex = result.RowAxis.Tuples.IndexOf(rowTuple);
                var values = new List<object>();
                foreach (ITuple columnTuple in columnLeaves)
                {
                    var columnIndex = result.ColumnAxis.Tuples.IndexOf(columnTuple);

                    ICell cell = result.Cells[rowIndex, columnIndex];
                    UpdateValues(columnTuple, cell, values);
                }

                // The values list may be empty when every cell in the row is zero or not numeric;
                // the pie is still added.
                OlapPieChartItem pieChartItem = CreateOlapPieChartItem(rowTuple, values);
                Panel.Children.Add(pieChartItem);
            }
        }

        #endregion

        #region GenerateElementsByColumns

        /// <summary>
        /// The transposed form of GenerateElementsByRows: one pie per column leaf, with slices
        /// taken from the row leaves of that column.
        /// </summary>
        private void GenerateElementsByColumns()
        {
            var result = DataSource.Result;
            var rowLeaves = result.RowAxis.ResultLeafTuples();
            var columnLeaves = result.ColumnAxis.ResultLeafTuples();

            foreach (var columnTuple in columnLeaves)
            {
                int columnIndex = result.ColumnAxis.Tuples.IndexOf(columnTuple);
                var values = new List<object>();
                foreach (var rowTuple in rowLeaves)
                {
                    int rowIndex = result.RowAxis.Tuples.IndexOf(rowTuple);
                    
                    ICell cell = result.Cells[rowIndex, columnIndex];
                    UpdateValues(rowTuple, cell, values);
                }

                OlapPieChartItem pieChartItem = CreateOlapPieChartItem(columnTuple, values);
                Panel.Children.Add(pieChartItem);
            }
        }

        /// <summary>
        /// Turns one cell into a slice value. The cell text is parsed with double.TryParse using
        /// the current culture, negatives are made positive, and values of 1e-07 or less are
        /// dropped. Examples: "-12.5" becomes 12.5 and is added; "0" is skipped; non-numeric text
        /// leaves value at 0 after TryParse fails, so it is skipped. The tuple parameter is the
        /// slice tuple for either axis, despite its name.
        /// </summary>
        private static void UpdateValues(ITuple columnTuple, ICell cell, List<object> values)
        {
            double value = 0.0;
            if (cell != null && cell.Value != null)
            {
                var text = cell.Value.ToString();
                if (!string.IsNullOrWhiteSpace(text) && double.TryParse(text, out value) && value < 0.0)
                {
                    value = -value;
                }
            }

            // The threshold also drops tiny values that would produce invisible slices.
            if (value > 1e-07)
            {
                values.Add(new OlapPieChartItemData
                {
                    Tuple = columnTuple,
                    Value = value,
                    FormattedValue = cell != null ? cell.FormattedValue : null,
                    Name = columnTuple.GetTitle(),
                    FullName = columnTuple.GetFullTitle()
                });
            }
        }

        /// <summary>
        /// The pie's size, style, titles, slice data and tuple all come from the chart's properties
        /// at the moment of creation.
        /// </summary>
        private OlapPieChartItem CreateOlapPieChartItem(ITuple tuple, IEnumerable<object> values)
        {
            var pieChartItem = new OlapPieChartItem
            {
                OlapPieChart = this,
                Width = ItemWidth,
                Height = ItemHeight
            };

            if (ItemStyle != null)
            {
                pieChartItem.Style = ItemStyle;
            }

            pieChartItem.Title = tuple.GetTitle();
            pieChartItem.FullTitle = tuple.GetFullTitle();
            pieChartItem.ItemsSource = values;
            pieChartItem.Tuple = tuple;

            return pieChartItem;
        }

        #endregion

        #region GetLegendItems

        /// <summary>
        /// Builds the legend tree from the first area item of the slice axis only. It returns null
        /// when the axis has no items or the hierarchy has no levels, and an empty list when the
        /// first item is not an IFilterViewModel. The index counts leaf positions across the whole
        /// tree and gives each entry an initial fill.
        /// </summary>
        private List<OlapPieChartLegendItemData> GetLegendItems(AreaItemsCollection items)
        {
            if (items.Count == 0)
            {
                return null;
            }
            var index = 0;
            var legendItems = new List<OlapPieChartLegendItemData>();

            var filterViewModel = items[0] as IFilterViewModel;

            if (filterViewModel != null)
            {
                if (filterViewModel.Hierarchy.Levels.Count == 0)
                {
                    return null;
                }

                // Only members of the first level are top-level entries; deeper members come from
                // the recursive overload.
                foreach (var member in filterViewModel.Hierarchy.Levels[0].Members)
                {
                    var filterMember = new OlapPieChartLegendItemData
                    {
                        Legend = Legend,
                        Name = member.Caption,
                        Tuple = ResolveTuple(member)
                    };
                    if (BrushesHierarchy != null)
                    {
                        filterMember.Fill = BrushesHierarchy[index % BrushesHierarchy.Count].Brush;
                    }
                    var filtMember = filterViewModel.GetFilterMember(member);
                    // An entry counts as loaded when its member has no children to fetch.
                    filterMember.IsLoaded = !filtMember.Member.HasChildren;
                    filterMember.Items = GetLegendItems(member, filterViewModel, ref index);

                    // A null IsSelected is treated as selected, so partly selected parents are
                    // kept.
                    if (filtMember.IsSelected == true || filtMember.IsSelected == null)
                    {
                        legendItems.Add(filterMember);
                    }

                    // The index moves on only for leaf entries, and also for entries that are not
                    // selected, so colours stay in the same place when the selection changes. A
                    // parent takes the index of its first leaf.
                    if (filterMember.Items.Count == 0)
                    {
                        index++;
                    }
                    else
                    {
                        filterMember.IsExpanded = true;
                    }
                }
            }
            return legendItems;
        }

        /// <summary>
        /// Recursive step for one member. It returns an empty list, which is never null, unless the
        /// member is expanded in the filter. It shares the leaf counter with its caller through
        /// ref, so colour positions continue across branches.
        /// </summary>
        private List<OlapPieChartLegendItemData> GetLegendItems(IMember member, IFilterViewModel filterViewModel,
                                                                ref int index)
        {
            var legendItems = new List<OlapPieChartLegendItemData>();

            var filterMemberWrapper = filterViewModel.GetFilterMember(member);
            if (filterMemberWrapper == null || !filterMemberWrapper.IsExpanded)
            {
                return legendItems;
            }

            foreach (var childMember in member.Members)
            {
                var filterMember = new OlapPieChartLegendItemData
                {
                    Legend = Legend,
                    Name = childMember.Caption,
                    Tuple = ResolveTuple(childMember)
                };
                if (BrushesHierarchy != null)
                {
                    filterMember.Fill = BrushesHierarchy[index % BrushesHierarchy.Count].Brush; 
                }
                var filtMember = filterViewModel.GetFilterMember(childMember);
                filterMember.IsLoaded = !filtMember.Member.HasChildren;
                filterMember.Items = GetLegendItems(childMember, filterViewModel, ref index);

                // Leaf entries advance the shared counter before the selection check, as in the
                // top-level loop, so entries that are not selected still take up a colour slot.
                if (filterMember.Items.Count == 0)
                {
                    index++;
                }
                else
                {
                    filterMember.IsExpanded = true;
                }

                if (filtMember.IsSelected == true || filtMember.IsSelected == null)
                {
                    legendItems.Add(filterMember);
                }
            }

            return legendItems;
        }

        /// <summary>
        /// Finds the first tuple on the slice axis that contains the member by UniqueId; it is the
        /// column axis for Rows and the row axis for Columns. It returns null when no tuple
        /// contains the member.
        /// </summary>
        private ITuple ResolveTuple(IMember member)
        {
            //try to resolve tuple
            var result = DataSource.Result;
            ReadOnlyCollection<ITuple> tuples;

            switch (this.OlapAxisSource)
            {
                case OlapAxisSource.Columns:
                    tuples = result.RowAxis.Tuples;
                    break;
                default: //OlapAxisSource.Rows:
                    tuples = result.ColumnAxis.Tuples;
                    break;
            }

            return tuples
                .FirstOrDefault(
                    tuple => tuple.Members.Contains(member, MemberComparer)
                );
        }

        #endregion

        #region InitTitle

        private void InitTitle()
        {
            // Without a source, the title is reset to empty and marked as generated, so a later
            // source can replace it.
            if (DataSource == null)
            {
                Title = "";
                TitleInternal = "";
                return;
            }
            // A title set by the user clears TitleInternal through OnTitleChanged, so the two
            // differ and the user's title is kept.
            if(Title != TitleInternal)
            {
                return;
            }

            string rowsCaption = string.Empty;
            string columnsCaption = string.Empty;
            string measuresCaption = string.Empty;

            // Captions are joined with ", " and the trailing separator is trimmed. Example: "A, B,
            // " becomes "A, B".
            char[] trimChars = {',', ' '};
            foreach (var rowItem in DataSource.Rows)
            {
                rowsCaption += rowItem.Caption + ", ";
            }
            rowsCaption = rowsCaption.TrimEnd(trimChars);

            foreach (var columnItem in DataSource.Columns)
            {
                columnsCaption += columnItem.Caption + ", ";
            }
            columnsCaption = columnsCaption.TrimEnd(trimChars);

            foreach (var measureItem in DataSource.Measures)
            {
                measuresCaption += measureItem.Caption + ", ";
            }
            measuresCaption = measuresCaption.TrimEnd(trimChars);

            string axis1Caption = string.Empty;
            string axis2Caption = string.Empty;
            string measureCaption = string.Empty;
            // A code for which captions exist: 2 for both axes, 1 for one axis, plus 3 when there
            // are measures. So 5 means both axes and measures, 4 one axis and measures, 3 measures
            // only, 2 both axes without measures, 1 one axis, and 0 nothing.
            int axisCount = 0;
            
            string titleTemplate = Resource.GetString("ByString");

            if (!string.IsNullOrEmpty(rowsCaption) && !string.IsNullOrEmpty(columnsCaption))
            {
                // With both axes present, the pie axis comes first and the slice axis second.
                switch (OlapAxisSource)
                {
                    case OlapAxisSource.Rows:
                        axis1Caption = rowsCaption;
                        axis2Caption = columnsCaption;
                        axisCount = 2;
                        break;
                    case OlapAxisSource.Columns:
                        axis1Caption = columnsCaption;
                        axis2Caption = rowsCaption;
                        axisCount = 2;
                        break;
                }
            }
            else if (!string.IsNullOrEmpty(rowsCaption))
            {
                axis1Caption = rowsCaption;
                axisCount = 1;
            }
            else if (!string.IsNullOrEmpty(columnsCaption))
            {
                axis1Caption = columnsCaption;
                axisCount = 1;
            }

            if (!string.IsNullOrEmpty(measuresCaption))
            {
                measureCaption = measuresCaption;
                axisCount += 3;
            }

            string title = string.Empty;

            switch (axisCount)
            {
                case 5:
                    title = string.Format(titleTemplate, axis1Caption, axis2Caption, measureCaption);
                    break;
                case 4:
                    {
                        // Cuts the template just after the closing brace of its second
                        // placeholder, so only two arguments are needed. Searching from index 3
                        // skips the brace that closes {0}. If no brace is found, the title stays
                        // empty.
                        var index = titleTemplate.IndexOf("}", 3);
                        if (index != -1)
                        {
                            titleTemplate = titleTemplate.Substring(0, index + 1);
                            title = string.Format(titleTemplate, axis1Caption, measureCaption);
                        }
                        break;
                    }
                case 3:
                    title = measureCaption;
                    break;
                case 2:
                    {
                        var index = titleTemplate.IndexOf("}", 3);
                        if (index != -1)
                        {
                            titleTemplate = titleTemplate.Substring(0, index + 1);
                            title = string.Format(titleTemplate, axis1Caption, axis2Caption);
                        }
                        break;
                    }
                // Covers 1 and 0; with 0, axis1Caption is still empty, so the title is empty.
                default:
                    title = axis1Caption;
                    break;
            }

            // Title must be set before TitleInternal: setting Title runs OnTitleChanged, which
            // nulls TitleInternal, and the next line then records the generated value again.
            Title = title;
            TitleInternal = title;
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Treats members with the same UniqueId as equal. The hash comes from the member's lowercased
    /// ToString text.
    /// </summary>
    internal class MemberComparer : IEqualityComparer<IMember>
    {
        public bool Equals(IMember x, IMember y)
        {
            if (x.UniqueId == y.UniqueId)
            {
                return true;
            }
            return false;
        }

        public int GetHashCode(IMember obj)
        {
            return obj.ToString().ToLower().GetHashCode();
        }
    }
}
