using System.Collections.Generic;
using System.Collections.ObjectModel;
using Synetors.Olap.Data.Base;

namespace Synetors.Olap.Data
{
    public interface ICube : IOlapElement
    {
        OlapElementCollection<IDimension> Dimensions { get; }

        OlapElementCollection<IMeasure> Measures { get; }

        OlapElementCollection<IMeasureGroup> MeasureGroups { get; }

        Dictionary<IMeasureGroup, List<IDimension>> MeasureGroupDimensions { get; }

        string CatalogName { get; }
    }

    public interface IHierarchy : IOlapElement
    {
        OlapElementCollection<ILevel> Levels { get; }

        IDimension ParentDimension { get; }

        string AllMember { get; }

        HierarchyOrigin HierarchyOrigin { get; }

        string GroupName { get; }
    }

    public interface ILevel : IOlapElement
    {
        int Depth { get; }

        IHierarchy ParentHierarchy { get; }

        OlapElementCollection<IMember> Members { get; }

        bool TryGetMember(string memberName, out IMember member);
    }

    public interface IMeasure : IOlapElement
    {
        string GroupName { get; }
    }

    public interface IDimension : IOlapElement
    {
        OlapElementCollection<IHierarchy> Hierarchies { get; }
    }

    public interface IMeasureGroup : IOlapElement
    {
    }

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

    public interface ICell
    {
        object Value { get; }

        string FormattedValue { get; }
    }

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

    public interface IPivotDataSlicer
    {
        IPivotDataSlicerProvider SlicerProvider { get; set; }

        IHierarchy TargetHierarchy { get; }

        ILevel TargetLevel { get; }

        IEnumerable<IPivotDataSlicerItem> Items { get; }

        IHierarchy GetTargetHierarchy();
    }

    public interface IPivotDataSlicerItem
    {
        IFilterMember FilterSource { get; }

        bool IsSelected { get; }
    }

    public interface IPivotDataSlicerProvider
    {
    }

    public interface ISchema
    {
        OlapElementCollection<ICube> Cubes { get; }
    }

    public interface ICalculatedOlapElement : IOlapElement
    {
        string Expression { get; }
    }

    public interface IAxisNode
    {
        IList<IAxisNode> Children { get; }
    }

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
