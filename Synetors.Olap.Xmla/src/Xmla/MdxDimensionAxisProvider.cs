/*
 * Turns the column or row layout of an OLAP data source state into MDX axis objects. Each builder
 * first makes a tree of VisualMember nodes. At each position it reuses the previous query result's
 * tuples when that position's area item still matches the result. Otherwise it builds from the
 * area item definitions: selected filter members, measures and calculated items. The nested
 * MdxAxisBuilder then walks that tree and turns each path into an MdxSet on the axis. Filter view
 * models' IsDirty flags are shared state: building reads them, and the top-level
 * BuildVisualMembers clears them once the tree is built, so the next build can reuse tuples for
 * unchanged filters.
 */
namespace Synetors.Olap.Xmla
{
    #region Used Namespaces

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core;
    using Data;
    using Data.Base;

    #endregion // Used Namespaces

    public class MdxDimensionAxisProvider : IMdxDimensionAxisProvider
    {
        #region Constructors

        /// <summary>
        /// Stores the three values as given, without checks; SourceState must later supply Columns,
        /// Rows, Measures and RawResult for CreateAxis, or SwitchAxisMemberResult for ExtendAxis.
        /// </summary>
        public MdxDimensionAxisProvider(
            DataSourceBase.DataSourceState sourceState,
            HierarchyExpansionMode hierarchyExpansionMode,
            MdxSettings mdxSettings)
        {
            this.SourceState = sourceState;
            this.HierarchyExpansionMode = hierarchyExpansionMode;
            this.MdxSettings = mdxSettings;
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Source of the area items, the measure list, the previous raw result and the member being
        /// extended; every builder below reads it.
        /// </summary>
        public DataSourceBase.DataSourceState SourceState { get; private set; }

        /// <summary>
        /// Only OneWay and Recursive change behavior here: in those modes CreateVisualMember
        /// expands expanded core members, and BuildVisualMember expands filter members at any area
        /// item index.
        /// </summary>
        public HierarchyExpansionMode HierarchyExpansionMode { get; private set; }

        /// <summary>
        /// Passed to each MdxAxis built here; reassigning it affects only axes built afterwards.
        /// </summary>
        public MdxSettings MdxSettings { get; set; }

        #endregion // Properties

        #region Methods

        #region Public

        /// <summary>
        /// Index 0 maps to columns and 1 to rows; any other index, or a layout that yields no
        /// visual members, returns null instead of an axis. RawResult is dereferenced for both
        /// indexes, so it must be set.
        /// </summary>
        public virtual IMdxAxis CreateAxis(int axisIndex)
        {
            IList<IAreaItemViewModel> areaItems;
            IResultAxis resultAxis;

            switch (axisIndex)
            {
                case 0: areaItems = this.SourceState.Columns;
                        resultAxis = this.SourceState.RawResult.ColumnAxis;
                        break;
                case 1: areaItems = this.SourceState.Rows;
                        resultAxis = this.SourceState.RawResult.RowAxis;
                        break;
                default: 
                        return null;
            }
            var visualMembers = this.BuildVisualMembers(
                resultAxis,
                areaItems,
                this.SourceState.Measures);

            if (visualMembers.Count > 0)
            {
                return MdxAxisBuilder.CreateAxis(visualMembers, axisIndex, this.MdxSettings);
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the visual chain for SwitchAxisMemberResult.TupleMember, one level past it, and
        /// returns a new axis holding only the sets made for that member. AddChildrenSetToAxis also
        /// adds those sets to axisToExtend itself. The axisIndex argument only picks the area
        /// items; the new axis takes axisToExtend.AxisIndex. Indexes other than 0 and 1 return
        /// axisToExtend unchanged.
        /// </summary>
        public virtual IMdxAxis ExtendAxis(IMdxAxis axisToExtend, int axisIndex)
        {
            IList<IAreaItemViewModel> areaItems;

            switch (axisIndex)
            {
                case 0: 
                    areaItems = this.SourceState.Columns;
                    break;
                case 1: 
                    areaItems = this.SourceState.Rows;
                    break;
                default:
                    return axisToExtend;
            }
            var visualMember = this.BuildVisualMember(
                this.SourceState.SwitchAxisMemberResult.TupleMember,
                areaItems,
                this.SourceState.Measures);

            var sets = MdxAxisBuilder.AddChildrenSetToAxis(axisToExtend, visualMember);

            var extendAxis = new MdxAxis(axisToExtend.AxisIndex, this.MdxSettings);

            foreach (var set in sets)
            {
                extendAxis.AddSet(set);
            }

            return extendAxis;
        }

        #endregion // Public

        #region Private

        /// <summary>
        /// True means the previous result was built with the same area item at itemIndex (compared
        /// with ==) and, for a filter, that the filter has not been edited since (IsDirty false).
        /// Callers then reuse the result's tuples; on false they rebuild that position from
        /// definitions. resultAxis.AxisAreaItems must have an entry at itemIndex.
        /// </summary>
        private bool ValidateAreaItem(ResultAxis resultAxis, IList<IAreaItemViewModel> areaItems, int itemIndex)
        {
            var validate = resultAxis.AxisAreaItems[itemIndex] == areaItems[itemIndex];

            if (validate)
            {
                var filterViewModel = areaItems[itemIndex] as IFilterViewModel;

                if (filterViewModel != null)
                {
                    return !filterViewModel.IsDirty;
                }
            }

            return validate;
        }

        #region BuildVisualMembers

        /// <summary>
        /// Builds the top-level visual members for one axis. With a result whose first area item
        /// still matches, each top-level member of the first hierarchy in the result becomes a
        /// subtree. Otherwise every member comes from the area item definitions. Empty areaItems
        /// returns an empty list at once, before the IsDirty reset below.
        /// </summary>
        private IList<VisualMember> BuildVisualMembers(
            IResultAxis resultAxis,
            IList<IAreaItemViewModel> areaItems,
            IList<IAreaItemViewModel> measures)
        {
            IList<VisualMember> visualMembers = new List<VisualMember>();
            if (areaItems.Count == 0)
            {
                return visualMembers;
            }

            if (resultAxis != ResultAxis.Empty)
            {
                var firstAreaItem = areaItems[0];
                var measureListVM = firstAreaItem as IMeasureListViewModel;
                var filterViewModel = firstAreaItem as IFilterViewModel;
                // The cast requires the result axis to be the concrete ResultAxis type.
                var validationPassed = this.ValidateAreaItem((ResultAxis)resultAxis, areaItems, 0);

                if (validationPassed)
                {
                    TupleIndexInfo rootTupleIndexInfo = resultAxis.TupleResolver.RootTupleIndexInfo;

                    // Only members at the shallowest depth of the root index become roots; deeper
                    // members of the same hierarchy are attached under them by the recursive
                    // overload. This is a deferred query, evaluated again on each later use.
                    var rootLevelMembers = rootTupleIndexInfo.Values
                        .Where(tii => tii.PositionItemDepth == rootTupleIndexInfo.PositionItemDepthMin)
                        .Select(tii => tii.PositionItem)
                        .OfType<IMember>();

                    foreach (var levelMember in rootLevelMembers)
                    {
                        // When the first item is the measure list, a measure in the result that no
                        // longer appears in SourceState.Measures, matched by Caption, is dropped.
                        if (measureListVM != null)
                        {
                            if (this.SourceState.Measures.FirstOrDefault(m => m.Caption == levelMember.Caption) == null)
                            {
                                continue;
                            }
                        }

                        // For a filter, a result member is kept only if the filter still knows it
                        // and it is selected, so deselected members disappear without a new query.
                        if (filterViewModel != null)
                        {
                            var filterMember = filterViewModel.GetFilterMember(levelMember);

                            if (filterMember == null)
                            {
                                continue;
                            }

                            if (filterMember.IsSelected == false)
                            {
                                continue;
                            }
                        }

                        var visualMember = this.BuildVisualMembers(
                            resultAxis,
                            levelMember,
                            rootTupleIndexInfo,
                            areaItems,
                            measures);
                        visualMembers.Add(visualMember);
                    }

                    // Measures added to the layout after the result was produced have no tuples,
                    // so they are built from definitions. Example: the result holds Sales and the
                    // measures are Sales and Profit; Sales comes from the result and Profit is
                    // built at index 0. rootLevelMembers is re-run for each measure.
                    if (measureListVM != null)
                    {
                        foreach (IMeasureViewModel measureViewModel in measures)
                        {
                            {
                                if (rootLevelMembers.FirstOrDefault(m => m.Caption == measureViewModel.Measure.Caption) == null)
                                {
                                    var visualMember = this.BuildVisualMember((ICoreOlapElement)measureViewModel.Measure, areaItems, measures, 0);
                                    visualMembers.Add(visualMember);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The first item changed or was edited, so the result's tuples are not used
                    // and the whole axis is built from definitions.
                    var vmCollection = this.BuildVisualMembers(areaItems, measures, 0);

                    foreach (var visualMember in vmCollection)
                    {
                        visualMembers.Add(visualMember);
                    }
                }
            }
            else if (areaItems.Count > 0)
            {
                var vmCollection = this.BuildVisualMembers(areaItems, measures, 0);

                foreach (var visualMember in vmCollection)
                {
                    visualMembers.Add(visualMember);
                }
            }

            // Runs after building because ValidateAreaItem and BuildVisualMember read IsDirty
            // during the build; clearing it lets the next build treat these filters as matching
            // the result.
            foreach (var areaItem in areaItems)
            {
                var filterViewModel = areaItem as IFilterViewModel;
                if (filterViewModel != null)
                {
                    ((FilterViewModelBase)filterViewModel).IsDirty = false;
                }
            }

            return visualMembers;
        }

        /// <summary>
        /// Rebuilds the chain of nodes from the start of tupleMember's tuple down to tupleMember,
        /// adds one level for the next area item, and returns the node for tupleMember. Example:
        /// for tuple (2020, Bikes, Sales) with tupleMember Bikes, the index is 1. Nodes for 2020
        /// and Bikes are chained, then at i = 2 the measure list puts every measure under Bikes and
        /// the loop stops. Area items are matched to tuple members by position. tupleMember must be
        /// in its own tuple; an index of -1 would peek the empty stack at i = 0.
        /// </summary>
        private VisualMember BuildVisualMember(
            IMember tupleMember, 
            IList<IAreaItemViewModel> areaItems, 
            IList<IAreaItemViewModel> measures)
        {
            Stack<VisualMember> currentVisualMembersHierarchy = new Stack<VisualMember>();

            var axisMemberIndexInTuple = tupleMember.Tuple.Members.IndexOf(tupleMember);

            var tupleMemberTuple = tupleMember.Tuple;

            for (int i = 0; i < tupleMemberTuple.Members.Count; i++)
            {
                VisualMember visualMember;

                // Past the axis member, only the next area item is expanded, from its definitions:
                // selected filter members, all measures, or the calculated member. The break
                // leaves deeper positions out.
                if (i > axisMemberIndexInTuple)
                {
                    var parent = currentVisualMembersHierarchy.Peek();

                    var filterViewModel = areaItems[i] as IFilterViewModel;
                    if (filterViewModel != null)
                    {
                        foreach (var member in filterViewModel.FilterMembers.OfType<ICoreMember>())
                        {
                            if (member.IsSelected == false)
                            {
                                continue;
                            }

                            var filterMemberVisualMember = this.BuildVisualMember(member, areaItems, measures, i);
                            parent.AddChild(filterMemberVisualMember, true);
                        }
                    }

                    var measureListViewModel = areaItems[i] as IMeasureListViewModel;
                    if (measureListViewModel != null)
                    {
                        foreach (ICoreOlapElement member in measures.Select(m => ((IMeasureViewModel)m).Measure).OfType<ICoreOlapElement>())
                        {
                            var measureVisualMember = this.BuildVisualMember(member, areaItems, measures, i);
                            parent.AddChild(measureVisualMember, true);
                        }
                    }

                    var calculatedItem = areaItems[i] as ICalculatedItemViewModel;
                    if (calculatedItem != null)
                    {
                        var calculatedMemberVisualMember = this.BuildVisualMember((ICoreCalculatedElement)calculatedItem.Member, areaItems, measures, i);
                        parent.AddChild(calculatedMemberVisualMember, true);
                    }

                    break;
                }

                visualMember = CreateVisualMember(i, tupleMemberTuple.Members[i], areaItems, measures);

                if (currentVisualMembersHierarchy.Count > 0)
                {
                    var parent = currentVisualMembersHierarchy.Peek();
                    parent.AddChild(visualMember, true);
                }

                currentVisualMembersHierarchy.Push(visualMember);
            }

            // The loop pushes one node per position up to and including the axis member, so the
            // stack already holds axisMemberIndexInTuple + 1 nodes and its top is the node for
            // tupleMember.
            while (currentVisualMembersHierarchy.Count > axisMemberIndexInTuple + 1)
            {
                currentVisualMembersHierarchy.Pop();
            }

            return currentVisualMembersHierarchy.Pop();
        }

        /// <summary>
        /// Creates a hierarchy-root node for the result member at position i, keyed by the element
        /// GetOlapSourceElement finds in areaItems[i]. In OneWay or Recursive mode, an expanded
        /// core member gets child nodes from GetChildren, and each child also carries the following
        /// area items. Other keys (measures, calculated elements, null) get no children.
        /// </summary>
        private VisualMember CreateVisualMember(int i, IMember member, IList<IAreaItemViewModel> areaItems, IList<IAreaItemViewModel> measures)
        {
            VisualMember visualMember = new VisualMember();

            ICoreOlapElement coreOlapElement = this.GetOlapSourceElement(member, areaItems[i]);
            visualMember.RegisterKey = coreOlapElement;
            visualMember.Name = member.UniqueName;
            visualMember.IsHierarchyRoot = true;
            visualMember.HierarchyRoot = visualMember;

            if (this.HierarchyExpansionMode == HierarchyExpansionMode.OneWay || 
                this.HierarchyExpansionMode == HierarchyExpansionMode.Recursive)
            {
                var coreMember = visualMember.RegisterKey as ICoreMember;

                if (coreMember != null && coreMember.IsExpanded)
                {
                    foreach (ICoreMember childMember in coreMember.GetChildren())
                    {
                        this.BuildVisualMember(childMember, areaItems, measures, i, visualMember);
                    }

                    // IsLoaded is set only when at least one child node was created.
                    if (visualMember.Children.Count > 0)
                    {
                        visualMember.IsLoaded = true;
                    }

                    visualMember.IsExpanded = coreMember.IsExpanded;
                }
            }
            return visualMember;
        }

        /// <summary>
        /// Maps a result member to the element owned by its area item. The checks run in this
        /// order: a calculated item with the same unique name, a filter member found at the
        /// member's level, then a measure with the same unique name. A filter whose level lacks the
        /// member, or a calculated item with another name, falls through and throws unless the view
        /// model is also a later type. Hierarchy.Levels is indexed by LevelDepth, so the depth must
        /// be in range.
        /// </summary>
        private ICoreOlapElement GetOlapSourceElement(IMember member, IAreaItemViewModel areaItemViewModel)
        {
            var calculatedItemViewModel = areaItemViewModel as ICalculatedItemViewModel;

            if (calculatedItemViewModel != null && calculatedItemViewModel.Member.UniqueName == member.UniqueName)
            {
                return (ICoreCalculatedElement)calculatedItemViewModel.Member;
            }

            var filterViewModel = areaItemViewModel as IFilterViewModel;

            if (filterViewModel != null)
            {
                var level = filterViewModel.Hierarchy.Levels[member.LevelDepth];

                IMember levelMember;

                if (level.TryGetMember(member.UniqueName, out levelMember))
                {
                    return (ICoreOlapElement)filterViewModel.GetFilterMember(levelMember);
                }
            }

            var measureViewModel = areaItemViewModel as IMeasureListViewModel;

            if (measureViewModel != null)
            {
                var measure = measureViewModel.Measures.FirstOrDefault(m => m.UniqueName == member.UniqueName);

                // This can return null when no measure has the same unique name.
                // CreateVisualMember then takes the name from the result member, and CreateMdxElement writes that name.
                return (ICoreOlapElement)measure;
            }

            throw new InvalidOperationException("Not supported area item type");
        }

        /// <summary>
        /// Builds the subtree for one result member: first its deeper members of the same
        /// hierarchy, then the members of the next area item taken from the tuples that begin with
        /// it. The area item for members indexed by tupleIndexInfo sits at HierarchyDepth + 1.
        /// Without a parent the node is a hierarchy root; with one it shares the parent's root and
        /// is attached to it.
        /// </summary>
        private VisualMember BuildVisualMembers(
            IResultAxis resultAxis,
            IMember member,
            TupleIndexInfo tupleIndexInfo,
            IList<IAreaItemViewModel> areaItems,
            IList<IAreaItemViewModel> measures,
            VisualMember parent = null)
        {
            var visualMember = new VisualMember();

            var sourceOlapElement = this.GetOlapSourceElement(member, areaItems[tupleIndexInfo.HierarchyDepth + 1]);
            visualMember.RegisterKey = sourceOlapElement;
            visualMember.Name = member.UniqueName;

            if (parent == null)
            {
                visualMember.HierarchyRoot = visualMember;
                visualMember.IsHierarchyRoot = true;
            }
            else
            {
                visualMember.HierarchyRoot = parent.HierarchyRoot;
                parent.AddChild(visualMember);
            }

            // Children are result entries one level deeper whose ParentKey is this member's unique
            // name. The node is marked loaded and expanded only if the result held any, which
            // reproduces the drill-down already present in the result.
            if (member.LevelDepth < tupleIndexInfo.PositionItemDepthMax)
            {
                var childrenMembers = tupleIndexInfo.Values.Where(tii => tii.PositionItemDepth == member.LevelDepth + 1 &&
                                                          tii.ParentKey == member.UniqueName)
                                                   .Select(tii => tii.PositionItem)
                                                   .OfType<IMember>();

                foreach (var childMember in childrenMembers)
                {
                    this.BuildVisualMembers(resultAxis, childMember, tupleIndexInfo, areaItems, measures, visualMember);
                }

                if (visualMember.Children.Count > 0)
                {
                    visualMember.IsLoaded = true;
                    visualMember.IsExpanded = true;
                }
            }

            // Sub-index of the tuples that start with this member; its entries are the next
            // hierarchy's members paired with it.
            var memberTupleIndexInfo = (TupleIndexInfo)tupleIndexInfo[member.UniqueName];

            if (memberTupleIndexInfo.HierarchyDepth + 1 < areaItems.Count)
            {
                bool validationPassed = false;

                // The result is used only if its tuples reach the next position and that area item
                // still matches. Otherwise validationPassed stays false and the next item is built
                // from its definitions.
                var hasItemsToBind = memberTupleIndexInfo.HierarchyDepth + 1 < memberTupleIndexInfo.MembersCount;

                if (hasItemsToBind)
                {
                    validationPassed = this.ValidateAreaItem((ResultAxis)resultAxis, areaItems, memberTupleIndexInfo.HierarchyDepth + 1);
                }

                if (validationPassed)
                {
                    // A matching item whose sub-index is empty adds nothing under this node.
                    if (memberTupleIndexInfo.Count > 0)
                    {
                        var measureListVM = areaItems[memberTupleIndexInfo.HierarchyDepth + 1] as IMeasureListViewModel;
                        var filterViewModel = areaItems[memberTupleIndexInfo.HierarchyDepth + 1] as IFilterViewModel;
                           
                        var tupleMembers = memberTupleIndexInfo.Values.Where(tii => tii.PositionItemDepth == memberTupleIndexInfo.PositionItemDepthMin)
                                                                      .Select(tii => tii.PositionItem)
                                                                      .OfType<IMember>();
                        // Same caption and selection filtering as for the axis roots, applied to
                        // this member's partners; each partner subtree is built without a parent
                        // and attached with AddChild(child, true).
                        foreach (var levelMember in tupleMembers)
                        {
                            if (measureListVM != null)
                            {
                                if (this.SourceState.Measures.FirstOrDefault(m => m.Caption == levelMember.Caption) == null)
                                {
                                    continue;
                                }
                            }                  

                            if (filterViewModel != null)
                            {
                                var filterMember = filterViewModel.GetFilterMember(levelMember);

                                if (filterMember == null)
                                {
                                    continue;
                                }

                                if (filterMember.IsSelected == false)
                                {
                                    continue;
                                }
                            }

                            var childMember = this.BuildVisualMembers(resultAxis, levelMember, memberTupleIndexInfo, areaItems, measures);
                            visualMember.AddChild(childMember, true);
                        }

                        // Measures missing from this member's tuples are appended from their
                        // definitions, as at the root.
                        if (measureListVM != null)
                        {
                            foreach (IMeasureViewModel measureViewModel in measures)
                            {
                                {
                                    if (tupleMembers.FirstOrDefault(m => m.Caption == measureViewModel.Measure.Caption) == null)
                                    {
                                        var measureVisualMember = this.BuildVisualMember((ICoreOlapElement)measureViewModel.Measure, areaItems, measures, memberTupleIndexInfo.HierarchyDepth + 1);
                                        visualMember.AddChild(measureVisualMember, true);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Each call creates new nodes, so every member gets its own copies of the next
                    // item's members.
                    var filterMemberVisualMemberCollection = this.BuildVisualMembers(areaItems, measures, memberTupleIndexInfo.HierarchyDepth + 1);

                    foreach (var vm in filterMemberVisualMemberCollection)
                    {
                        visualMember.AddChild(vm, true);
                    }
                }
            }

            return visualMember;
        }

        /// <summary>
        /// Builds the members of areaItems[itemIndex] from its definition: the one calculated
        /// member, every measure in order, or every selected filter member. Any other item type
        /// yields an empty list. Each returned node already carries the following area items
        /// beneath it through BuildVisualMember.
        /// </summary>
        private IList<VisualMember> BuildVisualMembers(
            IList<IAreaItemViewModel> areaItems, 
            IList<IAreaItemViewModel> measures, 
            int itemIndex,
            VisualMember parent = null)
        {
            IList<VisualMember> visualMembers = new List<VisualMember>();

            var tempAreaItem = areaItems[itemIndex];

            var calculatedItemVM = tempAreaItem as ICalculatedItemViewModel;

            if (calculatedItemVM != null)
            {
                var visualMember = this.BuildVisualMember((ICoreOlapElement)calculatedItemVM.Member, areaItems, measures, itemIndex, parent);
                visualMembers.Add(visualMember);
                return visualMembers;
            }

            var measureListVM = tempAreaItem as IMeasureListViewModel;

            if (measureListVM != null)
            {
                foreach (var measureViewModel in measures)
                {
                    var measure = (IMeasureViewModel)measureViewModel;
                    var visualMember = this.BuildVisualMember((ICoreOlapElement)measure.Measure, areaItems, measures, itemIndex, parent);
                    visualMembers.Add(visualMember);
                }
                return visualMembers;
            }

            var filterViewModel = tempAreaItem as IFilterViewModel;

            if (filterViewModel != null)
            {
                // Filter members may still be loading, so WaitToLoad is called before
                // FilterMembers is read.
                if (filterViewModel.FilterMembers == null && filterViewModel.IsLoadingMembers)
                {
                    ((FilterViewModelBase)filterViewModel).WaitToLoad();
                }

                foreach (var member in filterViewModel.FilterMembers.OfType<ICoreMember>())
                {
                    if (member.IsSelected != false)
                    {
                        var visualMember = this.BuildVisualMember(member, areaItems, measures, itemIndex, parent);
                        visualMembers.Add(visualMember);
                    }
                }
                return visualMembers;
            }            

            return visualMembers;
        }

        /// <summary>
        /// Creates a node for a definition element, optionally attached to parent, and fills its
        /// children in two ways: the element's own filter sub-members, then a new copy of every
        /// member of the next area item. Example: Year with 2020 and 2021 selected, followed by a
        /// measure list with Sales and Profit, gives 2020 {Sales, Profit} and 2021 {Sales, Profit}.
        /// </summary>
        private VisualMember BuildVisualMember(
            ICoreOlapElement olapElement, 
            IList<IAreaItemViewModel> areaItems, 
            IList<IAreaItemViewModel> measures, 
            int itemIndex, 
            VisualMember parent = null)
        {
            var visualMember = new VisualMember();
            visualMember.RegisterKey = olapElement;
            visualMember.Name = olapElement.UniqueName;

            if (parent == null)
            {
                visualMember.HierarchyRoot = visualMember;
                visualMember.IsHierarchyRoot = true;
            }
            else
            {
                visualMember.HierarchyRoot = parent.HierarchyRoot;
                parent.AddChild(visualMember);
            }

            var filterMember = olapElement as IFilterMember;

            if (filterMember != null)
            {
                // Filter sub-members are expanded for the first area item, for a filter edited
                // since the last build, or in OneWay or Recursive mode; in every other case only
                // the member itself is placed.
                if (itemIndex == 0 ||
                  filterMember.FilterViewModel.IsDirty ||
                  this.HierarchyExpansionMode == HierarchyExpansionMode.OneWay ||
                  this.HierarchyExpansionMode == HierarchyExpansionMode.Recursive)
                {
                    if (filterMember.FilterMembers != null)
                    {
                        foreach (ICoreMember childMember in filterMember.FilterMembers.OfType<ICoreMember>())
                        {
                            // Child filter members keep the same itemIndex and attach under this
                            // node, so they also receive the next area items.
                            this.BuildVisualMember(childMember, areaItems, measures, itemIndex, visualMember);
                        }
                    }

                    if (visualMember.Children.Count > 0)
                    {
                        visualMember.IsLoaded = true;
                    }

                    visualMember.IsExpanded = filterMember.IsExpanded;
                }
            }

            // Every node, including nested filter children, gets the next item's members, which
            // yields the cross product of the remaining area items.
            if (itemIndex + 1 < areaItems.Count)
            {
                var filterMemberVisualMemberCollection = this.BuildVisualMembers(areaItems, measures, itemIndex + 1);

                foreach (var vm in filterMemberVisualMemberCollection)
                {
                    visualMember.AddChild(vm, true);
                }
            }

            return visualMember;
        }

        #endregion

        #endregion

        #endregion // Methods

        #region Nested Classes

        #region MdxAxisBuilder

        /// <summary>
        /// Turns visual member trees into MDX sets on an axis. Each path through HierarchyRoots
        /// becomes one set, and expanded members add further sets that use a Children element.
        /// </summary>
        static class MdxAxisBuilder
        {
            /// <summary>
            /// Each top-level member starts its own set, which is added to the axis before elements
            /// are appended. AddElementToSet then fills it and clones it for each branch, and an
            /// expanded member adds its children sets.
            /// </summary>
            public static IMdxAxis CreateAxis(
                IEnumerable<VisualMember> members, 
                int axisIndex,
                MdxSettings mdxSettings)
            {
                var mdxAxis = new MdxAxis(axisIndex, mdxSettings);

                foreach(var member in members)
                {
                    var mdxSet = new MdxSet{ MdxSettings = mdxSettings };

                    mdxAxis.AddSet(mdxSet);

                    var mdxElement = CreateMdxElement(member, FilterElementType.Single);
                    mdxSet.AddElement(mdxElement);

                    var sets = new List<IMdxSet>();

                    AddElementToSet(mdxAxis, mdxSet, member, sets);

                    if(member.IsExpanded)
                    {
                        AddChildrenSetToAxis(mdxAxis, member);
                    }
                }

                return mdxAxis;            
            }

            /// <summary>
            /// Adds the sets that show visualMember's children and returns every set it added. The
            /// first set is the ancestor prefix, then a Children element for the member, then the
            /// following hierarchies' items. Expanded children recurse. Example: a member C whose
            /// ancestors through HierarchyRoot.Parent are B and then A gives the set A, B,
            /// C.Children.
            /// </summary>
            public static IList<IMdxSet> AddChildrenSetToAxis(IMdxAxis mdxAxis, VisualMember visualMember)
            {
                var mdxSet = new MdxSet();

                var sets = new List<IMdxSet>();

                var visualMemberHierarchy = new Stack<VisualMember>();
                // The stack is filled nearest ancestor first, so popping yields the outermost
                // ancestor first and the prefix reads in axis order.
                FillVisualMemberParentHierarchy(visualMember, visualMemberHierarchy);

                while (visualMemberHierarchy.Count > 0)
                {
                    var currentVisualMember = visualMemberHierarchy.Pop();

                    var element = CreateMdxElement(currentVisualMember, FilterElementType.Single);

                    mdxSet.AddElement(element);                  
                }

                // Copy of the prefix taken before the Children element, used as the starting point
                // for each child below.
                var mdxSet2 = (MdxSet)mdxSet.Clone();
                
                var hierarchyMdxElement = CreateMdxElement(visualMember, FilterElementType.Children);
               
                mdxSet.AddElement(hierarchyMdxElement);
                mdxAxis.AddSet(mdxSet);

                sets.Add(mdxSet);

                // With isChildrenSubSet true, expanded members nested in this set add no children
                // sets here; expanded children are handled in the loop below.
                AddElementToSet((MdxAxis)mdxAxis, mdxSet, visualMember, sets, true);                

                if (visualMember.IsExpanded)
                {
                    foreach(var child in visualMember.Children)
                    { 
                        var set = (MdxSet)mdxSet2.Clone();
                        
                        AddHierarchyChildrenToSet((MdxAxis)mdxAxis, set, child, sets);
                        
                        if (child.IsExpanded)
                        {
                            var newSets = AddChildrenSetToAxis(mdxAxis, child);

                            foreach (var ns in newSets)
                            {
                                sets.Add(ns);
                            }
                        }
                    }
                }
                return sets;
            }

            #region Methods

            #region Private

            /// <summary>
            /// Appends the hierarchy roots under parent to mdxSet, depth first. Each further branch
            /// continues in a clone of mdxSet as it was on entry, and that clone is added to the
            /// axis and to newSets. The caller must already have added mdxSet to the axis. Example:
            /// set [P] with roots A and B gives [P, A] and a new set [P, B].
            /// </summary>
            private static void AddElementToSet(MdxAxis currentAxis, MdxSet mdxSet, VisualMember parent, IList<IMdxSet> newSets, bool isChildrenSubSet = false)
            {
                if (parent.HierarchyRoots.Count > 0)
                {
                    var mdxSetx = (MdxSet)mdxSet.Clone();                   

                    var currentMdxSet = mdxSet;

                    var isMultipleChildren = parent.HierarchyRoots.Count > 1;

                    var isFirstChild = 1;

                    foreach (var visualMember in parent.HierarchyRoots)
                    {
                        // Filter members take their depth from the wrapped member; other elements
                        // use 0.
                        var visualMemberDepth = 0;

                        var coreMember = visualMember.RegisterKey as IFilterMember;

                        if (coreMember != null)
                        {
                            visualMemberDepth = coreMember.Member.LevelDepth;
                        }

                        var mdxElement = new MdxSingleElement(visualMember.RegisterKey.UniqueName, visualMember.RegisterKey.UniqueName, visualMemberDepth);
                        currentMdxSet.AddElement(mdxElement);

                        // An expanded member adds its children sets unless this set is itself a
                        // children set.
                        if (visualMember.IsExpanded && !isChildrenSubSet)
                        {
                            var newChildrenSets = MdxAxisBuilder.AddChildrenSetToAxis(currentAxis, visualMember);

                            foreach (var ns in newChildrenSets)
                            {
                                newSets.Add(ns);
                            }
                        }                        

                        AddElementToSet(currentAxis, currentMdxSet, visualMember, newSets, isChildrenSubSet);

                        // isFirstChild counts up to HierarchyRoots.Count, so exactly Count - 1
                        // clones are made, one for each sibling after the first.
                        if (isMultipleChildren && isFirstChild < parent.HierarchyRoots.Count)
                        {
                            isFirstChild++;

                            var clonedParentMdxSet = (MdxSet)mdxSetx.Clone();

                            currentAxis.AddSet(clonedParentMdxSet);
                            newSets.Add(clonedParentMdxSet);

                            currentMdxSet = clonedParentMdxSet;
                        }
                    }
                }
            }

            /// <summary>
            /// Pushes HierarchyRoot.Parent, then that node's HierarchyRoot.Parent, and stops at the
            /// first node without one; the stack ends with one entry per ancestor found.
            /// </summary>
            private static void FillVisualMemberParentHierarchy(VisualMember visualMember, Stack<VisualMember> hiearchy)
            {
                if (visualMember.HierarchyRoot.Parent == null)
                {
                    return;
                }

                hiearchy.Push(visualMember.HierarchyRoot.Parent);

                FillVisualMemberParentHierarchy(visualMember.HierarchyRoot.Parent, hiearchy);
            }

            /// <summary>
            /// Walks the hierarchy roots under parent depth first. For each expanded one, it adds
            /// that member's children sets to the axis through AddChildrenSetToAxis and records
            /// them in newSets; it appends no elements to mdxSet.
            /// </summary>
            private static void AddHierarchyChildrenToSet(MdxAxis currentAxis, MdxSet mdxSet, VisualMember parent, IList<IMdxSet> newSets)
            {
                if (parent.HierarchyRoots.Count > 0)
                {
                    var mdxSetx = (MdxSet)mdxSet.Clone();

                    var currentMdxSet = mdxSet;

                    var isMultipleChildren = parent.HierarchyRoots.Count > 1;

                    var isFirstChild = 1;

                    foreach (var visualMember in parent.HierarchyRoots)
                    {
                        if (visualMember.IsExpanded)
                        {
                            var newChildrenSets = MdxAxisBuilder.AddChildrenSetToAxis(currentAxis, visualMember);

                            foreach (var ns in newChildrenSets)
                            {
                                newSets.Add(ns);
                            }
                        }

                        AddHierarchyChildrenToSet(currentAxis, currentMdxSet, visualMember, newSets);

                        if (isMultipleChildren && isFirstChild < parent.HierarchyRoots.Count)
                        {
                            isFirstChild++;

                            var clonedParentMdxSet = (MdxSet)mdxSetx.Clone();

                            currentMdxSet = clonedParentMdxSet;
                        }
                    }                    
                } 
            }

            /// <summary>
            /// Chooses the element CreateMdxElement makes for a core member: Single gives an
            /// MdxSingleElement and Children an MdxChildrenCollectionElement; any other value, or
            /// none, gives a single element.
            /// </summary>
            private enum FilterElementType
            {
                Single,
                Children,
                Tree,
            }

            /// <summary>
            /// Core members use their unique name and level depth. Calculated elements use their
            /// Expression, typed Calculated at depth 0. Anything else, including a measure or a
            /// null key, falls back to the node Name at depth 0.
            /// </summary>
            private static IMdxElement CreateMdxElement(VisualMember visualMember, FilterElementType? filterElementType = null)
            {
                var coreMember = visualMember.RegisterKey as ICoreMember;

                if (coreMember != null)
                {
                    if (filterElementType == FilterElementType.Single)
                    {
                        return new MdxSingleElement(coreMember.UniqueName, coreMember.UniqueName, coreMember.LevelDepth);
                    }
                    if (filterElementType == FilterElementType.Children)
                    {
                        return new MdxChildrenCollectionElement(coreMember.UniqueName, coreMember.UniqueName, coreMember.LevelDepth, coreMember.HierarchyUniqueName, null);
                    }

                    return new MdxSingleElement(coreMember.UniqueName, coreMember.UniqueName, coreMember.LevelDepth);
                }

                var calculateMember = visualMember.RegisterKey as ICoreCalculatedElement;

                if (calculateMember != null)
                {
                    return new MdxSingleElement(calculateMember.Expression, calculateMember.UniqueName, 0, MdxElementType.Calculated);
                }

                return new MdxSingleElement(visualMember.Name, visualMember.Name, 0);
            }

            #endregion

            #endregion
        }

        #endregion

        #endregion // Nested Classes
    }
}
