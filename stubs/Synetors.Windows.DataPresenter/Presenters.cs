// A stand-in for the DataPresenter's views and presentation elements that 102 and the program use and
// no folder holds: the grid and report views, record, cell and label presenters, the record list,
// the cell panel, the merged-cell overlay, tree lines, the report and export controls, the selection
// collections and the custom filter dialog. Compiled into the Synetors.Windows.DataPresenter assembly
// (102); written from the calls of 102 and the program. These are WPF elements: they hold what they
// are given and find one another, and draw what WPF draws for their base classes; the suite's
// templates are not part of the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Synetors.Windows.Controls;
using Synetors.Windows.Editors;
using Synetors.Windows.Selection;

namespace Synetors.Windows.DataPresenter
{
    /// <summary>
    /// How a grid lays its records out.
    /// </summary>
    public abstract class ViewBase : DependencyObject
    {
        protected internal virtual bool IsFilterRecordSupported => true;
        internal virtual bool IsTreeView => false;
        internal virtual bool HasLogicalOrientation => true;
        internal virtual Orientation LogicalOrientation => Orientation.Vertical;
        internal virtual bool IsCrossLevelSelectionSupported => false;
        internal virtual bool IsPanningModeSupported => true;
        internal virtual bool IsEmptyCellCollapsingSupported => false;
        internal virtual bool DefaultShouldCollapseEmptyCells => false;
        internal virtual bool DefaultShouldCollapseCards => false;
        internal virtual CellClickAction DefaultCellClickAction => CellClickAction.Default;
        internal virtual CellContentAlignment DefaultCellContentAlignment => CellContentAlignment.Default;
        internal virtual LabelClickAction DefaultLabelClickAction => LabelClickAction.Default;

        internal virtual FieldLayoutTemplateGenerator GetFieldLayoutTemplateGenerator(FieldLayout fieldLayout) =>
            new FieldLayoutTemplateGenerator(fieldLayout, LogicalOrientation);
    }

    /// <summary>
    /// Records as rows, their cells side by side.
    /// </summary>
    public class GridView : ViewBase
    {
    }

    /// <summary>
    /// The view of a report of the grid's records: pages of a printed or exported report.
    /// </summary>
    public abstract class ReportViewBase : ViewBase
    {
        public double LevelIndentation { get; set; }

        internal double LevelIndentationResolved => LevelIndentation;

        public CellPageSpanStrategy CellPageSpanStrategy { get; set; }
    }

    public enum TreeLineVisibility { Collapsed, Visible }

    public class TreeViewSettings
    {
        public Pen TreeLinePen { get; set; }

        public TreeLineVisibility TreeLineVisibility { get; set; }
    }

    public class TreeReportView : ReportViewBase
    {
        internal override bool IsTreeView => true;

        public TreeViewSettings ViewSettings { get; set; }

        internal TreeViewSettings ViewSettingsResolved => ViewSettings ?? (ViewSettings = new TreeViewSettings());
    }

    public static class DataPresenterBrushKeys
    {
        public static readonly ResourceKey TreeLinePen = new ComponentResourceKey(typeof(DataPresenterBrushKeys), "TreeLinePen");
    }

    /// <summary>
    /// An element that shows a record.
    /// </summary>
    public class RecordPresenter : ContentControl
    {
        public static readonly DependencyProperty FixedFieldInfoProperty = DependencyProperty.Register(
            "FixedFieldInfo", typeof(FixedFieldInfo), typeof(RecordPresenter));

        internal static readonly DependencyPropertyKey FixedNearElementTransformPropertyKey = DependencyProperty.RegisterReadOnly(
            "FixedNearElementTransform", typeof(Transform), typeof(RecordPresenter), new PropertyMetadata(Transform.Identity));

        internal static readonly DependencyPropertyKey ScrollableElementTransformPropertyKey = DependencyProperty.RegisterReadOnly(
            "ScrollableElementTransform", typeof(Transform), typeof(RecordPresenter), new PropertyMetadata(Transform.Identity));

        private Record _record;

        public Record Record
        {
            get => _record;
            internal set
            {
                if (_record != null && _record.AssociatedRecordPresenter == this)
                    _record.AssociatedRecordPresenter = null;
                _record = value;
                if (_record != null)
                {
                    _record.AssociatedRecordPresenter = this;
                    _record.OnAssociatedRecordPresenterChanged();
                }
                this.Content = value;
            }
        }

        public DataPresenterBase DataPresenter => _record?.DataPresenter;

        public FieldLayout FieldLayout => _record?.FieldLayout;

        public bool IsAddRecord => (_record as DataRecord)?.IsAddRecord ?? false;

        internal RecordCellAreaBase CellArea { get; set; }

        /// <summary>
        /// Whether the presenter stands in the visible part of the panel.
        /// </summary>
        internal bool IsArrangedInView { get; set; } = true;

        /// <summary>
        /// Whether the presenter is kept for reuse and shows no record now.
        /// </summary>
        internal bool IsDeactivated => _record == null;

        internal bool IsRecordContentVisible { get; private set; } = true;
        internal bool IsExpandableRecordContentVisible { get; private set; } = true;
        internal bool IsGroupByRecordContentVisible { get; private set; } = true;
        internal bool IsHeaderContentVisible { get; private set; }

        internal void InitializeRecordContentVisibility(bool visible) => IsRecordContentVisible = visible;
        internal void InitializeExpandableRecordContentVisibility(bool visible) => IsExpandableRecordContentVisible = visible;
        internal void InitializeGroupByRecordContentVisibility(bool visible) => IsGroupByRecordContentVisible = visible;
        internal void InitializeHeaderContent(bool visible) => IsHeaderContentVisible = visible;

        /// <summary>
        /// Places the far-fixed cells against the far edge of the cell area.
        /// </summary>
        internal void VerifyFixedFarTransform()
        {
            this.InvalidateArrange();
        }

        /// <summary>
        /// The presenter showing the record, if one does.
        /// </summary>
        public static RecordPresenter FromRecord(Record record) => record?.AssociatedRecordPresenter;
    }

    public class DataRecordPresenter : RecordPresenter
    {
        /// <summary>
        /// Whether this presenter shows the header of its layout above its record.
        /// </summary>
        internal bool IsActiveHeaderRecord { get; set; }

        /// <summary>
        /// Whether the presenter shows its record's child records inside itself; null leaves it to
        /// the record.
        /// </summary>
        internal bool? ShowsNestedContent { get; private set; }

        internal void InitializeNestedContent(bool? show) => ShowsNestedContent = show;

        internal void PrepareContainerForItem(object item) => this.Record = item as Record;

        /// <summary>
        /// The record's data error changed: the presenter shows it again.
        /// </summary>
        internal void UpdateDataError() => this.InvalidateVisual();
    }

    public class GroupByRecordPresenter : RecordPresenter
    {
    }

    /// <summary>
    /// Shows the labels of a field layout above its records.
    /// </summary>
    public class HeaderPresenter : RecordPresenter
    {
        internal void Initialize(FieldLayout fieldLayout)
        {
            this.DataContext = fieldLayout;
        }
    }

    /// <summary>
    /// The selector at the start of a record.
    /// </summary>
    public class RecordSelector : Control
    {
        /// <summary>
        /// Shows the record's data error on the selector of its presenter.
        /// </summary>
        internal static void UpdateDataErrorDisplayModeProperties(DataRecord record, RecordPresenter presenter)
        {
            (presenter as DataRecordPresenter)?.UpdateDataError();
        }
    }

    /// <summary>
    /// An element that shows a field of a record: its value or its label.
    /// </summary>
    public abstract class DataItemPresenter : ContentControl
    {
        public Field Field { get; internal set; }
    }

    public class ValuePresenter : DataItemPresenter
    {
        public ValueEditor Editor { get; internal set; }
    }

    /// <summary>
    /// Shows (and edits) the value of a cell.
    /// </summary>
    public class CellValuePresenter : ValuePresenter
    {
        private bool _isValueDirty;
        private object _value;

        public Cell Cell => Record?.Cells[Field];

        public DataRecord Record { get; internal set; }

        public DataPresenterBase DataPresenter => Record?.DataPresenter;

        /// <summary>
        /// The value shown; when marked stale it is read from the record again.
        /// </summary>
        public object Value
        {
            get
            {
                if (_isValueDirty && Record != null && Field != null)
                {
                    _value = Record.GetCellValue(Field, CellValueType.EditAsType);
                    _isValueDirty = false;
                }
                return _value;
            }
            set => _value = value;
        }

        public bool IsInEditMode => Cell != null && Cell.IsInEditMode;

        /// <summary>
        /// Shows the value the cell has now.
        /// </summary>
        internal void SetValueInternal(object value, bool markDataChanged)
        {
            Value = value;
            _isValueDirty = false;
            if (Editor != null)
                Editor.Value = value;
            if (markDataChanged)
                Cell?.InternalSetDataChanged(true);
        }

        /// <summary>
        /// The value shown is stale; it is read again when next asked for.
        /// </summary>
        internal void MarkValueDirty() => _isValueDirty = true;

        internal void UpdateDataError() => this.InvalidateVisual();

        public static CellValuePresenter FromCell(Cell cell) => cell?.AssociatedCellValuePresenterInternal;

        /// <summary>
        /// The presenter of the record's value of the field, if one shows it.
        /// </summary>
        public static CellValuePresenter FromRecordAndField(DataRecord record, Field field) =>
            record?.GetCellIfAllocated(field)?.AssociatedCellValuePresenterInternal;

        /// <summary>
        /// Makes the presenter of the record's value of the field show the cell's value.
        /// </summary>
        internal static void SyncValueWithCellValue(DataRecord record, Field field, bool recordPresenterInactive)
        {
            var cvp = FromRecordAndField(record, field);
            if (cvp == null)
                return;
            if (recordPresenterInactive)
                cvp.MarkValueDirty();
            else
                cvp.SetValueInternal(record.GetCellValue(field, CellValueType.EditAsType), false);
        }
    }

    /// <summary>
    /// Shows the label of a field.
    /// </summary>
    public class LabelPresenter : DataItemPresenter
    {
        /// <summary>
        /// Whether the label stands in the group-by area rather than over the records.
        /// </summary>
        public bool IsInGroupByArea { get; internal set; }

        public FieldGroup FieldGroup => Field?.ParentFieldGroup;
    }

    /// <summary>
    /// A field's label and value together.
    /// </summary>
    public class CellPresenter : DataItemPresenter
    {
        public LabelPresenter LabelPresenter { get; internal set; }
    }

    /// <summary>
    /// Shows the label of a field group.
    /// </summary>
    public class FieldGroupLabelPresenter : Control
    {
        public FieldGroupLabelPresenter(FieldGroup fieldGroup)
        {
            FieldGroup = fieldGroup;
            DataContext = fieldGroup;
        }

        public FieldGroup FieldGroup { get; }

        /// <summary>
        /// A visibility that overrides the group's (a report hides the label on pages the group is
        /// not on).
        /// </summary>
        internal Visibility? ForcedVisibility
        {
            get => _forcedVisibility;
            set
            {
                _forcedVisibility = value;
                Visibility = value ?? FieldGroup.Visibility;
            }
        }

        private Visibility? _forcedVisibility;
    }

    /// <summary>
    /// The items control that lists the records of a level.
    /// </summary>
    public class RecordListControl : ItemsControl
    {
        protected override bool IsItemItsOwnContainerOverride(object item) => item is RecordPresenter;

        protected override DependencyObject GetContainerForItemOverride() => new DataRecordPresenter();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is RecordPresenter presenter && item is Record record)
                presenter.Record = record;
        }

        internal static RecordPresenter GetRecordPresenterFromContainer(DependencyObject container) => container as RecordPresenter;
    }

    /// <summary>
    /// The panel that arranges a record's cells.
    /// </summary>
    public class VirtualizingDataRecordCellPanel : Panel
    {
        internal static readonly DependencyProperty FixedFieldInfoProperty = DependencyProperty.RegisterAttached(
            "FixedFieldInfo", typeof(FixedFieldInfo), typeof(VirtualizingDataRecordCellPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        internal static readonly DependencyProperty FixedFieldOffsetProperty = DependencyProperty.RegisterAttached(
            "FixedFieldOffset", typeof(double), typeof(VirtualizingDataRecordCellPanel), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.Inherits));

        internal static readonly DependencyProperty FixedFieldViewportExtentProperty = DependencyProperty.RegisterAttached(
            "FixedFieldViewportExtent", typeof(double), typeof(VirtualizingDataRecordCellPanel), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.Inherits));

        internal static readonly DependencyProperty FixedFieldExtentProperty = DependencyProperty.RegisterAttached(
            "FixedFieldExtent", typeof(double), typeof(VirtualizingDataRecordCellPanel), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Where the record's cell area ends, which the fixed cells are placed against: the extent of
        /// the cells, since this grid fixes no cells to the far edge.
        /// </summary>
        internal static double CalculateFixedRecordAreaEdge(bool isHorizontal, double mainCellAreaExtent, RecordPresenter recordPresenter,
            Record record, FrameworkElement cellArea, bool isHeader)
        {
            return mainCellAreaExtent;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            double width = 0, height = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(availableSize);
                width += child.DesiredSize.Width;
                height = Math.Max(height, child.DesiredSize.Height);
            }
            return new Size(width, height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double x = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Arrange(new Rect(x, 0, child.DesiredSize.Width, finalSize.Height));
                x += child.DesiredSize.Width;
            }
            return finalSize;
        }
    }

    /// <summary>
    /// A layer over a panel's records that shows merged cells.
    /// </summary>
    internal class MergedCellOverlayPanel : Panel
    {
        internal static readonly DependencyProperty MergedCellOverlayPanelProperty = DependencyProperty.RegisterAttached(
            "MergedCellOverlayPanel", typeof(MergedCellOverlayPanel), typeof(MergedCellOverlayPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        internal MergedCellOverlayPanel(Panel owner, DataPresenterBase dataPresenter)
        {
            Owner = owner;
            DataPresenter = dataPresenter;
            owner.SetValue(MergedCellOverlayPanelProperty, this);
        }

        internal Panel Owner { get; }

        internal DataPresenterBase DataPresenter { get; }

        internal double ScaleFactor { get; set; } = 1;

        internal static Panel GetMergedCellOverlayPanel(DependencyObject d) => (Panel)d.GetValue(MergedCellOverlayPanelProperty);
    }

    /// <summary>
    /// Draws the lines that join a tree's records to their parents.
    /// </summary>
    internal class TreeLineRenderer : System.Windows.Documents.Adorner
    {
        [Flags]
        internal enum Area { None = 0, Headers = 1, Records = 2, All = Headers | Records }

        private readonly Panel _panel;
        private readonly Func<TreeViewSettings> _getSettings;
        private readonly Func<Pen> _getPen;
        private readonly Func<double> _getOffset;

        internal TreeLineRenderer(Panel panel, DataPresenterBase dataPresenter, Area area,
            Func<TreeViewSettings> getSettings, Func<Pen> getPen, Func<double> getOffset) : base(panel)
        {
            _panel = panel;
            DataPresenter = dataPresenter;
            Areas = area;
            _getSettings = getSettings;
            _getPen = getPen;
            _getOffset = getOffset;
            IsHitTestVisible = false;
        }

        internal DataPresenterBase DataPresenter { get; }

        internal Area Areas { get; }

        /// <summary>
        /// A line from each record presenter of the panel down its left edge.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            var pen = _getPen();
            if (pen == null || _getSettings()?.TreeLineVisibility != TreeLineVisibility.Visible)
                return;
            double indentation = (DataPresenter?.CurrentViewInternal as ReportViewBase)?.LevelIndentationResolved ?? 0;
            foreach (UIElement child in _panel.Children)
            {
                if (!(child is RecordPresenter presenter) || presenter.Record == null)
                    continue;
                var origin = presenter.TranslatePoint(new Point(), _panel);
                double x = _getOffset() + origin.X + presenter.Record.NestingDepth * indentation;
                drawingContext.DrawLine(pen, new Point(x, origin.Y), new Point(x, origin.Y + presenter.RenderSize.Height));
            }
        }
    }

    /// <summary>
    /// The base of the selected records, fields and cells of a grid.
    /// </summary>
    public abstract class SelectedItemCollectionBase : ICollection
    {
        private readonly List<ISelectableItem> _items = new List<ISelectableItem>();

        protected SelectedItemCollectionBase(DataPresenterBase dataPresenter)
        {
            DataPresenter = dataPresenter;
        }

        internal DataPresenterBase DataPresenter { get; }

        internal DataPresenterBase.SelectedItemHolder Owner { get; private set; }

        public int Count => _items.Count;

        internal void Initialize(DataPresenterBase.SelectedItemHolder owner) => Owner = owner;

        internal bool Contains(ISelectableItem item) => _items.Contains(item);

        protected ISelectableItem GetItem(int index) => _items[index];

        protected void AddItem(ISelectableItem item)
        {
            if (item == null || _items.Contains(item))
                return;
            _items.Add(item);
            SetSelected(item, true);
            DataPresenter?.RaiseSelectedItemsChanged(item.GetType());
        }

        protected bool RemoveItem(ISelectableItem item)
        {
            if (!_items.Remove(item))
                return false;
            SetSelected(item, false);
            DataPresenter?.RaiseSelectedItemsChanged(item.GetType());
            return true;
        }

        public void Clear() => InternalClear(true);

        /// <summary>
        /// Empties the selection; with resetItemSelectionStates the items are told they are no longer
        /// selected.
        /// </summary>
        internal void InternalClear(bool resetItemSelectionStates)
        {
            if (_items.Count == 0)
                return;
            var items = _items.ToList();
            _items.Clear();
            if (resetItemSelectionStates)
            {
                foreach (var item in items)
                    SetSelected(item, false);
            }
            DataPresenter?.RaiseSelectedItemsChanged(items[0].GetType());
        }

        private static void SetSelected(ISelectableItem item, bool value)
        {
            switch (item)
            {
                case Record record: record.InternalSelect(value); break;
                case Cell cell: cell.InternalSelect(value); break;
                case Field field: field.InternalSelect(value); break;
            }
        }

        public IEnumerator GetEnumerator() => _items.GetEnumerator();

        bool ICollection.IsSynchronized => false;

        object ICollection.SyncRoot => _items;

        void ICollection.CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);
    }

    public class SelectedRecordCollection : SelectedItemCollectionBase, IEnumerable<Record>
    {
        internal SelectedRecordCollection(DataPresenterBase dataPresenter) : base(dataPresenter)
        {
        }

        public Record this[int index] => (Record)GetItem(index);

        public void Add(Record record) => AddItem(record);

        public bool Remove(Record record) => RemoveItem(record);

        public bool Contains(Record record) => Contains((ISelectableItem)record);

        IEnumerator<Record> IEnumerable<Record>.GetEnumerator() => this.Cast<Record>().GetEnumerator();
    }

    public class SelectedCellCollection : SelectedItemCollectionBase, IEnumerable<Cell>
    {
        internal SelectedCellCollection(DataPresenterBase dataPresenter) : base(dataPresenter)
        {
        }

        public Cell this[int index] => (Cell)GetItem(index);

        public void Add(Cell cell) => AddItem(cell);

        public bool Remove(Cell cell) => RemoveItem(cell);

        public bool Contains(Cell cell) => Contains((ISelectableItem)cell);

        IEnumerator<Cell> IEnumerable<Cell>.GetEnumerator() => this.Cast<Cell>().GetEnumerator();
    }

    public class SelectedFieldCollection : SelectedItemCollectionBase, IEnumerable<Field>
    {
        internal SelectedFieldCollection(DataPresenterBase dataPresenter) : base(dataPresenter)
        {
        }

        public Field this[int index] => (Field)GetItem(index);

        public void Add(Field field) => AddItem(field);

        public bool Remove(Field field) => RemoveItem(field);

        public bool Contains(Field field) => Contains((ISelectableItem)field);

        IEnumerator<Field> IEnumerable<Field>.GetEnumerator() => this.Cast<Field>().GetEnumerator();
    }

    /// <summary>
    /// A grid that copies another grid's layouts and records for export.
    /// </summary>
    public abstract class DataPresenterExportControlBase : DataPresenterBase
    {
        /// <summary>
        /// The layout being copied while an export copy is made.
        /// </summary>
        internal static FieldLayout FieldLayoutBeingCloned { get; set; }

        /// <summary>
        /// A copy of the object with the same settable property values.
        /// </summary>
        internal static object CloneHelper(object source, bool deep)
        {
            if (source == null)
                return null;
            var clone = Activator.CreateInstance(source.GetType());
            foreach (var property in source.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                property.SetValue(clone, property.GetValue(source));
            return clone;
        }

        /// <summary>
        /// The grid being exported.
        /// </summary>
        public DataPresenterBase SourceDataPresenter { get; internal set; }
    }

    /// <summary>
    /// The grid a report section prints.
    /// </summary>
    public class DataPresenterReportControl : DataPresenterExportControlBase
    {
        internal override bool IsReportControl => true;

        public Synetors.Windows.Reporting.EmbeddedVisualReportSection Section { get; internal set; }
    }

    public enum ToolWindowStartupLocation { Manual, CenterOwnerWindow, CenterOwnerScreen }

    /// <summary>
    /// A small window over an element of a window.
    /// </summary>
    public class ToolWindow : Window
    {
        public new ToolWindowStartupLocation WindowStartupLocation
        {
            get => base.WindowStartupLocation == System.Windows.WindowStartupLocation.CenterOwner ? ToolWindowStartupLocation.CenterOwnerWindow
                : base.WindowStartupLocation == System.Windows.WindowStartupLocation.CenterScreen ? ToolWindowStartupLocation.CenterOwnerScreen : ToolWindowStartupLocation.Manual;
            set => base.WindowStartupLocation = value == ToolWindowStartupLocation.CenterOwnerWindow ? System.Windows.WindowStartupLocation.CenterOwner
                : value == ToolWindowStartupLocation.CenterOwnerScreen ? System.Windows.WindowStartupLocation.CenterScreen : System.Windows.WindowStartupLocation.Manual;
        }

        /// <summary>
        /// Shows the window modally over the owner element's window, then hands the result to the
        /// callback.
        /// </summary>
        public void ShowDialog(FrameworkElement owner, Action<ToolWindow, bool?> closedCallback)
        {
            this.Owner = owner == null ? null : Window.GetWindow(owner);
            bool? result = this.ShowDialog();
            closedCallback?.Invoke(this, result);
        }
    }

    public enum CustomFilterType { RecordFilter, CrossFieldFilter }

    /// <summary>
    /// Edits the conditions of a record filter, or of a layout's cross-field filter.
    /// </summary>
    public class CustomFilterSelectionControl : Control
    {
        public static readonly DependencyProperty TitleDescriptionProperty = DependencyProperty.Register(
            nameof(TitleDescription), typeof(string), typeof(CustomFilterSelectionControl));

        private readonly RecordFilter _recordFilter;
        private readonly FieldLayout _fieldLayout;

        public CustomFilterSelectionControl(RecordFilter recordFilter, RecordManager recordManager)
        {
            _recordFilter = recordFilter;
            RecordManager = recordManager;
            FilterType = CustomFilterType.RecordFilter;
            Conditions = new ConditionGroup { LogicalOperator = recordFilter.Conditions.LogicalOperator };
            foreach (var condition in recordFilter.Conditions)
                Conditions.Add(condition);
            TitleDescription = recordFilter.Field.Label?.ToString() ?? recordFilter.Field.Name;
            Conditions.CollectionChanged += (sender, e) => IsDirty = true;
        }

        public CustomFilterSelectionControl(FieldLayout fieldLayout, RecordManager recordManager)
        {
            _fieldLayout = fieldLayout;
            RecordManager = recordManager;
            FilterType = CustomFilterType.CrossFieldFilter;
            Conditions = new ConditionGroup();
            if (fieldLayout.CrossFieldRecordFilters != null)
            {
                Conditions.LogicalOperator = fieldLayout.CrossFieldRecordFilters.LogicalOperator;
                foreach (var condition in fieldLayout.CrossFieldRecordFilters)
                    Conditions.Add(condition);
            }
            TitleDescription = fieldLayout.ToString();
            Conditions.CollectionChanged += (sender, e) => IsDirty = true;
        }

        public string TitleDescription
        {
            get => (string)GetValue(TitleDescriptionProperty);
            set => SetValue(TitleDescriptionProperty, value);
        }

        public CustomFilterType FilterType { get; }

        public RecordManager RecordManager { get; }

        /// <summary>
        /// The conditions being edited.
        /// </summary>
        public ConditionGroup Conditions { get; }

        public bool IsDirty { get; private set; }

        public string CancelMessageText => DataPresenterBase.GetString("CustomFilterSelectionControl_CancelMessageText");

        public string CancelMessageTitle => DataPresenterBase.GetString("CustomFilterSelectionControl_CancelMessageTitle");

        /// <summary>
        /// Puts the edited conditions in the filter.
        /// </summary>
        internal void ApplyFilter()
        {
            if (_recordFilter != null)
            {
                _recordFilter.Conditions.Clear();
                _recordFilter.Conditions.LogicalOperator = Conditions.LogicalOperator;
                foreach (var condition in Conditions)
                    _recordFilter.Conditions.Add(condition);
            }
            else
            {
                var group = new CrossFieldRecordFilterGroup { LogicalOperator = Conditions.LogicalOperator };
                foreach (var condition in Conditions)
                    group.Add(condition);
                _fieldLayout.CrossFieldRecordFilters = group;
            }
            IsDirty = false;
        }
    }

    /// <summary>
    /// Moves fields by dragging their labels.
    /// </summary>
    internal class FieldDragManager
    {
        internal class PointInfo
        {
            /// <summary>
            /// The point of one element in another's coordinates.
            /// </summary>
            internal static Point TranslatePointHelper(Point point, UIElement from, UIElement to) =>
                to == null ? point : from.TranslatePoint(point, to);
        }
    }

    /// <summary>
    /// A panel that lays merged cells over its records.
    /// </summary>
    internal interface ISupportMergedCells
    {
        void OnMainPanelArranged(Size finalSize);
        void OnDataRecordMeasured(DataRecord dr);
    }

    /// <summary>
    /// What an export copies of a record.
    /// </summary>
    internal interface IExportOptions
    {
    }

    /// <summary>
    /// The scroll position of the panel that shows the grid's records.
    /// </summary>
    internal interface IViewPanelInfo
    {
        int OverallScrollPosition { get; }
    }
}
