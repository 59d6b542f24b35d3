using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
using Synetors.Olap.Data;
using System.Windows.Media;
using System.Windows.Markup;
using Synetors.Controls.Menus;
using System.Collections;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
using System.Linq.Expressions;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents an individual item in the pie chart.
    /// </summary>
    public class OlapPieChartItem : Control
    {
        #region Properties
        #region Title
        /// <summary>
        /// Identifies the <see cref="Title"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(OlapPieChartItem), new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }
        #endregion Title

        #region Full Title
        /// <summary>
        /// Identifies the <see cref="FullTitle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FullTitleProperty = DependencyProperty.Register("FullTitle", typeof(string), typeof(OlapPieChartItem), null);

        /// <summary>
        /// Gets or sets the full title.
        /// </summary>
        /// <value>The full title.</value>
        public string FullTitle
        {
            get
            {
                return (string)GetValue(FullTitleProperty);
            }
            set
            {
                SetValue(FullTitleProperty, value);
            }
        }
        #endregion Full Title

        #region ItemsSource
        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(OlapPieChartItem), new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// <see cref="System.Collections.IEnumerable"/> content that will be displayed in the chart.
        /// </summary>
        public System.Collections.IEnumerable ItemsSource
        {
            get
            {
                return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }
        #endregion ItemsSource

        #region Brushes
        /// <summary>
        /// Identifies the <see cref="Brushes"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BrushesProperty = DependencyProperty.Register("Brushes", typeof(Synetors.BrushCollection), typeof(OlapPieChartItem), new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// <see cref="Synetors.BrushCollection"/> defines the colors used for Fill.
        /// </summary>
        public Synetors.BrushCollection Brushes
        {
            get
            {
                return (Synetors.BrushCollection)GetValue(BrushesProperty);
            }
            set
            {
                SetValue(BrushesProperty, value);
            }
        }
        #endregion Brushes
        #endregion Properties

        #region Members
        /// <summary>
        /// These names must match the part names in the control template. A part that is missing is
        /// left null and simply gets no handler.
        /// </summary>
        const string PieChartName = "PieChart";
        const string ExpandButtonName = "ExpandButton";
        const string CollapseButtonName = "CollapseButton";
        #endregion Members

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="OlapPieChartItem"/> class. 
        /// </summary>
        public OlapPieChartItem()
        {
            // This key makes the control pick up the theme style whose template supplies the named
            // parts looked up in OnApplyTemplate.
            DefaultStyleKey = typeof(OlapPieChartItem);
        }
        #endregion Constructors

        #region Properties
        private ButtonBase ExpandButton { get; set; }
        private ButtonBase CollapseButton { get; set; }

        /// <summary>
        /// Tuple is read during OnApplyTemplate to choose the expand and collapse state, and again
        /// by the button handlers.
        /// </summary>
        internal ITuple Tuple { get; set; }
        internal XamPieChart PieChart { get; set; }
        internal XamOlapPieChart OlapPieChart { get; set; }
        #endregion Properties

        #region Overrides

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call
        /// <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // OnApplyTemplate can run more than once, so handlers are detached from the previous
            // template parts before they are replaced. Otherwise an old part would keep firing
            // into this item.
            if (PieChart != null)
            {
                PieChart.SliceClick -= new SliceClickEventHandler(PieChart_SliceClick);
            }
            PieChart = GetTemplateChild(PieChartName) as XamPieChart;
            if (PieChart != null)
            {
                PieChart.SliceClick += new SliceClickEventHandler(PieChart_SliceClick);
            }
            if (ExpandButton != null)
            {
                ExpandButton.Click -= new RoutedEventHandler(ExpandButton_Click);
            }
            ExpandButton = GetTemplateChild(ExpandButtonName) as ButtonBase;
            if (ExpandButton != null)
            {
                ExpandButton.Click += new RoutedEventHandler(ExpandButton_Click);
            }
            if (CollapseButton != null)
            {
                CollapseButton.Click -= new RoutedEventHandler(CollapseButton_Click);
            }
            CollapseButton = GetTemplateChild(CollapseButtonName) as ButtonBase;
            if (CollapseButton != null)
            {
                CollapseButton.Click += new RoutedEventHandler(CollapseButton_Click);
            }
            // The visual state follows only the first member of the tuple. A member with children
            // shows expand, and one with a parent shows collapse. The state is set only here, so
            // Tuple has to be assigned before the template is applied.
            if (Tuple != null)
            {
                if (Tuple.Members[0].HasChildren &&
                    Tuple.Members[0].ParentMember != null)
                {
                    GoToState("ExpansionsVisible", false);
                }
                else if (Tuple.Members[0].HasChildren)
                {
                    GoToState("ExpandOnlyVisible", false);
                }
                else if (Tuple.Members[0].ParentMember != null)
                {
                    GoToState("CollapseOnlyVisible", false);
                }
                else
                {
                    GoToState("ExpansionsHidden", false);
                }
            }
            else
            {
                GoToState("ExpansionsHidden", false);
            }
        }
        #endregion Overrides

        #region Methods

        private void ExpandButton_Click(object sender, RoutedEventArgs e)
        {
            if (Tuple != null &&
                OlapPieChart.DataSource != null)
            {
                // Only the first member of the tuple is switched, even when the tuple holds
                // several.
                OlapPieChart.DataSource.SwitchAxisMember(Tuple.Members[0]);
            }
        }

        private void CollapseButton_Click(object sender, RoutedEventArgs e)
        {
            if (Tuple != null &&
                OlapPieChart.DataSource != null)
            {
                IResult result = OlapPieChart.DataSource.Result;
                IMember innerMember = Tuple.Members[0];
                IMember parentMember = null;
                Synetors.Olap.Data.Base.TupleResolver tr;

                // The resolver is taken from the axis the chart reads its slices from, so the
                // parent is looked up among the same tuples the slices came from.
                if (OlapPieChart.OlapAxisSource == OlapAxisSource.Columns)
                {
                    tr = result.ColumnAxis.TupleResolver;
                }
                else
                {
                    tr = result.RowAxis.TupleResolver;
                }
                // Parent resolution works on registered positions, so any pending registrations
                // are completed first.
                if (tr.HasUnregisterdPositions)
                {
                    tr.CompleteRegisterPositions();
                }
                // A member with no resolvable parent gives null, and the click then does nothing.
                parentMember = tr.ResolveParentTupleMember(innerMember as IMember);

                if (parentMember != null)
                {
                    OlapPieChart.DataSource.SwitchAxisMember(parentMember);
                }
            }
        }

        private void PieChart_SliceClick(object sender, SliceClickEventArgs e)
        {
            // Only slices bound to OlapPieChartItemData carry a tuple to drill into. Clicks on any
            // other data context are ignored.
            if (e.DataContext is OlapPieChartItemData)
            {
                OlapPieChartItemData args = e.DataContext as OlapPieChartItemData;
                OlapPieChart.DataSource.SwitchAxisMember(args.Tuple.Members[0]);
            }
        }

        /// <summary>
        /// Invokes the <see cref="M:System.Windows.VisualStateManager.GoToState"/> method.
        /// </summary>
        /// <param name="stateName">The new state that the control is in.</param>
        /// <param name="useTransitions">true to use standard transitions when changing states; otherwise, false.</param>
        protected virtual void GoToState(string stateName, bool useTransitions)
        {
            VisualStateManager.GoToState(this, stateName, useTransitions);
        }

        #endregion Methods
    }

    /// <summary>
    /// Represents a group of data item values.
    /// </summary>
    public class OlapPieChartItemData
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="OlapPieChartItemData"/> class.
        /// </summary>
        public OlapPieChartItemData()
        {
        }
        #endregion Constructors

        #region Properties

        #region Value

        /// <summary>
        /// Gets or sets the value of the item.
        /// </summary>
        public object Value { get; set; }

        #endregion Value

        #region FormattedValue

        /// <summary>
        /// Gets or sets the formatted value of the item.
        /// </summary>
        public string FormattedValue { get; set; }

        #endregion FormattedValue

        #region Name

        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        public string Name { get; set; }

        #endregion Name

        #region Tuple

        /// <summary>
        /// Gets or sets the tuple of the item.
        /// </summary>
        public ITuple Tuple { get; set; }

        #endregion Tuple

        #region Full Name

        /// <summary>
        /// Gets or sets the full name of the item.
        /// </summary>
        public string FullName { get; set; }

        #endregion Full Name

        #endregion Properties
    }

    /// <summary>
    /// Represents an item panel user interface element that is used to position child item controls.
    /// </summary>
    public class OlapPieChartItemsPanel : Panel
    {
        //  Number of columns.
        int _calculatedColumns;

        //  Row count.
        int _calculatedRows;

        //  Size of individual items.
        Size _itemSize;

        #region Override methods
        /// <summary>
        /// Called to remeasure a control.
        /// </summary>
        /// <param name="availableSize">The maximum size that the method can return.</param>
        /// <returns>The size of the control, up to the maximum specified by constraint.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            //  If there are no child controls, the panel should not take up any space.
            int numberOfChildren = this.Children.Count;
            if (numberOfChildren == 0)
            {
                return base.MeasureOverride(availableSize);
            }
            //  Measures each data chart on the layout.
            //  Keeps track of the largest height and width values.
            Size maxChildSize = new Size(0.0D, 0.0D);
            foreach (UIElement element in this.Children)
            {
                // The first pass measures against the full available size to find each child's
                // natural size. The grid cell is the largest width and the largest height, which
                // may come from different children.
                element.Measure(availableSize);
                if (element.DesiredSize.Width > maxChildSize.Width)
                {
                    maxChildSize.Width = element.DesiredSize.Width;
                }
                if (element.DesiredSize.Height > maxChildSize.Height)
                {
                    maxChildSize.Height = element.DesiredSize.Height;
                }
            }
            //  Determines the number of rows and columns to use.
            if (Double.IsPositiveInfinity(availableSize.Width))
            {
                //  If the available width is positive infinity, place all charts in one row.
                _calculatedRows = 1;
                _calculatedColumns = numberOfChildren;
            }
            else
            {
                //  Round down to get the number of columns that fit within the space.
                _calculatedColumns = (int)Math.Floor(availableSize.Width / maxChildSize.Width);
                //  Make sure to place at least one item per row.
                if (_calculatedColumns == 0)
                {
                    _calculatedColumns = 1;
                }
                //  Round up to get total rows.
                _calculatedRows = (int)Math.Ceiling((double)numberOfChildren / _calculatedColumns);
            }
            double finalWidth = maxChildSize.Width * _calculatedColumns;
            double finalHeight = maxChildSize.Height * _calculatedRows;
            //  remeasure to give uniform size
            foreach (UIElement element in this.Children)
            {
                // The second pass remeasures every child against the common cell size, so
                // DesiredSize matches the cell that ArrangeOverride hands out.
                element.Measure(maxChildSize);

            }

            // ArrangeOverride reads the cell size and grid counts saved here, so it depends on
            // MeasureOverride having run first.
            _itemSize = maxChildSize;

            return new Size(finalWidth, finalHeight);
        }
        /// <summary>
        /// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children</param>
        /// <returns>The actual size that is used after the element is arranged in layout.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            int numberOfChildren = this.Children.Count;
            if (numberOfChildren == 0)
            {
                return base.ArrangeOverride(finalSize);
            }
            //  Arrange each chart
            int count = 0;
            foreach (UIElement element in this.Children)
            {
                // Children are placed in row-major order. With 3 columns, child index 4 goes to
                // row 1, column 1.
                int rowIndex = count / _calculatedColumns;
                int columnIndex = count % _calculatedColumns;
                count++;
                element.Arrange(new Rect((double)columnIndex * _itemSize.Width, (double)rowIndex * _itemSize.Height, this._itemSize.Width, this._itemSize.Height));
            }
            // The panel reports the grid's own size rather than finalSize, so any extra space
            // given to it is left unused.
            return new Size(_itemSize.Width * _calculatedColumns, _itemSize.Height * _calculatedRows);
        }
        #endregion Override methods
    }

    /// <summary>
    /// Represents a legend of a pie chart.
    /// </summary>
    public class OlapPieChartLegend : Control
    {
        #region Members

        /// <summary>
        /// This must match the tree's name in the legend template. Without a match, Init never
        /// binds the items.
        /// </summary>
        private const string LegendTreeName = "LegendTree";

        private List<OlapPieChartLegendItemData> _items;

        #endregion Members

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="OlapPieChartLegend"/> class.
        /// </summary>
        public OlapPieChartLegend()
        {
            DefaultStyleKey = typeof(OlapPieChartLegend);
        }

        #endregion //Constructors

        #region Properties

        private XamDataTree LegendTree { get; set; }

        internal XamOlapPieChart OlapPieChart { get; set; }

        internal List<OlapPieChartLegendItemData> Items
        {
            get
            {
                return _items;
            }

            // Assigning Items pushes the list straight into the tree if the template is already
            // applied. OnApplyTemplate calls Init as well, so the order of template and assignment
            // does not matter.
            set
            {
                _items = value;
                this.Init();
            }
        }

        internal bool Initializing
        {
            get;
            set;
        }

        #endregion Properties

        #region Overrides

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call
        /// <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.LegendTree = this.GetTemplateChild(LegendTreeName) as XamDataTree;

            this.Init();
        }

        #endregion //Overrides

        #region Methods

        private void Init()
        {
            // Before the template is applied there is no tree. The list is then only stored, and
            // it is bound later from OnApplyTemplate.
            if (this.LegendTree == null)
            {
                return;
            }

            this.LegendTree.ItemsSource = this.Items;
        }

        internal void SwitchAxisMember(IMember member)
        {
            // While the legend is being filled, expansion changes must not reach the data source.
            // Initializing suppresses them, as does the legend not yet belonging to a chart.
            if (Initializing || OlapPieChart == null)
                return;
            OlapPieChart.DataSource.SwitchAxisMember(member);
        }
        #endregion

    }

    /// <summary>
    /// Respreesents a legend item data.
    /// </summary>
    public class OlapPieChartLegendItemData
    {

        #region IsExpanded

        private bool _isExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether the item is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                // Only a real change on an item with a tuple switches the member. Setting the same
                // value again, or setting a value while Tuple is null, leaves the field and the
                // data source untouched. Legend must be set before a change is made on an item
                // with a tuple.
                if (_isExpanded != value && Tuple != null)
                {
                    _isExpanded = value;
                    this.Legend.SwitchAxisMember(this.Tuple.Members[0]);
                }
            }
        }

        #endregion //IsExpanded

        #region IsEnabled

        /// <summary>
        /// Gets or sets a value indicating whether the item is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get;
            set;
        }

        #endregion //IsEnabled

        #region IsLoaded

        private bool _isLoaded;

        /// <summary>
        /// Gets or sets a value indicating whether the item is loaded.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return _isLoaded;
            }

            set
            {
                _isLoaded = value;
            }
        }

        #endregion //IsLoaded

        #region HasChildren

        /// <summary>
        /// Gets a value indicating whether the item has children to be shown.
        /// </summary>
        public bool HasChildren
        {
            get
            {
                // An item that is not loaded always reports children, so the tree shows an
                // expander before its children are fetched.
                if (!IsLoaded)
                    return true;

                // Once loaded, a null or empty Items list means the item has no children.
                return this.Items != null && this.Items.Count > 0;
            }
        }

        #endregion //HasChildren

        #region Tuple

        /// <summary>
        /// Gets or sets the tuple the legend item represents.
        /// </summary>
        internal ITuple Tuple { get; set; }

        #endregion //Tuple

        #region Legend

        /// <summary>
        /// Gets or sets the legend containing the item.
        /// </summary>
        internal OlapPieChartLegend Legend { get; set; }

        #endregion //Legend

        #region Name

        /// <summary>
        /// Gets or sets the name of the legend item is represending.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        #endregion //Name

        #region Fill

        public System.Windows.Media.Brush Fill
        {
            get;
            set;
        }

        #endregion //Fill

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OlapPieChartLegendItemData"/> class.
        /// </summary>
        public OlapPieChartLegendItemData()
        {
            this.Items = new List<OlapPieChartLegendItemData>();
            // Here the field is already false and Tuple is null, so this assignment never reaches
            // the legend.
            IsExpanded = false;
            IsEnabled = false;
            this.Fill = new SolidColorBrush(Colors.Black);
        }

        #endregion //Constructors

        #region Items

        /// <summary>
        /// Gets or sets the items for legend item.
        /// </summary>
        public List<OlapPieChartLegendItemData> Items
        {
            get;
            set;
        }
        #endregion //Items
    }

    static class OlapPieChartResultExtensions
    {
        /// <summary>
        /// This keeps the axis tuples that contain no total member, in axis order. A tuple with any
        /// total member is dropped whole, and an empty axis gives an empty list.
        /// </summary>
        public static List<ITuple> ResultLeafTuples(this IResultAxis axis)
        {
            List<ITuple> leafTuples = new List<ITuple>();
            for (int idx = 0; idx < axis.Tuples.Count; ++idx)
            {
                ITuple tuple = axis.Tuples[idx];
                bool isTotal = false;
                for (int midx = 0; midx < tuple.Members.Count; ++midx)
                {
                    var member = tuple.Members[midx];
                    if (member.IsTotal)
                    {
                        isTotal = true;
                        break;
                    }
                }
                if (!isTotal)
                {
                    leafTuples.Add(tuple);
                }
            }

            return leafTuples;
        }

        /// <summary>
        /// This joins the member captions with '/'. For example, captions "Europe" and "Bikes" give
        /// "Europe/Bikes", and a tuple with no members gives an empty string.
        /// </summary>
        public static string GetTitle(this ITuple tuple)
        {
            string name = string.Empty;
            foreach (var m in tuple.Members)
            {
                name += m.Caption + "/";
            }
            // TrimEnd drops the separator left after the last caption. It also strips any slashes
            // that end the last caption itself.
            name = name.TrimEnd('/');
            return name;
        }
        /// <summary>
        /// Each member is written as its whole ancestor chain, root first, and the chains are
        /// joined with '/'. For example, "Bikes" under "All Products" and "Europe" under "All
        /// Regions" give "All Regions/Europe/All Products/Bikes".
        /// </summary>
        public static string GetFullTitle(this ITuple tuple)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (var m in tuple.Members)
            {
                var m2 = m;
                System.Text.StringBuilder innerSb = new System.Text.StringBuilder();
                while (m2 != null)
                {
                    if (innerSb.Length > 0)
                    {
                        // Captions are prepended while walking up through the parents. The
                        // separator goes in front before the parent's caption is added, so the
                        // chain reads root to leaf with no leading or trailing '/'.
                        innerSb.Insert(0, "/");
                    }
                    innerSb.Insert(0, m2.Caption);
                    m2 = m2.ParentMember;
                }
                if (sb.Length > 0)
                {
                    sb.Append('/');
                }
                sb.Append(innerSb);
            }
            return sb.ToString();
        }
    }
}
