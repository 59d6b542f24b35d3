// A stand-in for the field core of the Synetors DataPresenter that 102's FieldLayout, LayoutInfo and
// DataRecord use and no folder holds: field items, fields, unbound fields, field groups, their
// collections and settings, sort descriptions, summaries and record filters. Compiled into the
// Synetors.Windows.DataPresenter assembly (102); written from the calls of 102 and the program, each
// member doing the plain work its name says (settings keep what is set, collections hold their items).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Synetors.Windows.Controls;
using Synetors.Windows.DataPresenter.Calculations;

namespace Synetors.Windows.DataPresenter
{
    public enum FieldLengthUnitType { Auto, InitialAuto, Pixel, Star }

    public struct FieldLength
    {
        public FieldLength(double value, FieldLengthUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public FieldLength(double pixels) : this(pixels, FieldLengthUnitType.Pixel)
        {
        }

        public double Value { get; }

        public FieldLengthUnitType UnitType { get; }

        public static FieldLength Auto => new FieldLength(1, FieldLengthUnitType.Auto);
    }

    /// <summary>
    /// A position in a field layout's logical grid of rows and columns.
    /// </summary>
    public struct FieldPosition
    {
        public FieldPosition(int column, int row, int columnSpan, int rowSpan)
        {
            Column = column;
            Row = row;
            ColumnSpan = columnSpan;
            RowSpan = rowSpan;
        }

        public int Column { get; }
        public int Row { get; }
        public int ColumnSpan { get; }
        public int RowSpan { get; }

        public FieldPosition WithColumnOffset(int column) => new FieldPosition(column, Row, ColumnSpan, RowSpan);
        public FieldPosition WithRowOffset(int row) => new FieldPosition(Column, row, ColumnSpan, RowSpan);
        public FieldPosition WithColumnSpanAdjustment(int columnSpan) => new FieldPosition(Column, Row, columnSpan, RowSpan);
        public FieldPosition WithRowSpanAdjustment(int rowSpan) => new FieldPosition(Column, Row, ColumnSpan, rowSpan);
    }

    /// <summary>
    /// Settings of a field, of a field layout's fields or of all the grid's fields; each keeps what
    /// is set, and unset values leave the choice to the next level.
    /// </summary>
    public class FieldSettings
    {
        public CellClickAction CellClickAction { get; set; }
        public DataItemUpdateTrigger DataItemUpdateTrigger { get; set; }
        public bool? AllowEdit { get; set; }
        public bool? AllowGroupBy { get; set; }
        public bool? AllowResize { get; set; }
        public bool? AllowSummaries { get; set; }
        public AllowFieldFixing AllowFixing { get; set; }
        public Type EditAsType { get; set; }
        public Type EditorType { get; set; }
        public Style EditorStyle { get; set; }
        public double CellMaxHeight { get; set; } = double.NaN;
        public Style LabelPresenterStyle { get; set; }
        public Style CellValuePresenterStyle { get; set; }
        public TextAlignment? LabelTextAlignment { get; set; }
        public TextTrimming? LabelTextTrimming { get; set; }
        public TextWrapping? LabelTextWrapping { get; set; }
        public LabelClickAction LabelClickAction { get; set; }
        public CellContentAlignment CellContentAlignment { get; set; }
        public ExpandableFieldRecordExpansionMode ExpandableFieldRecordExpansionMode { get; set; }
        public ExpandableFieldRecordHeaderDisplayMode ExpandableFieldRecordHeaderDisplayMode { get; set; }
        public SummaryUIType SummaryUIType { get; set; }
        public IComparer SortComparer { get; set; }
        public bool? DataValueChangedNotificationsActive { get; set; }
        public bool? CollapseWhenEmpty { get; set; }
        public bool? SupportDataErrorInfo { get; set; }
    }

    public enum DataItemUpdateTrigger { Default, OnCellValueChange, OnRecordUpdate }

    public enum CellClickAction { Default, EnterEditModeIfAllowed, SelectCell, SelectRecord }

    public enum BindingType { Unbound, UseNameBinding, UseAlternateBinding }

    /// <summary>
    /// DataRecord names the field binding kinds FieldBindingType.
    /// </summary>
    internal static class FieldBindingType
    {
        internal const BindingType Unbound = BindingType.Unbound;
    }

    /// <summary>
    /// FieldLayout names a field bound to a property of the data item UnboundFieldBindingType.Item.
    /// </summary>
    internal static class UnboundFieldBindingType
    {
        internal const BindingType Item = BindingType.UseNameBinding;
    }

    /// <summary>
    /// An item of a field layout: a field or a group of fields, with its place in the layout.
    /// </summary>
    public abstract class FieldItem : DependencyObjectNotifier
    {
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register(
            nameof(Visibility), typeof(Visibility), typeof(FieldItem), new PropertyMetadata(Visibility.Visible));

        private FieldSettings _settings;
        private FieldPosition? _overallLabelPosition;

        public string Name { get; set; }
        public object Label { get; set; }
        public FieldLength Width { get; set; }
        public FieldLength Height { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
        public int RowSpan { get; set; } = 1;
        public int ColumnSpan { get; set; } = 1;
        public FixedFieldLocation FixedLocation { get; set; }

        public Visibility Visibility
        {
            get => (Visibility)GetValue(VisibilityProperty);
            set => SetValue(VisibilityProperty, value);
        }

        public FieldSettings Settings
        {
            get => _settings ?? (_settings = new FieldSettings());
            set => _settings = value;
        }

        internal bool HasSettings => _settings != null;

        public FieldLayout Owner { get; internal set; }

        internal FieldItemCollection ParentCollection { get; set; }

        public FieldGroup ParentFieldGroup => ParentCollection?.Owner;

        public DataPresenterBase DataPresenter => Owner?.DataPresenter;

        internal Field.FieldGridPosition GridPosition => new Field.FieldGridPosition(Column, Row, ColumnSpan, RowSpan);

        internal FixedFieldLocation FixedLocationResolved => FixedLocation;

        internal bool IsInFixedArea => FixedLocationResolved != FixedFieldLocation.Scrollable;

        internal Visibility VisibilityResolved
        {
            get
            {
                for (FieldItem item = this; item != null; item = item.ParentFieldGroup)
                {
                    if (item.Visibility != Visibility.Visible)
                        return item.Visibility;
                }
                return Visibility.Visible;
            }
        }

        internal Visibility VisibilityInCellArea => Visibility;

        internal bool IsVisibleInCellArea => VisibilityInCellArea != Visibility.Collapsed;

        internal bool IsInLayout => Owner != null && VisibilityResolved != Visibility.Collapsed;

        internal virtual bool IsValid => Owner != null && ParentCollection != null && ParentCollection.Contains(this);

        internal int NestingDepth
        {
            get
            {
                int depth = 0;
                for (var group = ParentFieldGroup; group != null; group = group.ParentFieldGroup)
                    depth++;
                return depth;
            }
        }

        internal int IndexInParentGroup => ParentCollection == null ? -1 : ParentCollection.IndexOf(this);

        /// <summary>
        /// The order of the item among all the layout's items, for sorting items that share a place.
        /// </summary>
        internal int IndexForCompare => Owner == null ? -1 : Owner.FieldItems.GetFieldItems(true, true, true).ToList().IndexOf(this);

        internal virtual CellContentAlignment CellContentAlignmentResolved
        {
            get
            {
                if (HasSettings && Settings.CellContentAlignment != CellContentAlignment.Default)
                    return Settings.CellContentAlignment;
                return Owner != null ? Owner.GetDefaultCellContentAlignment(this as Field) : CellContentAlignment.LabelAboveValueStretch;
            }
        }

        internal FieldPosition? OverallLabelPosition => _overallLabelPosition;

        internal void SetOverallLabelPosition(FieldPosition? position) => _overallLabelPosition = position;

        internal FieldLayoutTemplateGenerator.RowColInfo GridRowColumn { get; private set; }

        internal FieldLayoutTemplateGenerator.SpanInfo GridSpan { get; private set; }

        internal void SetGridPositions(ref FieldLayoutTemplateGenerator.RowColInfo rowColumn, ref FieldLayoutTemplateGenerator.SpanInfo span)
        {
            GridRowColumn = rowColumn;
            GridSpan = span;
        }

        public override string ToString() => Name ?? Label?.ToString() ?? base.ToString();
    }

    /// <summary>
    /// FieldLayout.cs tests layout items against GroupFieldItem; the items of this grid are fields and
    /// FieldGroups, so no item is one.
    /// </summary>
    internal abstract class GroupFieldItem : FieldItem
    {
    }

    /// <summary>
    /// A labelled group of field items.
    /// </summary>
    public class FieldGroup : FieldItem
    {
        private FieldItemCollection _children;

        public FieldItemCollection Children => _children ?? (_children = new FieldItemCollection(Owner, this));

        public Visibility LabelVisibility { get; set; }

        /// <summary>
        /// The group's place in its parent's grid.
        /// </summary>
        internal FieldPosition ActualPosition => new FieldPosition(Column, Row, ColumnSpan, RowSpan);

        /// <summary>
        /// The position of the group's label among the template record's cell elements.
        /// </summary>
        internal int TemplateCellIndex => Owner == null ? -1 : Owner.FieldItems.GetFieldItems(true, true, true).ToList().IndexOf(this);

        internal bool IsAncestorOf(FieldItem item)
        {
            for (var group = item?.ParentFieldGroup; group != null; group = group.ParentFieldGroup)
            {
                if (group == this)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A field: a column of the grid, bound to a property of the data items or unbound.
    /// </summary>
    public class Field : FieldItem, Synetors.Windows.Selection.ISelectableItem
    {
        /// <summary>
        /// A field's place in the layout's logical grid.
        /// </summary>
        public sealed class FieldGridPosition
        {
            public FieldGridPosition(int column, int row, int columnSpan, int rowSpan)
            {
                Column = column;
                Row = row;
                ColumnSpan = columnSpan;
                RowSpan = rowSpan;
            }

            public int Column { get; }
            public int Row { get; }
            public int ColumnSpan { get; }
            public int RowSpan { get; }

            /// <summary>
            /// The slots the position takes along the layout's orientation: columns when the records
            /// run vertically, rows otherwise.
            /// </summary>
            internal void GetSlots(Orientation orientation, out int beginSlot, out int slotSpan, out int endSlot)
            {
                beginSlot = orientation == Orientation.Vertical ? Column : Row;
                slotSpan = orientation == Orientation.Vertical ? ColumnSpan : RowSpan;
                endSlot = beginSlot + slotSpan - 1;
            }
        }

        /// <summary>
        /// The value of MappedTreeField for a field that maps to none in the default layout.
        /// </summary>
        internal static readonly Field UnMappedField = new Field { Name = "UnMappedField" };

        private Type _dataType;
        private PropertyDescriptor _propertyDescriptor;
        private FieldPosition? _overallCellPosition;
        private ComparisonOperator? _lastFilterOperator;
        private FieldCellBindings _cellBindings;
        private bool _isSelected;

        public BindingType BindingType { get; set; } = BindingType.UseNameBinding;
        public BindingBase AlternateBinding { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public CultureInfo ConverterCulture { get; set; }
        public Style EditorStyle { get; set; }
        public Style CellValuePresenterStyle { get; set; }
        public bool? AllowEdit { get; set; }
        public bool IsEnabled { get; set; } = true;
        public bool IsEnabledInAddRecord { get; set; } = true;
        public bool IsTabStop { get; set; } = true;
        public bool IsTabStopInAddRecord { get; set; } = true;
        public bool IsGroupByOnly { get; set; }
        public bool? IsExpandable { get; set; }
        public FieldCalculationSettings CalculationSettings { get; set; }
        internal bool IgnoreFieldVisibilityOverrides { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                    return;
                var dp = DataPresenter;
                if (dp == null)
                    this.InternalSelect(value);
                else if (value)
                    dp.SelectedItems.Fields.Add(this);
                else
                    dp.SelectedItems.Fields.Remove(this);
            }
        }

        internal void InternalSelect(bool value)
        {
            if (_isSelected == value)
                return;
            _isSelected = value;
            RaisePropertyChangedEvent(nameof(IsSelected));
        }
        internal bool IsTreeField { get; set; }

        public Type DataType
        {
            get => _dataType ?? typeof(object);
            set => _dataType = value;
        }

        internal Type DataTypeUnderlying => Nullable.GetUnderlyingType(DataType) ?? DataType;

        public int Index => Owner == null ? -1 : Owner.Fields.IndexOf(this);

        internal int VisiblePositionInCollection => Index;

        internal FieldLayout ParentFieldLayout => Owner;

        internal bool IsBoundField => BindingType != BindingType.Unbound;

        internal bool IsFixed => IsInFixedArea;

        internal bool IsPrimary => Owner != null && Owner.PrimaryField == this;

        internal bool IsPlaceholderForTreeView => this is PlaceholderField;

        internal bool IsMergingCells => false;

        internal bool IsSortOrGroupBy => Owner != null && Owner.HasSortedFields && Owner.SortedFields.Any(s => s.Field == this || s.FieldName == Name);

        internal bool IsPropertyDescriptorInitialized => _propertyDescriptor != null;

        internal Type SourceType => _propertyDescriptor?.ComponentType;

        internal CultureInfo ConverterCultureResolved => ConverterCulture ?? CultureInfo.CurrentCulture;

        internal object GetConverterParameterResolved(DataRecord record) => ConverterParameter;

        internal Type EditAsTypeResolved => (HasSettings ? Settings.EditAsType : null) ?? DataType;

        internal Type EditAsTypeResolvedUnderlying => Nullable.GetUnderlyingType(EditAsTypeResolved) ?? EditAsTypeResolved;

        internal bool IsEditAsTypeNumeric => Utilities.IsNumericType(EditAsTypeResolvedUnderlying);

        internal Type EditorTypeResolved => (HasSettings ? Settings.EditorType : null) ?? typeof(Synetors.Windows.Editors.XamTextEditor);

        /// <summary>
        /// Editing is allowed unless the field, its layout's field settings or the grid's field
        /// settings turn it off, in that order.
        /// </summary>
        internal bool AllowEditResolved =>
            (HasSettings ? Settings.AllowEdit : null)
            ?? AllowEdit
            ?? Owner?.FieldSettingsIfAllocated?.AllowEdit
            ?? DataPresenter?.FieldSettingsIfAllocated?.AllowEdit
            ?? true;

        internal CellClickAction CellClickActionResolved =>
            HasSettings && Settings.CellClickAction != CellClickAction.Default
                ? Settings.CellClickAction
                : Owner != null ? Owner.GetDefaultCellClickAction(this) : CellClickAction.EnterEditModeIfAllowed;

        internal SummaryUIType SummaryUITypeResolved =>
            HasSettings && Settings.SummaryUIType != SummaryUIType.Default
                ? Settings.SummaryUIType
                : Owner != null ? Owner.GetDefaultSummaryUIType(this) : SummaryUIType.MultiSelectForNumericsOnly;

        internal bool CollapseWhenEmptyResolved => (HasSettings ? Settings.CollapseWhenEmpty : null) ?? false;

        internal bool DataValueChangedNotificationsActiveResolved => (HasSettings ? Settings.DataValueChangedNotificationsActive : null) ?? false;

        internal DataValueChangedScope DataValueChangedScopeResolved => DataValueChangedScope.AllAllocatedRecords;

        internal bool SupportDataErrorInfoResolved
        {
            get
            {
                bool? value = HasSettings ? Settings.SupportDataErrorInfo : null;
                if (value.HasValue)
                    return value.Value;
                var support = Owner?.SupportDataErrorInfoResolved ?? SupportDataErrorInfo.None;
                return support == SupportDataErrorInfo.CellsOnly || support == SupportDataErrorInfo.RecordsAndCells;
            }
        }

        internal FilterOperandUIType FilterOperandUITypeResolved => FilterOperandUIType.Default;

        internal NonSpecificNotificationBehavior NonSpecificNotificationBehaviorResolved => NonSpecificNotificationBehavior.RefreshValue;

        /// <summary>
        /// A field whose data is a list (other than text) shows that list as child records.
        /// </summary>
        internal bool IsExpandableByDefault => typeof(IEnumerable).IsAssignableFrom(DataType) && DataType != typeof(string) && DataType != typeof(byte[]);

        internal bool IsExpandableResolved => IsExpandable ?? IsExpandableByDefault;

        internal bool HasCellBindings => _cellBindings != null && _cellBindings.Count > 0;

        internal FieldCellBindings CellBindings => _cellBindings ?? (_cellBindings = new FieldCellBindings());

        /// <summary>
        /// In a tree view the field of the default layout that this field lines up with: the one of
        /// the same name.
        /// </summary>
        internal FieldItem MappedTreeField
        {
            get
            {
                var defaultLayout = DataPresenter?.DefaultFieldLayout;
                if (defaultLayout == null || defaultLayout == Owner)
                    return this;
                return (FieldItem)defaultLayout.Fields[Name] ?? UnMappedField;
            }
        }

        internal bool IsFieldMapped => MappedTreeField != UnMappedField;

        internal Field GetMappedFieldInTree(FieldLayout fieldLayout) => fieldLayout?.Fields[Name];

        internal FieldPosition? OverallCellPosition => _overallCellPosition;

        internal void SetOverallCellPosition(FieldPosition? position) => _overallCellPosition = position;

        internal ComparisonOperator? LastFilterOperator => _lastFilterOperator;

        internal void SetLastFilterOperator(ComparisonOperator? comparisonOperator) => _lastFilterOperator = comparisonOperator;

        /// <summary>
        /// Drops a width the user gave the field by resizing it.
        /// </summary>
        internal void ClearUserResize() => Width = default(FieldLength);

        /// <summary>
        /// A field with an alternate binding takes its values through it; any other bound field from
        /// the item's property of its name.
        /// </summary>
        internal bool DoesPropertyMatch(PropertyDescriptor propertyDescriptor) =>
            BindingType != BindingType.Unbound && propertyDescriptor != null
            && (BindingType == BindingType.UseAlternateBinding && AlternateBinding != null
                ? propertyDescriptor is FieldBindingPropertyDescriptor bindingDescriptor && bindingDescriptor.Field == this
                : propertyDescriptor.Name == Name);

        internal void InitializePropertyDescriptor(PropertyDescriptor propertyDescriptor, bool initializeDataType)
        {
            _propertyDescriptor = propertyDescriptor;
            if (initializeDataType && propertyDescriptor != null)
                DataType = propertyDescriptor.PropertyType;
        }

        internal void InitializeDefaultLabel(object label)
        {
            if (Label == null)
                Label = label;
        }

        /// <summary>
        /// The cell value as shown: through the field's converter when it has one.
        /// </summary>
        internal object ConvertValue(object value, DataRecord record)
        {
            if (Converter == null)
                return value;
            return Converter.Convert(value, EditAsTypeResolved, GetConverterParameterResolved(record), ConverterCultureResolved);
        }

        /// <summary>
        /// The value an empty cell of the type starts with.
        /// </summary>
        internal static object GetDefaultDataForType(Type editAsType, Type dataType)
        {
            Type type = editAsType ?? dataType;
            if (type == null || !type.IsValueType || Nullable.GetUnderlyingType(type) != null)
                return null;
            return Activator.CreateInstance(type);
        }
    }

    /// <summary>
    /// A field with no property of its own in the data items; its cells keep their values, or take
    /// them through its binding path.
    /// </summary>
    public class UnboundField : Field
    {
        public static readonly DependencyProperty BindingPathProperty = DependencyProperty.Register(
            nameof(BindingPath), typeof(PropertyPath), typeof(UnboundField));

        public UnboundField()
        {
            BindingType = BindingType.Unbound;
        }

        public PropertyPath BindingPath
        {
            get => (PropertyPath)GetValue(BindingPathProperty);
            set => SetValue(BindingPathProperty, value);
        }
    }

    /// <summary>
    /// The properties of a layout's data items: those the items have, and for each field with an
    /// alternate binding, the value of that binding on the item.
    /// </summary>
    internal class FieldBindingPropertyDescriptorProvider : Synetors.Windows.Internal.PropertyDescriptorProvider
    {
        private readonly FieldLayout _fieldLayout;
        private readonly List<FieldBindingPropertyDescriptor> _bindingDescriptors = new List<FieldBindingPropertyDescriptor>();

        internal FieldBindingPropertyDescriptorProvider(Synetors.Windows.Internal.PropertyDescriptorProvider itemProvider, FieldLayout fieldLayout)
        {
            ItemProvider = itemProvider;
            _fieldLayout = fieldLayout;
        }

        internal Synetors.Windows.Internal.PropertyDescriptorProvider ItemProvider { get; }

        public override object Source => ItemProvider.Source;

        public override string Name => ItemProvider.Name;

        public override bool IsCompatibleItem(object item, IEnumerable dataSource) => ItemProvider.IsCompatibleItem(item, dataSource);

        public override PropertyDescriptorCollection GetProperties()
        {
            var fields = _fieldLayout.Fields.Where(f => f.BindingType == BindingType.UseAlternateBinding && f.AlternateBinding != null).ToList();
            _bindingDescriptors.RemoveAll(d => !fields.Contains(d.Field));
            foreach (var field in fields)
            {
                if (!_bindingDescriptors.Any(d => d.Field == field))
                    _bindingDescriptors.Add(new FieldBindingPropertyDescriptor(field));
            }
            return new PropertyDescriptorCollection(_bindingDescriptors.Cast<PropertyDescriptor>()
                .Concat(ItemProvider.GetProperties().Cast<PropertyDescriptor>()).ToArray());
        }
    }

    /// <summary>
    /// The value a field's alternate binding gives on a data item.
    /// </summary>
    internal class FieldBindingPropertyDescriptor : PropertyDescriptor
    {
        internal FieldBindingPropertyDescriptor(Field field) : base(field.Name ?? string.Empty, null)
        {
            Field = field;
        }

        internal Field Field { get; }

        public override Type ComponentType => typeof(object);
        public override bool IsReadOnly => (Field.AlternateBinding as Binding)?.Mode == BindingMode.OneWay;
        public override Type PropertyType => Field.DataType;
        public override bool CanResetValue(object component) => false;
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) => false;
        public override object GetValue(object component) => BindingEvaluator.GetValue(component, Field.AlternateBinding);
        public override void SetValue(object component, object value) => BindingEvaluator.SetValue(component, Field.AlternateBinding, value);
    }

    /// <summary>
    /// A field that holds the place of a tree-view field in a layout that has none; it has no data.
    /// </summary>
    internal class PlaceholderField : Field
    {
    }

    public enum DataValueChangedScope { AllAllocatedRecords, OnlyRecordsInView }

    public enum NonSpecificNotificationBehavior { RefreshValue, BypassIfEnumerable, BypassIfBindingList, BypassIfObservable }

    public enum FilterOperandUIType { Default, None, Disabled, TextBox, Combo, DropDownList, ExcelStyle }

    /// <summary>
    /// Bindings a field gives its cell presenters' IsEnabled and IsTabStop, by record.
    /// </summary>
    internal class FieldCellBindings : Dictionary<DependencyProperty, Func<DataRecord, bool>>
    {
        internal bool IsCvpEnabled(DataRecord record) => !TryGetValue(UIElement.IsEnabledProperty, out var f) || f(record);

        internal bool IsCvpTabStop(DataRecord record) => !TryGetValue(Control.IsTabStopProperty, out var f) || f(record);
    }

    /// <summary>
    /// The items of a field layout or of a field group.
    /// </summary>
    public class FieldItemCollection : ObservableCollection<FieldItem>
    {
        internal FieldItemCollection(FieldLayout fieldLayout, FieldGroup owner)
        {
            FieldLayout = fieldLayout;
            Owner = owner;
        }

        internal FieldLayout FieldLayout { get; set; }

        internal FieldGroup Owner { get; }

        internal IEnumerable<FieldItem> Items => this;

        protected override void InsertItem(int index, FieldItem item)
        {
            item.ParentCollection = this;
            item.Owner = FieldLayout;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, FieldItem item)
        {
            item.ParentCollection = this;
            item.Owner = FieldLayout;
            base.SetItem(index, item);
        }

        /// <summary>
        /// The items, with the items of the groups among them when recursive.
        /// </summary>
        internal IEnumerable<FieldItem> GetFieldItems(bool recursive, bool includeGroups, bool includeFields)
        {
            foreach (var item in this)
            {
                var group = item as FieldGroup;
                if (group == null)
                {
                    if (includeFields)
                        yield return item;
                    continue;
                }

                if (includeGroups)
                    yield return group;
                if (recursive)
                {
                    foreach (var child in group.Children.GetFieldItems(true, includeGroups, includeFields))
                        yield return child;
                }
            }
        }
    }

    /// <summary>
    /// The fields of a field layout, found by position or by name.
    /// </summary>
    public class FieldCollection : ObservableCollection<Field>
    {
        private int _updateCount;

        internal FieldCollection(FieldLayout owner)
        {
            Owner = owner;
        }

        internal FieldLayout Owner { get; }

        internal int Version { get; private set; }

        internal int RecordsThatSkippedINPC { get; set; }

        public Field this[string name] => this.FirstOrDefault(f => f.Name == name);

        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Name == name)
                    return i;
            }
            return -1;
        }

        internal int ExpandableFieldsCount => this.Count(f => f.IsExpandableResolved);

        internal IEnumerable<Field> UnboundFields => this.Where(f => f.BindingType == BindingType.Unbound);

        internal int UnboundFieldsCount => UnboundFields.Count();

        internal int UnboundFieldsWithFormulasCount => UnboundFields.Count(f => f.CalculationSettings != null && f.CalculationSettings.HasFormula);

        internal int MergedCellFieldCount => this.Count(f => f.IsMergingCells);

        public void BeginUpdate() => _updateCount++;

        public void EndUpdate()
        {
            if (_updateCount > 0)
                _updateCount--;
        }

        /// <summary>
        /// Puts the fields in the order they have among the given items.
        /// </summary>
        internal void SynchronizeOrder(IList<FieldItem> items)
        {
            int target = 0;
            foreach (var item in items)
            {
                int i = IndexOf(item as Field);
                if (i < 0)
                    continue;
                if (i != target)
                    Move(i, target);
                target++;
            }
        }

        protected override void InsertItem(int index, Field item)
        {
            item.Owner = Owner;
            base.InsertItem(index, item);
            Owner?.OnFieldAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            var field = this[index];
            base.RemoveItem(index);
            Owner?.OnFieldRemoved(field);
        }

        protected override void ClearItems()
        {
            var fields = this.ToList();
            base.ClearItems();
            foreach (var field in fields)
                Owner?.OnFieldRemoved(field);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            Version++;
            base.OnCollectionChanged(e);
        }
    }

    /// <summary>
    /// Settings of a field layout, or of all the grid's field layouts.
    /// </summary>
    public class FieldLayoutSettings : DependencyObject
    {
        public static readonly DependencyProperty SummaryEvaluationModeProperty = DependencyProperty.Register(
            nameof(SummaryEvaluationMode), typeof(SummaryEvaluationMode), typeof(FieldLayoutSettings));

        public static readonly DependencyProperty SupportDataErrorInfoProperty = DependencyProperty.Register(
            nameof(SupportDataErrorInfo), typeof(SupportDataErrorInfo), typeof(FieldLayoutSettings));

        public SummaryEvaluationMode SummaryEvaluationMode
        {
            get => (SummaryEvaluationMode)GetValue(SummaryEvaluationModeProperty);
            set => SetValue(SummaryEvaluationModeProperty, value);
        }

        public SupportDataErrorInfo SupportDataErrorInfo
        {
            get => (SupportDataErrorInfo)GetValue(SupportDataErrorInfoProperty);
            set => SetValue(SupportDataErrorInfoProperty, value);
        }

        public SelectionType SelectionTypeRecord { get; set; }
        public bool? AutoGenerateFields { get; set; }
        public bool? AllowAddNew { get; set; }
        public bool? AllowDelete { get; set; }
        public AllowClipboardOperations AllowClipboardOperations { get; set; } = AllowClipboardOperations.All;
        public FixedFieldUIType FixedFieldUIType { get; set; }
        public LabelLocation LabelLocation { get; set; }
        public HeaderPlacement HeaderPlacement { get; set; }
        public HeaderPlacementInGroupBy HeaderPlacementInGroupBy { get; set; }
        public AutoArrangeCells AutoArrangeCells { get; set; }
        public ChildRecordsDisplayOrder ChildRecordsDisplayOrder { get; set; }
        public RecordSelectorNumberType RecordSelectorNumberType { get; set; }
        public RecordSelectorNumberFormat RecordSelectorNumberFormat { get; set; }
        public int? RecordSelectorNumberStart { get; set; }
        public string TreeField { get; set; }
    }

    public enum AllowClipboardOperations { None = 0, Copy = 1, Cut = 2, Paste = 4, ClearContents = 8, All = Copy | Cut | Paste | ClearContents }

    public enum HeaderPlacement { Default, OnTopOnly, OnRecordBreak }

    public enum AutoArrangeCells { Default, Never, LeftToRight, TopToBottom }

    public enum ChildRecordsDisplayOrder { Default, AfterParent, BeforeParent }

    public enum RecordSelectorNumberType { Default, None, DataItemIndex, RecordIndex, VisibleIndex }

    public enum RecordSelectorNumberFormat { Default, RecordNumberOnly, IncludeParentRecordNumber }

    /// <summary>
    /// The grid's field layouts; the one a data item gets is the first whose key or fields fit it.
    /// </summary>
    public class FieldLayoutCollection : ObservableCollection<FieldLayout>
    {
        private RecordCollection _templateDataRecords;
        private RecordCollection _templateGroupByRecords;

        internal FieldLayoutCollection(DataPresenterBase presenter)
        {
            DataPresenter = presenter;
        }

        internal DataPresenterBase DataPresenter { get; }

        public bool IsUpdating { get; private set; }

        internal RecordCollection TemplateDataRecords => _templateDataRecords ?? (_templateDataRecords = new RecordCollection(DataPresenter, null, null));

        internal RecordCollection TemplateGroupByRecords => _templateGroupByRecords ?? (_templateGroupByRecords = new RecordCollection(DataPresenter, null, null));

        protected override void InsertItem(int index, FieldLayout item)
        {
            item.InitializeOwner(DataPresenter);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].OnRemovedFromCollection();
            base.RemoveItem(index);
        }

        /// <summary>
        /// The provider of the item's properties: the list's own properties for a typed list, the
        /// item's otherwise.
        /// </summary>
        internal Synetors.Windows.Internal.PropertyDescriptorProvider GetPropertyDescriptorProvider(object item, IEnumerable dataSource)
        {
            return Synetors.Windows.Internal.PropertyDescriptorProvider.Create(item, dataSource);
        }

        /// <summary>
        /// With no field layouts defined, the first data item gets a new default layout.
        /// </summary>
        internal FieldLayout GetDefaultLayoutForItem(object item, IEnumerable dataSource, RecordCollectionBase parentCollection,
            Synetors.Windows.Internal.PropertyDescriptorProvider provider)
        {
            var layout = this.FirstOrDefault(fl => fl.IsListObjectCompatible(item, dataSource, false, provider, parentCollection));
            if (layout != null)
                return layout;

            layout = new FieldLayout { IsDefault = this.Count == 0 };
            this.Add(layout);
            return layout;
        }
    }

    /// <summary>
    /// A field that the records are sorted or grouped by.
    /// </summary>
    public class FieldSortDescription
    {
        public FieldSortDescription()
        {
        }

        public FieldSortDescription(string fieldName, ListSortDirection direction, bool isGroupBy)
        {
            FieldName = fieldName;
            Direction = direction;
            IsGroupBy = isGroupBy;
        }

        public string FieldName { get; set; }
        public Field Field { get; set; }
        public ListSortDirection Direction { get; set; }
        public bool IsGroupBy { get; set; }
    }

    public class FieldSortDescriptionCollection : ObservableCollection<FieldSortDescription>
    {
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    /// <summary>
    /// A summary of a field's values (sum, average…) shown under the records.
    /// </summary>
    public class SummaryDefinition
    {
        public string Key { get; set; }
        public string SourceFieldName { get; set; }
        public string PositionFieldName { get; set; }
        public object Calculator { get; set; }
        public bool IsVisible { get; set; } = true;
        public SummaryCalculationSettings CalculationSettings { get; set; }
    }

    public class SummaryCalculationSettings
    {
    }

    public class SummaryDefinitionCollection : ObservableCollection<SummaryDefinition>
    {
        /// <summary>
        /// Summaries that depend on the order of the records; this grid's summaries do not.
        /// </summary>
        internal void RefreshSummariesAffectedBySort()
        {
        }
    }

    /// <summary>
    /// The value of a summary over a group of records.
    /// </summary>
    public class SummaryResult
    {
        public SummaryDefinition SummaryDefinition { get; set; }

        public object Value { get; private set; }

        internal void InternalSetNewValue(object value) => Value = value;
    }

    /// <summary>
    /// Turns a cell's value into the text the cell shows.
    /// </summary>
    internal class CellTextConverterInfo
    {
        private readonly Field _field;

        private CellTextConverterInfo(Field field)
        {
            _field = field;
        }

        /// <summary>
        /// An export writes the value itself unless the field shows it through a converter.
        /// </summary>
        internal bool ShouldExportText => _field.Converter != null;

        internal static CellTextConverterInfo GetCachedConverter(Field field) => new CellTextConverterInfo(field);

        internal string ConvertCellValue(DataRecord record) => ConvertCellValue(record, _field);

        internal static string ConvertCellValue(DataRecord record, Field field)
        {
            object value = record.GetCellValue(field, true);
            return value is IFormattable formattable
                ? formattable.ToString(null, field.ConverterCultureResolved)
                : Convert.ToString(value, field.ConverterCultureResolved);
        }
    }

    /// <summary>
    /// The grouping of a layout's records by its group-by fields.
    /// </summary>
    internal class GroupByManager
    {
        /// <summary>
        /// Fields that only the Visual Studio designer adds to a layout; the running grid has none.
        /// </summary>
        internal bool IsDesignTimeSpecialField(FieldItem item) => false;
    }

    /// <summary>
    /// The conditions a field's values must meet for a record to stay in view.
    /// </summary>
    public class RecordFilter
    {
        public RecordFilter(Field field)
        {
            Field = field;
        }

        public Field Field { get; }

        public ConditionGroup Conditions { get; } = new ConditionGroup();

        public void Clear() => Conditions.Clear();

        /// <summary>
        /// True when the record's value of the field meets every comparison condition (any, when the
        /// group is an Or), or when there is none.
        /// </summary>
        internal bool MeetsCriteria(DataRecord record)
        {
            if (Conditions.Count == 0)
                return true;
            object value = record.GetCellValue(Field, CellValueType.EditAsType);
            var results = Conditions.OfType<ComparisonCondition>().Select(c => Meets(c, value));
            return Conditions.LogicalOperator == LogicalOperator.Or ? results.Any(r => r) : results.All(r => r);
        }

        private static bool Meets(ComparisonCondition condition, object value)
        {
            int compare = Compare(value, condition.Value);
            switch (condition.Operator)
            {
                case ComparisonOperator.Equals: return compare == 0;
                case ComparisonOperator.NotEquals: return compare != 0;
                case ComparisonOperator.LessThan: return compare < 0;
                case ComparisonOperator.LessThanOrEqualsTo: return compare <= 0;
                case ComparisonOperator.GreaterThan: return compare > 0;
                case ComparisonOperator.GreaterThanOrEqualsTo: return compare >= 0;
                case ComparisonOperator.StartsWith: return Convert.ToString(value).StartsWith(Convert.ToString(condition.Value), StringComparison.CurrentCultureIgnoreCase);
                case ComparisonOperator.EndsWith: return Convert.ToString(value).EndsWith(Convert.ToString(condition.Value), StringComparison.CurrentCultureIgnoreCase);
                case ComparisonOperator.Contains: return Convert.ToString(value).IndexOf(Convert.ToString(condition.Value), StringComparison.CurrentCultureIgnoreCase) >= 0;
                case ComparisonOperator.DoesNotContain: return Convert.ToString(value).IndexOf(Convert.ToString(condition.Value), StringComparison.CurrentCultureIgnoreCase) < 0;
                default: return true;
            }
        }

        private static int Compare(object x, object y)
        {
            if (x == null || y == null)
                return x == null ? (y == null ? 0 : -1) : 1;
            if (x is IComparable comparable && x.GetType() == y.GetType())
                return comparable.CompareTo(y);
            return string.Compare(Convert.ToString(x, CultureInfo.CurrentCulture), Convert.ToString(y, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// The record filters of a field layout, one for each filtered field.
    /// </summary>
    public class RecordFilterCollection : ObservableCollection<RecordFilter>
    {
        internal int Version { get; private set; }

        internal void BumpVersion() => Version++;

        /// <summary>
        /// In a tree view the filters follow the default layout's; this grid keeps each layout's own.
        /// </summary>
        internal void SynchronizeTreeFilters()
        {
        }
    }

    /// <summary>
    /// The record filters in force for a record manager: its layout's filters.
    /// </summary>
    public class ResolvedRecordFilterCollection
    {
        private readonly IEnumerable<RecordFilter> _filters;

        internal ResolvedRecordFilterCollection(IEnumerable<RecordFilter> filters)
        {
            _filters = filters;
        }

        internal bool? MeetsCriteria(DataRecord record)
        {
            var filters = _filters.Where(f => f.Conditions.Count > 0 && f.Field.Owner == record.FieldLayout).ToList();
            if (filters.Count == 0)
                return null;
            return filters.All(f => f.MeetsCriteria(record));
        }
    }

    /// <summary>
    /// Conditions over several fields of a layout.
    /// </summary>
    public class CrossFieldRecordFilterGroup : ConditionGroup
    {
        public object Clone(bool deep)
        {
            var clone = new CrossFieldRecordFilterGroup { LogicalOperator = LogicalOperator };
            foreach (var condition in this)
                clone.Add(condition);
            return clone;
        }
    }
}

namespace Synetors.Windows.DataPresenter.Calculations
{
    public enum CalculationScope { FullList, FilteredSortedList }

    /// <summary>
    /// A field's formula.
    /// </summary>
    public class FieldCalculationSettings
    {
        public string Formula { get; set; }

        public bool HasFormula => !string.IsNullOrEmpty(Formula);
    }
}
