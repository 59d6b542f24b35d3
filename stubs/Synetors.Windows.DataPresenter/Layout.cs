// A stand-in for the layout core of the Synetors DataPresenter that 102's LayoutInfo, FieldLayout and
// report layout use and no folder holds: the position of an item in a layout, the template generator
// and its map of field positions, the grid-bag layout manager of a layout's cells, and the fixed-field
// information. Compiled into the Synetors.Windows.DataPresenter assembly (102); written from 102's
// calls, each member doing the plain work its name says. The generator makes no templates (the
// grid's cells are not drawn here), so the sizes it reports are those the fields are given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Windows.DataPresenter
{
    /// <summary>
    /// An item's place in a layout: its row and column, their spans, whether it is collapsed and the
    /// area it is fixed to.
    /// </summary>
    internal class ItemLayoutInfo
    {
        private static long _nextTimeStamp;

        internal FixedFieldLocation _fixedLocation;
        internal long _explicitSetPositionTimeStamp;
        private int _column;
        private int _row;

        internal ItemLayoutInfo(int column, int row) : this(column, row, 1, 1)
        {
        }

        internal ItemLayoutInfo(int column, int row, int columnSpan, int rowSpan)
        {
            _column = column;
            _row = row;
            ColumnSpan = columnSpan;
            RowSpan = rowSpan;
        }

        internal int Column
        {
            get => _column;
            set
            {
                _column = value;
                _explicitSetPositionTimeStamp = ++_nextTimeStamp;
            }
        }

        internal int Row
        {
            get => _row;
            set
            {
                _row = value;
                _explicitSetPositionTimeStamp = ++_nextTimeStamp;
            }
        }

        internal int ColumnSpan { get; set; }

        internal int RowSpan { get; set; }

        internal int ColumnRight => Column + ColumnSpan - 1;

        internal int RowBottom => Row + RowSpan - 1;

        internal bool IsCollapsed { get; set; }

        internal Visibility Visibility => IsCollapsed ? Visibility.Collapsed : Visibility.Visible;

        internal bool Contains(int column, int row) =>
            column >= Column && column <= ColumnRight && row >= Row && row <= RowBottom;

        internal ItemLayoutInfo Clone()
        {
            return new ItemLayoutInfo(_column, _row, ColumnSpan, RowSpan)
            {
                IsCollapsed = IsCollapsed,
                _fixedLocation = _fixedLocation,
                _explicitSetPositionTimeStamp = _explicitSetPositionTimeStamp,
            };
        }

        internal bool HasSamePosition(Field.FieldGridPosition position) =>
            position != null && Column == position.Column && Row == position.Row && ColumnSpan == position.ColumnSpan && RowSpan == position.RowSpan;

        internal static bool HasSamePosition(ItemLayoutInfo x, ItemLayoutInfo y) =>
            x == y || (x != null && y != null && x.Column == y.Column && x.Row == y.Row && x.ColumnSpan == y.ColumnSpan && x.RowSpan == y.RowSpan);

        internal static bool AreEqual(ItemLayoutInfo x, ItemLayoutInfo y) =>
            HasSamePosition(x, y) && (x == y || (x.IsCollapsed == y.IsCollapsed && x._fixedLocation == y._fixedLocation));
    }

    /// <summary>
    /// How a layout's cells are presented: each cell its own element, or the record's cells drawn
    /// together.
    /// </summary>
    public enum CellContentType { Individual, Virtualized }

    public enum LayoutManagerType { Record, Header }

    /// <summary>
    /// Makes the templates that present a field layout's records, and keeps where each field's cell
    /// and label go.
    /// </summary>
    internal class FieldLayoutTemplateGenerator
    {
        internal struct RowColInfo
        {
            internal int Row;
            internal int Column;
        }

        internal struct SpanInfo
        {
            internal int RowSpan;
            internal int ColumnSpan;
        }

        internal FieldLayoutTemplateGenerator(FieldLayout fieldLayout, Orientation logicalOrientation)
        {
            FieldLayout = fieldLayout;
            LogicalOrientation = logicalOrientation;
            GridFieldMap = new GridFieldMap(fieldLayout, false);
        }

        internal FieldLayout FieldLayout { get; }

        internal Orientation LogicalOrientation { get; }

        internal CellContentType CellPresentation => CellContentType.Individual;

        internal bool UseCellPresenters => FieldLayout.LabelLocationResolved == LabelLocation.InCells;

        internal CellContentAlignment DefaultCellContentAlignment => CellContentAlignment.ValueOnly;

        internal CellContentAlignment PrimaryFieldDefaultCellContentAlignment => CellContentAlignment.ValueOnly;

        internal GridFieldMap GridFieldMap { get; }

        internal bool IsGeneratingTemplates { get; private set; }

        /// <summary>
        /// Places the layout's items so that none overlap, which is what the templates are laid out
        /// from.
        /// </summary>
        internal void GenerateTemplates()
        {
            IsGeneratingTemplates = true;
            try
            {
                var info = FieldLayout.GetFieldLayoutInfo(true, true);
                info.EnsureItemsDontOverlap(false);
                info.FinalizeArrangement(info.HasGroups);
            }
            finally
            {
                IsGeneratingTemplates = false;
            }
        }

        internal ColumnDefinition[] GetCellAreaColumnDefinitions() =>
            Enumerable.Range(0, FieldLayout.Fields.Select(f => f.Column + f.ColumnSpan).DefaultIfEmpty(0).Max()).Select(i => new ColumnDefinition()).ToArray();

        internal RowDefinition[] GetCellAreaRowDefinitions() =>
            Enumerable.Range(0, FieldLayout.Fields.Select(f => f.Row + f.RowSpan).DefaultIfEmpty(0).Max()).Select(i => new RowDefinition()).ToArray();
    }

    /// <summary>
    /// Where the visible fields of a layout are in its logical grid, in reading order.
    /// </summary>
    internal class GridFieldMap
    {
        private readonly FieldLayout _fieldLayout;
        private readonly bool _labels;

        internal GridFieldMap(FieldLayout fieldLayout, bool labels)
        {
            _fieldLayout = fieldLayout;
            _labels = labels;
        }

        private IEnumerable<Field> Ordered => _fieldLayout.Fields
            .Where(f => f.VisibilityResolved == Visibility.Visible)
            .OrderBy(f => f.Row).ThenBy(f => f.Column);

        internal Field GetFirstField() => Ordered.FirstOrDefault();

        internal Field GetLastField() => Ordered.LastOrDefault();

        internal Field.FieldGridPosition GetPositionInMap(Field field)
        {
            var position = _labels ? field.OverallLabelPosition : field.OverallCellPosition;
            return position.HasValue
                ? new Field.FieldGridPosition(position.Value.Column, position.Value.Row, position.Value.ColumnSpan, position.Value.RowSpan)
                : field.GridPosition;
        }
    }

    /// <summary>
    /// The template record of a layout and what was measured from it: the cell and label maps and the
    /// cell elements of the template.
    /// </summary>
    internal class TemplateDataRecordCache
    {
        private readonly FieldLayout _fieldLayout;

        internal TemplateDataRecordCache(FieldLayout fieldLayout)
        {
            _fieldLayout = fieldLayout;
            CellFieldMap = new GridFieldMap(fieldLayout, false);
            LabelFieldMap = new GridFieldMap(fieldLayout, true);
        }

        internal int CacheVersion { get; private set; }

        internal bool IsInitializingCache { get; private set; }

        internal GridFieldMap CellFieldMap { get; }

        internal GridFieldMap LabelFieldMap { get; }

        /// <summary>
        /// The template's cell elements in the order a report prints them; the template is not drawn
        /// here, so there are none.
        /// </summary>
        internal List<Control> CellElementsInReportOrder { get; } = new List<Control>();

        internal void BumpCacheVersion(bool releaseTemplateCache)
        {
            CacheVersion++;
            if (releaseTemplateCache)
                CellElementsInReportOrder.Clear();
        }
    }

    /// <summary>
    /// Finds the cell presenter of a field in a layout's template record.
    /// </summary>
    internal static class AutoSizeFieldHelper
    {
        internal static CellValuePresenter GetCellPresenter(Field field, TemplateDataRecordCache cache) =>
            cache.CellElementsInReportOrder.OfType<CellValuePresenter>().FirstOrDefault(c => c.Field == field);
    }

    /// <summary>
    /// What a layout's template measured of its fixed fields; nothing of it is read here.
    /// </summary>
    internal class FixedFieldLayoutInfo
    {
        internal FixedFieldLayoutInfo(FieldLayout fieldLayout)
        {
        }
    }

    /// <summary>
    /// The scroll offset and extents that place a panel's fixed fields.
    /// </summary>
    public class FixedFieldInfo : DependencyObject
    {
        public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register(nameof(Offset), typeof(double), typeof(FixedFieldInfo));
        public static readonly DependencyProperty ExtentProperty = DependencyProperty.Register(nameof(Extent), typeof(double), typeof(FixedFieldInfo));
        public static readonly DependencyProperty ViewportExtentProperty = DependencyProperty.Register(nameof(ViewportExtent), typeof(double), typeof(FixedFieldInfo));

        public double Offset
        {
            get => (double)GetValue(OffsetProperty);
            set => SetValue(OffsetProperty, value);
        }

        public double Extent
        {
            get => (double)GetValue(ExtentProperty);
            set => SetValue(ExtentProperty, value);
        }

        public double ViewportExtent
        {
            get => (double)GetValue(ViewportExtentProperty);
            set => SetValue(ViewportExtentProperty, value);
        }

        /// <summary>
        /// The element that holds the fixed area.
        /// </summary>
        public FrameworkElement FixedAreaElement { get; set; }

        /// <summary>
        /// The extent of the viewport left to the scrolling fields: all of it, since this grid fixes no
        /// fields.
        /// </summary>
        internal double GetScrollableViewportExtent() => ViewportExtent;
    }

    /// <summary>
    /// An element placed by a layout manager.
    /// </summary>
    internal interface ILayoutItem
    {
    }

    /// <summary>
    /// Where a grid-bag layout item goes: its row and column and their spans.
    /// </summary>
    internal interface IGridBagConstraint
    {
        int Row { get; }
        int Column { get; }
        int RowSpan { get; }
        int ColumnSpan { get; }
    }

    /// <summary>
    /// The layout item of a field's cell or label.
    /// </summary>
    internal class FieldLayoutItemBase : ILayoutItem, IGridBagConstraint
    {
        internal FieldLayoutItemBase(FieldItem field, bool isLabel)
        {
            Field = field;
            IsLabel = isLabel;
        }

        internal FieldItem Field { get; }

        internal bool IsLabel { get; }

        public int Row => Field.Row;
        public int Column => Field.Column;
        public int RowSpan => Field.RowSpan;
        public int ColumnSpan => Field.ColumnSpan;
    }

    /// <summary>
    /// The layout items of a layout manager, with their constraints.
    /// </summary>
    internal class LayoutItemCollection : List<ILayoutItem>
    {
        internal object GetConstraint(ILayoutItem item) => item as IGridBagConstraint;
    }

    /// <summary>
    /// Lays a field layout's cells (or labels) out in rows and columns, each slot as wide as the widest
    /// field in it.
    /// </summary>
    internal class FieldGridBagLayoutManager
    {
        private readonly FieldLayout _fieldLayout;
        private readonly LayoutManagerType _type;

        internal FieldGridBagLayoutManager(FieldLayout fieldLayout, LayoutManagerType type)
        {
            _fieldLayout = fieldLayout;
            _type = type;
        }

        internal LayoutItemCollection LayoutItems { get; } = new LayoutItemCollection();

        internal double[] ColumnWidths { get; private set; } = new double[0];

        internal double[] RowHeights { get; private set; } = new double[0];

        /// <summary>
        /// One layout item for each field in the layout.
        /// </summary>
        internal void VerifyLayout()
        {
            LayoutItems.Clear();
            foreach (var field in _fieldLayout.Fields.Where(f => f.IsInLayout))
                LayoutItems.Add(new FieldLayoutItemBase(field, _type == LayoutManagerType.Header));
        }

        /// <summary>
        /// The extents of the slots: a field's pixel width or height spread over the slots it spans.
        /// </summary>
        internal void CalculatePreferredSize()
        {
            var items = LayoutItems.OfType<FieldLayoutItemBase>().ToList();
            ColumnWidths = Slots(items, i => i.Column, i => i.ColumnSpan, i => i.Field.Width);
            RowHeights = Slots(items, i => i.Row, i => i.RowSpan, i => i.Field.Height);
        }

        private static double[] Slots(List<FieldLayoutItemBase> items, Func<FieldLayoutItemBase, int> start, Func<FieldLayoutItemBase, int> span, Func<FieldLayoutItemBase, FieldLength> length)
        {
            var slots = new double[items.Select(i => start(i) + span(i)).DefaultIfEmpty(0).Max()];
            foreach (var item in items)
            {
                var l = length(item);
                if (l.UnitType != FieldLengthUnitType.Pixel)
                    continue;
                for (int s = start(item); s < start(item) + span(item); s++)
                    slots[s] = Math.Max(slots[s], l.Value / span(item));
            }
            return slots;
        }

        internal FieldLayoutItemBase GetLayoutItem(FieldItem field, bool cell) =>
            LayoutItems.OfType<FieldLayoutItemBase>().FirstOrDefault(i => i.Field == field);

        internal double GetPreferredExtent(int firstSlot, int slotCount, bool isVertical)
        {
            var slots = isVertical ? ColumnWidths : RowHeights;
            double extent = 0;
            for (int i = Math.Max(0, firstSlot); i < Math.Min(slots.Length, firstSlot + slotCount); i++)
                extent += slots[i];
            return extent;
        }
    }
}
