using System.Collections.Generic;
using System.Collections.ObjectModel;
using Synetors.Olap.Data.Base;

namespace Synetors.Olap.Data
{
    /// <summary>
    /// A cube: its dimensions, measures and measure groups.
    /// </summary>
    public interface ICube : IOlapElement
    {
        OlapElementCollection<IDimension> Dimensions { get; }

        OlapElementCollection<IMeasure> Measures { get; }

        OlapElementCollection<IMeasureGroup> MeasureGroups { get; }

        Dictionary<IMeasureGroup, List<IDimension>> MeasureGroupDimensions { get; }

        string CatalogName { get; }
    }

    /// <summary>
    /// A hierarchy of a dimension and its levels.
    /// </summary>
    public interface IHierarchy : IOlapElement
    {
        OlapElementCollection<ILevel> Levels { get; }

        IDimension ParentDimension { get; }

        string AllMember { get; }

        HierarchyOrigin HierarchyOrigin { get; }

        string GroupName { get; }
    }

    /// <summary>
    /// A level of a hierarchy and its members.
    /// </summary>
    public interface ILevel : IOlapElement
    {
        int Depth { get; }

        IHierarchy ParentHierarchy { get; }

        OlapElementCollection<IMember> Members { get; }

        bool TryGetMember(string memberName, out IMember member);
    }

    /// <summary>
    /// A measure of a cube.
    /// </summary>
    public interface IMeasure : IOlapElement
    {
        string GroupName { get; }
    }

    /// <summary>
    /// A dimension of a cube and its hierarchies.
    /// </summary>
    public interface IDimension : IOlapElement
    {
        OlapElementCollection<IHierarchy> Hierarchies { get; }
    }

    /// <summary>
    /// A measure group of a cube.
    /// </summary>
    public interface IMeasureGroup : IOlapElement
    {
    }

    /// <summary>
    /// A member of a filter view model, with its pending and committed selection.
    /// </summary>
    public interface IFilterMember : IOlapElement, IFilterSource, ISupportTransactions
    {
        IMember Member { get; }

        IFilterViewModel FilterViewModel { get; }

        IFilterMember ParentMember { get; }

        IFilterSource FilterSource { get; }

        ReadOnlyObservableCollection<IFilterMember> FilterMembers { get; }

        new bool? IsSelected { get; set; }

        bool IsExpanded { get; set; }

        bool IsLoaded { get; set; }

        bool IsChangeSource { get; }

        void AddFilterMembers(ObservableCollection<IFilterMember> filterMembers);

        void ClearFilterMembers();
    }

    /// <summary>
    /// A cell of a result.
    /// </summary>
    public interface ICell
    {
        object Value { get; }

        string FormattedValue { get; }

        string DisplayFormat { get; }
    }

    /// <summary>
    /// The result of a query: its row and column axes and cells.
    /// </summary>
    public interface IResult
    {
        IResultAxis RowAxis { get; }

        IResultAxis ColumnAxis { get; }

        ICell[,] Cells { get; }
    }

    /// <summary>
    /// An element of the OLAP schema, known by its name, unique name and caption.
    /// </summary>
    public interface IOlapElement
    {
        string Name { get; }

        string UniqueName { get; }

        string Caption { get; }
    }

    /// <summary>
    /// A slicer that filters the data of a slicer provider by the members of a level.
    /// </summary>
    public interface IPivotDataSlicer
    {
        IPivotDataSlicerProvider SlicerProvider { get; set; }

        IHierarchy TargetHierarchy { get; }

        ILevel TargetLevel { get; }

        IEnumerable<IPivotDataSlicerItem> Items { get; }

        IHierarchy GetTargetHierarchy();
    }

    /// <summary>
    /// An item of a slicer and the filter member behind it.
    /// </summary>
    public interface IPivotDataSlicerItem
    {
        IFilterMember FilterSource { get; }

        bool IsSelected { get; }
    }

    /// <summary>
    /// A data source that slicers can filter.
    /// </summary>
    public interface IPivotDataSlicerProvider
    {
    }

    /// <summary>
    /// The cubes a data provider offers.
    /// </summary>
    public interface ISchema
    {
        OlapElementCollection<ICube> Cubes { get; }
    }

    /// <summary>
    /// An element calculated from an MDX expression.
    /// </summary>
    public interface ICalculatedOlapElement : IOlapElement
    {
        string Expression { get; }
    }

    /// <summary>
    /// A node of an axis tree.
    /// </summary>
    public interface IAxisNode
    {
        IList<IAxisNode> Children { get; }
    }

    /// <summary>
    /// A member of a level; on a result axis, an item of its tuple.
    /// </summary>
    public interface IMember : IOlapElement
    {
        int LevelDepth { get; }

        ILevel ParentLevel { get; }

        string ParentUniqueName { get; }

        IMember ParentMember { get; }

        OlapElementCollection<IMember> Members { get; }

        ITuple Tuple { get; set; }

        int UniqueId { get; }

        bool IsTotal { get; set; }

        object OrderByKey { get; }

        int ChildCount { get; }

        bool HasChildren { get; }

        int ParentUniqueId { get; }

        bool IsCalculated { get; }
    }
}
