namespace Synetors.Olap
{
    /// <summary>
    /// Where the measures of a view model are laid out.
    /// </summary>
    public enum MeasureListLocation
    {
        Columns,
        Rows
    }

    /// <summary>
    /// The axis an operation works on.
    /// </summary>
    public enum ExecutionContext
    {
        Columns,
        Rows,
        Column = Columns,
        Row = Rows,
        ColumnAxisMemberSwitching = Columns,
        RowAxisMemberSwitching = Rows,
        RowsContext = Rows
    }

    /// <summary>
    /// What switching an axis member does.
    /// </summary>
    public enum SwitchAxisMemberAction
    {
        Expand,
        Collapse,
        CacheAndExpand,
        Drilldown,
        DrillDownLevel,
        Down = Drilldown,
        PivotInExpandedHierarachy = Drilldown,
        Extend = DrillDownLevel,
        SwitchAndExpand = Expand,
        SwitchAndCollapse = Collapse
    }

    /// <summary>
    /// How the members of a hierarchy are retrieved as it is expanded.
    /// </summary>
    public enum HierarchyExpansionMode
    {
        OnDemand,
        Tree,
        OneWay,
        Recursive,
        AllPreRendered = Tree,
        AllAtAllTimes = Tree,
        AlwaysRetrieveFullHierarchy = Tree,
        DelayedCompleteRetrieval = OnDemand
    }

    /// <summary>
    /// How the members of a level are sorted.
    /// </summary>
    public enum LevelSortBehavior
    {
        System,
        Alphabetical,
        Value
    }

    /// <summary>
    /// The kind of an item of the metadata tree.
    /// </summary>
    public enum ItemTypes
    {
        Cube,
        Dimension,
        Group,
        Measure,
        UserDefinedHierarchy,
        SystemEnabledHierarchy,
        ParentChildHierarchy,
        Level1,
        Level2,
        Level3,
        Level4,
        Level5
    }

    /// <summary>
    /// Conditions of a filter on member captions.
    /// </summary>
    public enum LabelFilterCondition
    {
        Equals,
        DoesNotEqual,
        BeginsWith,
        DoesNotBeginWith,
        EndsWith,
        DoesNotEndWith,
        Contains,
        DoesNotContain,
        GreaterThan,
        GreaterThanOrEqualTo,
        LessThan,
        LessThanOrEqualTo,
        Between,
        NotBetween,
        Top,
        Last,
        NotEqual = DoesNotEqual,
        NotEquals = DoesNotEqual,
        Begins = BeginsWith,
        StartsWith = BeginsWith,
        DoesNotBegin = DoesNotBeginWith,
        NotBeginsWith = DoesNotBeginWith,
        DoesNotStartWith = DoesNotBeginWith,
        Ends = EndsWith,
        DoesNotEnd = DoesNotEndWith,
        GreaterThanOrEquals = GreaterThanOrEqualTo,
        LessThanOrEquals = LessThanOrEqualTo,
        BottomItemsByLabels = Last,
        AllItemsByLabels = Top
    }

    /// <summary>
    /// Conditions of a filter on measure values.
    /// </summary>
    public enum ValueFilterCondition
    {
        Equals,
        DoesNotEqual,
        GreaterThan,
        GreaterThanOrEqualTo,
        LessThan,
        LessThanOrEqualTo,
        Between,
        NotBetween,
        EqualTo = Equals,
        IsEqualTo = Equals,
        NotEqual = DoesNotEqual,
        NotEqualTo = DoesNotEqual,
        IsNotEqualTo = DoesNotEqual,
        IsGreaterThan = GreaterThan,
        GreaterThanOrEquals = GreaterThanOrEqualTo,
        GreaterThanOrEqualsTo = GreaterThanOrEqualTo,
        IsGreterOrEqualsTo = GreaterThanOrEqualTo,
        IsLessThan = LessThan,
        LessThanOrEquals = LessThanOrEqualTo,
        IsLessOrEqualsTo = LessThanOrEqualTo,
        IsBetween = Between,
        IsNotBetween = NotBetween
    }

    /// <summary>
    /// Conditions of a top or bottom filter: by count of items, percent or sum.
    /// </summary>
    public enum TopValueFilterCondition
    {
        Items,
        Percent,
        Sum,
        Count = Items,
        ItemsCount = Items,
        TopN = Items,
        BottomN = Items,
        TopCount = Items,
        BottomCount = Items,
        AllItemsByValues = Items,
        TopPercent = Percent
    }

    /// <summary>
    /// How the expressions of a filter group are joined.
    /// </summary>
    public enum LogicalFilterExpressionGroupOperator
    {
        And,
        Or
    }
}

namespace Synetors.Olap.Data
{
    /// <summary>
    /// The direction of a sort.
    /// </summary>
    public enum SortDirection
    {
        None,
        Ascending,
        Descending
    }
}

namespace Synetors.Olap
{
    /// <summary>
    /// Where a hierarchy comes from (the HIERARCHY_ORIGIN flags of the schema rowsets).
    /// </summary>
    public enum HierarchyOrigin
    {
        UserDefined = 1,
        SystemEnabled = 2,
        SystemInternal = 4,
        User = UserDefined,
        AttributeHierarchy = SystemEnabled
    }
}
