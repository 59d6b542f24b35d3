// A stand-in for the enumerations of the Synetors DataPresenter core that 102 and the program
// name and no folder holds. Compiled into the Synetors.Windows.DataPresenter assembly (102).
namespace Synetors.Windows.DataPresenter
{
    public enum AllowFieldFixing { Default, No, Near, Far, NearOrFar }

    public enum CellContentAlignment { Default, LabelAboveValueAlignLeft, LabelAboveValueAlignCenter, LabelAboveValueAlignRight, LabelAboveValueStretch, LabelBelowValueAlignLeft, LabelBelowValueAlignCenter, LabelBelowValueAlignRight, LabelBelowValueStretch, LabelLeftOfValueAlignTop, LabelLeftOfValueAlignMiddle, LabelLeftOfValueAlignBottom, LabelLeftOfValueStretch, LabelRightOfValueAlignTop, LabelRightOfValueAlignMiddle, LabelRightOfValueAlignBottom, LabelRightOfValueStretch, LabelOnly, ValueOnly }

    public enum CellPageSpanStrategy { Continue, NextPageFillWithPreviousCell, NextPageFillWithEmptySpace }

    public enum CellValueType { Converted, EditAsType, Raw }

    [System.Flags]
    public enum CustomizationType { None = 0, FieldPosition = 1, FieldExtent = 2, FieldSizes = FieldExtent, GroupingAndSorting = 4, SortFilter = GroupingAndSorting, RecordFilters = 8, Filtering = RecordFilters, FixedFields = 16, Summaries = 32, SummaryCalculations = Summaries, ColumnChooserVisibility = 64, CrossFieldFiltering = 128, All = ~0 }

    public enum DataErrorOperation { CellValueGet, CellValueSet, RecordUpdate, RecordAdd, RecordDelete }

    public enum ExpandableFieldRecordExpansionMode { Default, ShowExpansionIndicatorIfSiblingsExist, ShowExpansionIndicatorIfChildrenExist, ShowExpansionIndicatorAlways, ShowExpansionIndicatorNever }

    public enum ExpandableFieldRecordHeaderDisplayMode { Default, AlwaysDisplayHeader, NeverDisplayHeader, DisplayHeaderOnlyWhenExpanded, DisplayHeaderOnlyWhenCollapsed }

    public enum FixedFieldLocation { Scrollable, FixedToNearEdge, FixedToFarEdge }

    public enum FixedFieldUIType { Default, None, Button, Splitter, ButtonAndSplitter }

    public enum HeaderPlacementInGroupBy { Default, WithDataRecords, OnTopOnly }

    public enum LabelClickAction { Default, Nothing, SelectField, SortByOneFieldOnly, SortByMultipleFields, SortByOneFieldOnlyTriState, SortByMultipleFieldsTriState }

    public enum LabelLocation { Default, InCells, SeparateHeader, Hidden }

    public enum RecordType { DataRecord, ExpandableFieldRecord, GroupByField, GroupByFieldLayout, FilterRecord, SummaryRecord, HeaderRecord }

    public enum RepeatType { FirstOccurrence, PageBreak, LevelOrDepthChange }

    public enum SummaryEvaluationMode { Default, Auto, Manual, UseLinq }

    public enum SummaryUIType { Default, SingleSelect, MultiSelect, SingleSelectForNumericsOnly, MultiSelectForNumericsOnly }

    public enum SupportDataErrorInfo { Default, None, RecordsOnly, CellsOnly, RecordsAndCells }

}
