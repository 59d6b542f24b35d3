/*
 * Turns the column or row layout of an OLAP data source state into an MDX axis made of sets of
 * member elements. CreateAxis picks the columns (index 0) or rows (index 1) area items and the
 * matching result axis, builds a tree of VisualMember objects, and hands it to the nested builder.
 * The builder emits one set per nested path, plus extra sets ending in a Children element for each
 * expanded member. The tree comes from the last query result's tuple index while the first area
 * item still matches it, and from the area item view models otherwise; deeper levels can switch to
 * the view models on their own. ExtendAxis rebuilds only the member named by
 * SourceState.SwitchAxisMemberResult and adds that member's children sets to an existing axis.
 * Each build clears the dirty flags on filter view models, which ValidateAreaItem reads on the
 * next build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Olap.Data;
using System.Collections;
using Synetors.Olap.Data.Base;
using Synetors.Olap.Core;
using Synetors.Olap.Operations.ResultComparers.Result;
using Synetors.Olap.Operations.MemberIndexers.MemberIndexers;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Creates axis that contains sets from sample dimension
    /// </summary>
    public class MdxDimensionAxisProvider : IMdxDimensionAxisProvider
    {
        /// <summary>
        /// Build class for Mdx axis
        /// </summary>
        private static class MdxAxisBuilder
        {
            /// <summary>
            /// Create mdx axis
            /// </summary>
            /// <param name="members"></param>
            /// <param name="axisIndex"></param>
            /// <param name="mdxSettings"></param>
            /// <returns></returns>
            public static IMdxAxis CreateAxis(IEnumerable<VisualMember> members, int axisIndex, MdxDimensionAxisSettings mdxSettings)
            {
                // Each top-level visual member starts its own set, which holds a single element
                // for that member. AddElementToSet then extends the set with the members nested
                // under it from later area items. An expanded top member also gets children sets
                // through AddChildrenSetToAxis.
                MdxAxis axis = new MdxAxis(axisIndex, mdxSettings);

                //construct visual member list
                foreach (VisualMember visualMember in members)
                {
                    MdxSet set = new MdxSet();
                    set.MdxSettings = mdxSettings.MdxSetSettings;
                    axis.AddSet(set);

                    IMdxElement mdxElement = CreateMdxElement(visualMember, FilterElementType.Single);
                    set.AddElement(mdxElement);

                    //just a mock for constructor because list is not needed here
                    IList<IMdxSet> newSets = new List<IMdxSet>();
                    // When the member has several nested roots, AddElementToSet clones this set
                    // into extra sets and adds each of them to the axis itself.
                    AddElementToSet(axis, set, visualMember, newSets);
                    if (visualMember.IsExpanded == true)
                    {
                        AddChildrenSetToAxis(axis, visualMember);
                    }
                }

                return axis;
            }

            /// <summary>
            /// Adds sets with expanded nodes infromation
            /// </summary>
            /// <param name="mdxAxis"></param>
            /// <param name="visualMember"></param>
            public static IList<IMdxSet> AddChildrenSetToAxis(IMdxAxis mdxAxis, VisualMember visualMember)
            {
                // Builds the set that asks for the children of visualMember: single elements for
                // the members it sits under, then a Children element for the member itself. Every
                // set created here, including those made by recursion into expanded children, is
                // added to mdxAxis and also returned. ExtendAxis relies on the returned list to
                // put only the new sets on a fresh axis.
                MdxSet expandedParentHierarchySet = new MdxSet();
                IList<IMdxSet> newSets = new List<IMdxSet>();
                Stack<VisualMember> currentMemberParentHierarhy = new Stack<VisualMember>();

                //fill parent hierarchy
                FillVisualMemberParentHierarchy(visualMember, currentMemberParentHierarhy);

                //Construct base set with parent hierarchy
                while (currentMemberParentHierarhy.Count > 0)
                {
                    // Popping reverses the push order, so the outermost ancestor is added first
                    // and the nearest one last.
                    IMdxElement parentNode = CreateMdxElement(currentMemberParentHierarhy.Pop(), FilterElementType.Single);
                    expandedParentHierarchySet.AddElement(parentNode);
                }

                //remember parent set clone
                MdxSet clonedParentHierarchySet = (MdxSet)expandedParentHierarchySet.Clone();

                //add current member node with Children prefix. 
                IMdxElement newElement = CreateMdxElement(visualMember, FilterElementType.Children);
                // The ancestor prefix was cloned before this Children element is appended, so each
                // child branch below starts from the ancestors alone.
                expandedParentHierarchySet.AddElement(newElement);

                //add set to axis and list
                mdxAxis.AddSet(expandedParentHierarchySet);
                newSets.Add(expandedParentHierarchySet);

                // With isChildrenSubSet true, AddElementToSet appends the nested roots to this set
                // and clones it for each extra root. It does not open children sets for nested
                // roots that are expanded.
                AddElementToSet((MdxAxis)mdxAxis, expandedParentHierarchySet, visualMember, newSets, true);

                // The children are walked only for an expanded member. For each child, its nested
                // roots are checked for expansion, and an expanded child recurses here to produce
                // its own Children set.
                if (visualMember.IsExpanded == true)
                {
                    foreach (VisualMember childVisualMember in visualMember.Children)
                    {
                        //we need a copy of an entire cloned set to branch from since we want to add the next hierarchy children independent of the subsequent hierarchy children
                        MdxSet cloneExpandendParentHierarchySet = (MdxSet)clonedParentHierarchySet.Clone();
                        AddHierarchyChildrenToSet((MdxAxis)mdxAxis, cloneExpandendParentHierarchySet, childVisualMember, newSets);
                        if (childVisualMember.IsExpanded == true)
                        {
                            // The recursion adds its sets to the axis itself. They are copied into
                            // newSets so that the caller's list covers the whole subtree.
                            IList<IMdxSet> addedSets = AddChildrenSetToAxis(mdxAxis, childVisualMember);
                            foreach (IMdxSet addedSet in addedSets)
                            {
                                newSets.Add(addedSet);
                            }
                        }                        
                    }
                }

                return newSets;
            }

            /// <summary>
            /// Add particular elements to mdx sets
            /// </summary>
            /// <param name="currentAxis"></param>
            /// <param name="mdxSet"></param>
            /// <param name="parent"></param>
            /// <param name="newSets"></param>
            /// <param name="isChildrenSubSet"></param>
            private static void AddElementToSet(MdxAxis currentAxis, MdxSet mdxSet, VisualMember parent, IList<IMdxSet> newSets, bool isChildrenSubSet = false)
            {
                // Appends the nested roots of parent to mdxSet, recursing so that each finished
                // set holds one full path. For example, take A with roots B1 and B2, where B1 has
                // root C1. The set [A] becomes [A,B1,C1]. A copy of the entry set [A] is then
                // added to the axis and becomes [A,B2]. Expanded roots also open children sets
                // unless isChildrenSubSet is true.
                if (parent.HierarchyRoots.Count > 0)
                {
                    MdxSet clonedSet = (MdxSet)mdxSet.Clone();
                    MdxSet currentSet = mdxSet;

                    // Extra sets are needed only when there are several nested roots; with a
                    // single root, the one set is simply extended.
                    bool addNewSet = parent.HierarchyRoots.Count > 1;

                    int i = 1;
                    foreach (VisualMember member in parent.HierarchyRoots)
                    {
                        #region element creation

                        // Level depth is read only when the register key is a filter member; any
                        // other register key keeps depth 0.
                        int levelDepth = 0;
                        IFilterMember coreMember = member.RegisterKey as IFilterMember;
                        if (coreMember != null)
                        {
                            levelDepth = coreMember.Member.LevelDepth;
                        }

                        IMdxElement childNode = new MdxSingleElement(member.RegisterKey.UniqueName, member.RegisterKey.UniqueName, levelDepth);
                        currentSet.AddElement(childNode);
                        #endregion	

                        #region Hierarchy children

                        // Inside a children set (isChildrenSubSet true), expansions of nested
                        // roots are not opened here.
                        if (member.IsExpanded == true && isChildrenSubSet == false)
                        {
                            IList<IMdxSet> addedSets = AddChildrenSetToAxis(currentAxis, member);
                            foreach (IMdxSet addedSet in addedSets)
                            {
                                newSets.Add(addedSet);
                            }
                        }

                        #endregion

                        // The recursion appends deeper nested roots to the same currentSet, so the
                        // path continues in place.
                        AddElementToSet(currentAxis, currentSet, member, newSets, isChildrenSubSet);

                        // After every root except the last, a copy of the set as it was on entry
                        // becomes the next current set. For example, three roots leave the
                        // original set plus two clones on the axis.
                        if (addNewSet && i < parent.HierarchyRoots.Count)
                        {
                            i++;
                            MdxSet setClone = (MdxSet)clonedSet.Clone();
                            currentAxis.AddSet(setClone);
                            newSets.Add(setClone);

                            currentSet = setClone;
                        }
                    }
                }
            }

            /// <summary>
            /// Fill parent hierarhy for child axis
            /// </summary>
            /// <param name="visualMember"></param>
            /// <param name="hiearchy"></param>
            private static void FillVisualMemberParentHierarchy(VisualMember visualMember, Stack<VisualMember> hiearchy)
            {
                // Climbs through the Parent of each member's HierarchyRoot rather than the
                // member's own Parent, so ancestors that share a hierarchy root are not pushed.
                // For example, if C sits under B and B sits under A, and A's root has no parent,
                // the stack receives B and then A.
                if (visualMember.HierarchyRoot.Parent == null)
                {
                    return;
                }

                //add parent to hierarchy
                hiearchy.Push(visualMember.HierarchyRoot.Parent);

                FillVisualMemberParentHierarchy(visualMember.HierarchyRoot.Parent, hiearchy);
            }

            /// <summary>
            /// Adds children hierarhy of parent to set
            /// </summary>
            /// <param name="currentAxis"></param>
            /// <param name="mdxSet"></param>
            /// <param name="parent"></param>
            /// <param name="newSets"></param>
            private static void AddHierarchyChildrenToSet(MdxAxis currentAxis, MdxSet mdxSet, VisualMember parent, IList<IMdxSet> newSets)
            {
                // Walks the nested roots of parent recursively and calls AddChildrenSetToAxis for
                // each one that is expanded, gathering the created sets into newSets. mdxSet and
                // its clones are only handed down the recursion; the sets that reach the axis are
                // the ones AddChildrenSetToAxis makes.
                if (parent.HierarchyRoots.Count > 0)
                {
                    MdxSet clonedSet = (MdxSet)mdxSet.Clone();
                    MdxSet currentSet = mdxSet;

                    bool addNewSet = parent.HierarchyRoots.Count > 1;
                    int i = 1;
                    foreach (VisualMember member in parent.HierarchyRoots)
                    {
                        if (member.IsExpanded == true)
                        {
                            IList<IMdxSet> addedSets = AddChildrenSetToAxis(currentAxis, member);
                            foreach (IMdxSet addedSet in addedSets)
                            {
                                newSets.Add(addedSet);
                            }
                        }

                        AddHierarchyChildrenToSet(currentAxis, currentSet, member, newSets);
                        // This is the same branching counter as in AddElementToSet: after every
                        // root except the last, the next root continues from a fresh copy of the
                        // entry set.
                        if (addNewSet && i < parent.HierarchyRoots.Count)
                        {
                            i++;
                            currentSet = (MdxSet)clonedSet.Clone();
                        }
                    }
                }
            }
        }


        public MdxDimensionAxisProvider(DataSourceBase.DataSourceState sourceState
            , HierarchyExpansionMode hierarchyExpansionMode
            , MdxDimensionAxisSettings mdxSettings)
        {
            // MdxSettings can be replaced later through its public setter, and CreateAxis and
            // ExtendAxis read it at call time.
            SourceState = sourceState;
            HierarchyExpansionMode = hierarchyExpansionMode;
            MdxSettings = mdxSettings;
        }

        /// <summary>
        /// Returns source state
        /// </summary>
        public DataSourceBase.DataSourceState SourceState
        {
            // Supplies the row and column area items, the measures, the last raw result and the
            // member that ExtendAxis targets.
            get;
            private set;
        }


        /// <summary>
        /// Returns hierarchy expansion mode
        /// </summary>
        public HierarchyExpansionMode HierarchyExpansionMode
        {
            // AlwaysRetrieveFullHierarchy and DelayedCompleteRetrieval make the builders include
            // the children of expanded members. In other modes, only BuildVisualMember still
            // includes them, and only for the first area item or a dirty filter view model.
            get;
            private set;
        }

        #region IMdxDimensionAxisProvider Members

        /// <summary>
        /// Passed to every axis that CreateAxis builds; ExtendAxis casts it to MdxAxisSettings for
        /// the axis it returns.
        /// </summary>
        public MdxDimensionAxisSettings MdxSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Create axis base on provided <paramref name="axisIndex"/>
        /// </summary>
        /// <param name="axisIndex"></param>
        /// <returns></returns>
        public virtual IMdxAxis CreateAxis(int axisIndex)
        {
            IList<IAreaItemViewModel> areaItemViewModels;
            IResultAxis resultAxis;

            // Any index other than 0 or 1 yields null, and so does a layout that produces no
            // visual members.
            switch (axisIndex)
            {
                case 0:
                    areaItemViewModels = SourceState.Columns;
                    resultAxis = SourceState.RawResult.ColumnAxis;
                    break;

                case 1:
                    areaItemViewModels = SourceState.Rows;
                    resultAxis = SourceState.RawResult.RowAxis;
                    break;
                default:
                    return null;
            }

            // SourceState.Measures is passed along so that a measure list area item can expand
            // into every measure.
            IList<VisualMember> members = BuildVisualMembers(resultAxis, areaItemViewModels, SourceState.Measures);
            if (members.Count > 0)
            {
                return MdxAxisBuilder.CreateAxis(members, axisIndex, MdxSettings);
            }

            return null;
        }

        public virtual IMdxAxis ExtendAxis(IMdxAxis axisToExtend, int axisIndex)
        {
            IList<IAreaItemViewModel> areaItemViewModels;
            // For an index other than 0 or 1, the axis is returned unchanged.
            switch (axisIndex)
            {
                case 0:
                    areaItemViewModels = SourceState.Columns;
                    break;

                case 1:
                    areaItemViewModels = SourceState.Rows;
                    break;
                default:
                    return axisToExtend;
            }

            // Rebuilds only the tuple branch that leads to the switched member, so its children
            // sets can be made without rebuilding the whole axis.
            VisualMember visualMember = BuildVisualMember(SourceState.SwitchAxisMemberResult.TupleMember, areaItemViewModels, SourceState.Measures);
            // The builder adds these sets to axisToExtend and also returns them.
            IList<IMdxSet> newSetsToAdd = MdxAxisBuilder.AddChildrenSetToAxis(axisToExtend, visualMember);

            // The returned axis holds only the newly created sets and keeps the index of the axis
            // it extends.
            IMdxAxis mdxAxis = new MdxAxis(axisToExtend.AxisIndex, (MdxAxisSettings)MdxSettings);
            foreach (IMdxSet newSetsToAdd_item in newSetsToAdd)
            {
                mdxAxis.AddSet(newSetsToAdd_item);
            }

            return mdxAxis;
        }

        #endregion


        bool ValidateAreaItem(ResultAxis resultAxis, IList<IAreaItemViewModel> areaItems, int itemIndex)
        {
            // True when the area item that the result was built for at itemIndex equals the
            // current one and, for a filter, the current one is not dirty. A resultAxis that is
            // not a ResultAxis arrives here as null, and itemIndex must be in range for both
            // lists.
            bool approximatelyEqual = resultAxis.AxisAreaItems[itemIndex] == areaItems[itemIndex];
            if (approximatelyEqual == true)
            {
                IFilterViewModel fvm = areaItems[itemIndex] as IFilterViewModel;
                if (fvm != null)
                {
                    approximatelyEqual = fvm.IsDirty == false;
                }
            }
            return approximatelyEqual;
        }

        #region Build visual members

        /// <summary>
        /// Build visual members by result axis for chosen axis area items
        /// </summary>
        /// <param name="resultAxis"></param>
        /// <param name="areaItems"></param>
        /// <param name="measures"></param>
        /// <returns></returns>
        IList<VisualMember> BuildVisualMembers(IResultAxis resultAxis, IList<IAreaItemViewModel> areaItems, IList<IAreaItemViewModel> measures)
        {
            // An empty area item list returns an empty list before the result axis is looked at.
            IList<VisualMember> visualMembers = new List<VisualMember>();
            if (areaItems.Count == 0) //nothing is selected
            {
                return visualMembers;
            }

            // When the result is usable and its first area item still matches, members come from
            // the result's tuple index. Otherwise they come straight from the area item view
            // models.
            if (resultAxis != ResultAxis.Empty)
            {
                IAreaItemViewModel firstLevelItem = areaItems[0];
                IMeasureListViewModel firstLevelMeasureListItem = firstLevelItem as IMeasureListViewModel;
                IFilterViewModel firstLevelFilterItem = firstLevelItem as IFilterViewModel;

                if (ValidateAreaItem(resultAxis as ResultAxis, areaItems, 0))
                {
                    TupleIndexInfo rootTupleIndexInfo = ((ResultAxis)resultAxis).TupleResolver.RootTupleIndexInfo;

                    // First-level members are the index entries at the shallowest position depth;
                    // deeper entries are reached by recursion in the per-member overload. The
                    // query is deferred, so it runs again on each enumeration, including every
                    // lookup in the measures loop below.
                    IEnumerable<IMember> firstLevelMembers = rootTupleIndexInfo.Values.Where(tii => tii.PositionItemDepth == rootTupleIndexInfo.PositionItemDepthMin)
                        .Select(tii => tii.PositionItem).OfType<IMember>();

                    foreach (IMember levelMember in firstLevelMembers)
                    {
                        // Result members are matched against SourceState.Measures by caption.
                        if (firstLevelMeasureListItem != null)
                        {
                            //skip level members that are not measures
                            if (SourceState.Measures.FirstOrDefault(m => m.Caption == levelMember.Caption) == null)
                            {
                                continue;
                            }

                        }

                        if (firstLevelFilterItem != null)
                        {
                            // Members that have no filter member in the view model are dropped
                            // along with deselected ones, so the tree follows the current filter
                            // and not only the result.
                            IFilterMember levelFilterMember = firstLevelFilterItem.GetFilterMember(levelMember);
                            if (levelFilterMember == null)
                            {
                                continue;
                            }

                            if (levelFilterMember != null && levelFilterMember.IsSelected == false)
                            {
                                continue;   //skip not selected member
                            }
                        }

                        VisualMember childVisualMember = BuildVisualMembers(resultAxis, levelMember, rootTupleIndexInfo, areaItems, measures);
                        visualMembers.Add(childVisualMember);
                    }

                    // Measures that the result did not return are appended after the result's
                    // members, built from the view models.
                    if (firstLevelMeasureListItem != null)
                    {
                        foreach (IMeasureViewModel measureViewModel in measures)
                        {
                            //measures missing from the level members are constructed at the end
                            if (firstLevelMembers.FirstOrDefault(m => m.Caption == measureViewModel.Measure.Caption) == null)
                            {
                                VisualMember mvm = BuildVisualMember((ICoreOlapElement)measureViewModel.Measure, areaItems, measures, 0);
                                visualMembers.Add(mvm);
                            }
                        }
                    }
                }
                else //just add as is from area items
                {
                    IList<VisualMember> vms = BuildVisualMembers(areaItems, measures, 0);
                    foreach(VisualMember vm_0 in vms)
                    {
                        visualMembers.Add(vm_0);
                    }
                }
            }
            else if (areaItems.Count > 0)
            {
                // Reached when the result axis is Empty, so the tree comes from the view models
                // alone.
                IList<VisualMember> vms = BuildVisualMembers(areaItems, measures, 0);
                foreach (VisualMember vm_0 in vms)
                {
                    visualMembers.Add(vm_0);
                }
            }

            // Clearing IsDirty lets the next ValidateAreaItem call accept these filters again, as
            // long as the result's area items still match. This step must run after all the
            // validation above.
            foreach (IAreaItemViewModel areaItem in areaItems)
            {
                FilterViewModelBase filterViewModel = areaItem as FilterViewModelBase;
                if (filterViewModel != null)
                {
                    filterViewModel.IsDirty = false;
                }
            }

            return visualMembers;
        }

        private VisualMember BuildVisualMember(IMember tupleMember, IList<IAreaItemViewModel> areaItems, IList<IAreaItemViewModel> measures)
        {
            // Rebuilds the chain of visual members from the first member of tupleMember's tuple
            // down to tupleMember itself, and gives the target children drawn from the later area
            // items. For example, in tuple (A,B,C) with target B, A is created, B becomes A's
            // child, and C's area item members become children of B. B is returned.
            Stack<VisualMember> memberStack = new Stack<VisualMember>();

            // Tuple members are matched to area items by position, so areaItems needs at least as
            // many entries as the tuple has members.
            int firstItemIndex = tupleMember.Tuple.Members.IndexOf(tupleMember);
            //go throug tuple members
            //because first member in set is first in tuple always.
            ITuple tuple = tupleMember.Tuple;
            for (int i = 0; i < tuple.Members.Count; i++)
            {
                VisualMember currentVisualMember;
                // Members after the target are not taken from the tuple. Instead, the target
                // receives children built from the current selections of each later area item.
                if (i > firstItemIndex)
                {
                    currentVisualMember = memberStack.Peek();
                    

                    IFilterViewModel filtervm = areaItems[i] as IFilterViewModel;
                    if (filtervm != null)
                    {
                        foreach (ICoreMember filterMember in filtervm.FilterMembers.OfType<ICoreMember>())
                        {
                            if (filterMember.IsSelected == false)
                            {
                                //skip not selected
                                continue;
                            }

                            VisualMember childVisualMembersOfFilterViewModel = BuildVisualMember(filterMember, areaItems, measures, i);
                            currentVisualMember.AddChild(childVisualMembersOfFilterViewModel);
                        }
                    }

                    if (areaItems[i] is IMeasureListViewModel)
                    {
                        IEnumerable<ICoreOlapElement> measureViewModels = measures.Select(m => ((IMeasureViewModel)m).Measure).OfType<ICoreOlapElement>();
                        foreach (ICoreOlapElement measureViewModel in measureViewModels)
                        {
                            VisualMember childVisualMembersOfFilterViewModel = BuildVisualMember(measureViewModel, areaItems, measures, i);
                            currentVisualMember.AddChild(childVisualMembersOfFilterViewModel);
                        }
                    }

                    if (areaItems[i] is ICalculatedItemViewModel)
                    {
                        ICalculatedItemViewModel calcItem = areaItems[i] as ICalculatedItemViewModel;
                        VisualMember childVisualMembersOfFilterViewModel = BuildVisualMember((ICoreOlapElement)calcItem.Member, areaItems, measures, i);
                        currentVisualMember.AddChild(childVisualMembersOfFilterViewModel);
                    }
                }
                else
                {
                    // Members up to and including the target are chained, each one becoming a
                    // child of the one before it.
                    currentVisualMember = CreateVisualMember(i, tuple.Members[i], areaItems, measures);

                    if (memberStack.Count > 0)
                    {
                        memberStack.Peek().AddChild(currentVisualMember);
                    }

                    memberStack.Push(currentVisualMember);
                }             
            }

            // Only indexes up to firstItemIndex push, so the stack ends with firstItemIndex + 1
            // entries and the final Pop returns the target member.
            while (memberStack.Count > firstItemIndex + 1)
            {
                memberStack.Pop();
            }

            return memberStack.Pop();
        }

        VisualMember CreateVisualMember(int i, IMember member, IList<IAreaItemViewModel> areaItems, IList<IAreaItemViewModel> measures)
        {
            // Builds a hierarchy-root visual member for the tuple member at area item i, keyed by
            // the view model's own element for that member.
            VisualMember vm = new VisualMember();
            
            ICoreOlapElement coi = GetOlapSourceElement(member, areaItems[i]);

            vm.RegisterKey = coi;
            vm.Name = member.UniqueName;

            vm.IsHierarchyRoot = true;
            vm.HierarchyRoot = vm;

            // Children of an expanded member are loaded only in the two full-retrieval modes.
            if (HierarchyExpansionMode == HierarchyExpansionMode.AlwaysRetrieveFullHierarchy || HierarchyExpansionMode == HierarchyExpansionMode.DelayedCompleteRetrieval)
            {
                ICoreMember m = vm.RegisterKey as ICoreMember;
                if (m != null)
                {
                    if (m.IsExpanded == true)
                    {
                        foreach (ICoreMember childMember in m.GetChildren())
                        {
                            // Passing vm as the parent attaches the child inside the call, so the
                            // returned value is not needed here.
                            VisualMember childVisualMember = BuildVisualMember(childMember, areaItems, measures, i, vm);
                        }

                        if (vm.Children.Count > 0)
                            vm.IsLoaded = true;

                        // IsExpanded is copied only inside this branch, so a collapsed member, or
                        // any other mode, leaves the visual member's default value.
                        vm.IsExpanded = m.IsExpanded;
                    }
                }
            }

            return vm;
        }

        /// <summary>
        /// Returns olap element from area item base on member
        /// </summary>
        /// <param name="member"></param>
        /// <param name="areaItemViewModel"></param>
        /// <returns></returns>
        ICoreOlapElement GetOlapSourceElement(IMember member, IAreaItemViewModel areaItemViewModel)
        {
            // Maps a result member to the element held by the area item's view model, so that
            // RegisterKey is the view model's own object. A calculated item with a different name,
            // or a filter level lacking the member, falls through to the later checks. An area
            // item that matches none of the checks throws InvalidOperationException.
            ICalculatedItemViewModel civm = areaItemViewModel as ICalculatedItemViewModel;
            if (civm != null)
            {
                if(civm.Member.UniqueName == member.UniqueName)
                    return (ICoreCalculatedElement)civm.Member;
            }

            IFilterViewModel fvm = areaItemViewModel as IFilterViewModel;
            if (fvm != null)
            {
                IMember depthMember;
                // The member is looked up on the filter hierarchy level at its own LevelDepth, so
                // that depth must be a valid level index.
                if (fvm.Hierarchy.Levels[member.LevelDepth].TryGetMember(member.UniqueName, out depthMember))
                    return (ICoreOlapElement)fvm.GetFilterMember(depthMember);
            }

            IMeasureListViewModel mlvm = areaItemViewModel as IMeasureListViewModel;
            if (mlvm != null)
            {
                // Returns null when no measure has this unique name.
                return (ICoreOlapElement)mlvm.Measures.FirstOrDefault(m => m.UniqueName == member.UniqueName);  
            }

            throw new System.InvalidOperationException("Not supported area item type");
        }

        /// <summary>
        /// Build visual members
        /// </summary>
        /// <param name="resultAxis"></param>
        /// <param name="member"></param>
        /// <param name="tupleIndexInfo"></param>
        /// <param name="areaItems"></param>
        /// <param name="measures"></param>
        /// <param name="parent"></param>
        VisualMember BuildVisualMembers(IResultAxis resultAxis, IMember member, TupleIndexInfo tupleIndexInfo, IList<IAreaItemViewModel> areaItems, IList<IAreaItemViewModel> measures, VisualMember parent = null)
        {
            // Builds the visual member for one result member and then, recursively, its
            // same-hierarchy children and the members of the next area item nested under it. The
            // tuple index node passed in locates both kinds of children.
            VisualMember vm = new VisualMember();

            // The member belongs to the area item just after this index node's HierarchyDepth.
            ICoreOlapElement coi = GetOlapSourceElement(member, areaItems[tupleIndexInfo.HierarchyDepth + 1]);
            

            vm.RegisterKey = coi;
            vm.Name = member.UniqueName;

            // Without a parent, the member starts a hierarchy. With a parent, it shares the
            // parent's root and is attached with AddChild(..., false).
            if (parent == null)
            {
                vm.HierarchyRoot = vm;
                vm.IsHierarchyRoot = true;
            }
            else
            {
                vm.HierarchyRoot = parent.HierarchyRoot;
                parent.AddChild(vm, false);
            }

            // Same-hierarchy children are the entries one position depth deeper whose ParentKey is
            // this member. Finding any marks the member loaded and expanded, which makes the axis
            // builder ask for its children.
            if (member.LevelDepth < tupleIndexInfo.PositionItemDepthMax)
            {
                var childMembers = tupleIndexInfo.Values.Where(tii => tii.PositionItemDepth == member.LevelDepth + 1 
                    && tii.ParentKey == member.UniqueName).Select(tii => tii.PositionItem).OfType<IMember>();

                foreach (IMember childMember in childMembers)
                {
                    //foreach member recursion
                    BuildVisualMembers(resultAxis, childMember, tupleIndexInfo, areaItems, measures, vm);
                }

                if (vm.Children.Count > 0)
                {
                    vm.IsLoaded = true;
                    vm.IsExpanded = true;   
                }

            }


            //add children
            TupleIndexInfo memberTupleIndexInfo = (TupleIndexInfo)tupleIndexInfo[member.UniqueName];

            // The nested index under this member describes the next area item, and it is used only
            // when that area item exists.
            if (memberTupleIndexInfo.HierarchyDepth + 1 < areaItems.Count)
            {
                bool validDepth = false;
                // A depth at or past the tuple's member count skips validation and leaves
                // validDepth false, so the code falls back to the view models.
                if (memberTupleIndexInfo.HierarchyDepth + 1 < memberTupleIndexInfo.MembersCount)
                {
                    //check if items still valid, for added hierarchies causes issues
                    validDepth = ValidateAreaItem(resultAxis as ResultAxis, areaItems, memberTupleIndexInfo.HierarchyDepth + 1);
                }

                if (validDepth == true)
                {
                    // A valid level with no index entries adds no children.
                    if (memberTupleIndexInfo.Values.Count > 0)
                    {
                        IMeasureListViewModel firstLevelMeasureListItem = areaItems[memberTupleIndexInfo.HierarchyDepth + 1] as IMeasureListViewModel;
                        IFilterViewModel firstLevelFilterItem = areaItems[memberTupleIndexInfo.HierarchyDepth + 1] as IFilterViewModel;

                        #region New code

                        IEnumerable<IMember> firstLevelMembers = memberTupleIndexInfo.Values.Where(tii => tii.PositionItemDepth == memberTupleIndexInfo.PositionItemDepthMin).Select(tii => tii.PositionItem).OfType<IMember>();
                        
                        foreach (IMember levelMember in firstLevelMembers)
                        {
                            if (firstLevelMeasureListItem != null)
                            {
                                //skip level members that are not measures
                                if (SourceState.Measures.FirstOrDefault(m => m.Caption == levelMember.Caption) == null)
                                {
                                    continue;
                                }
                            }

                            if (firstLevelFilterItem != null)
                            {
                                IFilterMember levelFilterMember = firstLevelFilterItem.GetFilterMember(levelMember);
                                if (levelFilterMember == null)
                                {
                                    continue;
                                }

                                if (levelFilterMember != null && levelFilterMember.IsSelected == false)
                                {
                                    continue;   //skip not selected member
                                }
                            }

                            // Next-area members are built without a parent, so they become
                            // hierarchy roots; they are then attached with the plain AddChild.
                            VisualMember childVisualMember = BuildVisualMembers(resultAxis, levelMember, memberTupleIndexInfo, areaItems, measures);
                            vm.AddChild(childVisualMember);
                        }

                        if (firstLevelMeasureListItem != null)
                        {
                            foreach (IMeasureViewModel measureViewModel in measures)
                            {
                                //measures missing from the level members are constructed at the end
                                if (firstLevelMembers.FirstOrDefault(m => m.Caption == measureViewModel.Measure.Caption) == null)
                                {
                                    // The measure is built at the next area item's index, so it
                                    // too carries the members of later area items.
                                    VisualMember mvm = BuildVisualMember((ICoreOlapElement)measureViewModel.Measure, areaItems, measures, memberTupleIndexInfo.HierarchyDepth + 1);
                                    vm.AddChild(mvm);
                                }
                            }
                        }

                        #endregion

                    }
                }
                else
                {
                    // When the next area item no longer matches the result, its members come from
                    // the view models instead.
                    IList<VisualMember> childs = BuildVisualMembers(areaItems, measures, memberTupleIndexInfo.HierarchyDepth + 1);
                    foreach (VisualMember child in childs)
                    {
                        vm.AddChild(child);
                    }
                }
            }

            return vm;
        }

        /// <summary>
        /// Build visual members
        /// </summary>
        /// <param name="areaItems"></param>
        IList<VisualMember> BuildVisualMembers(IList<IAreaItemViewModel> areaItems, IList<IAreaItemViewModel> measures, int itemIndex, VisualMember parent = null)
        {
            // Lists the visual members for the area item at itemIndex from its view model: the
            // calculated member, every measure, or each selected filter member. Any other area
            // item type gives an empty list. Each built member already carries the members of
            // later area items as children.
            IList<VisualMember> visualMembers = new List<VisualMember>();

            IAreaItemViewModel areaItem = areaItems[itemIndex];

            ICalculatedItemViewModel civm = areaItem as ICalculatedItemViewModel;
            if (civm != null)
            {
                VisualMember mvm = BuildVisualMember((ICoreOlapElement)civm.Member, areaItems, measures, itemIndex, parent);
                visualMembers.Add(mvm);
                return visualMembers;
            }

            if (areaItem is IMeasureListViewModel)
            {
                foreach (IAreaItemViewModel measure in measures)
                {
                    // Every entry in measures is cast to IMeasureViewModel, so any other type
                    // throws InvalidCastException.
                    IMeasureViewModel measureViewModel = (IMeasureViewModel)measure;
                    VisualMember mvm = BuildVisualMember((ICoreOlapElement)measureViewModel.Measure, areaItems, measures, itemIndex, parent);
                    visualMembers.Add(mvm);
                }
                return visualMembers;
            }

            IFilterViewModel fvm = areaItem as IFilterViewModel;
            if (fvm != null)
            {
                // Filter members that are still loading are waited for through WaitToLoad before
                // they are enumerated.
                if (fvm.FilterMembers == null && fvm.IsLoadingMembers)
                {
                    ((FilterViewModelBase)fvm).WaitToLoad();
                }
                foreach (ICoreMember filterMember in fvm.FilterMembers.OfType<ICoreMember>())
                {
                    if (filterMember.IsSelected == false)
                    {
                        //skip not selected
                        continue;
                    }

                    VisualMember mvm = BuildVisualMember(filterMember, areaItems, measures, itemIndex, parent);
                    visualMembers.Add(mvm);
                }
                return visualMembers;
            }

            return visualMembers;
        }

        VisualMember BuildVisualMember(ICoreOlapElement olapElement, IList<IAreaItemViewModel> areaItems, IList<IAreaItemViewModel> measures, int itemIndex, VisualMember parent = null)
        {
            // Builds a visual member from a view model element, optionally under a parent, and
            // cross-joins it with the following area items. For example, with area items [P,Y]
            // where Y selects Y1 and Y2, P1 ends with children Y1 and Y2. Those two get no further
            // children because Y is the last area item.
            VisualMember vm = new VisualMember();

            vm.RegisterKey = olapElement;
            vm.Name = olapElement.UniqueName;

            if (parent == null)
            {
                vm.HierarchyRoot = vm;
                vm.IsHierarchyRoot = true;
            }
            else
            {
                vm.HierarchyRoot = parent.HierarchyRoot;
                parent.AddChild(vm, false);
            }

            IFilterMember fm = olapElement as IFilterMember;
            if (fm != null)
            {
                // Filter children are included for the first area item, for a filter whose view
                // model is dirty, or in either full-retrieval mode.
                if (itemIndex == 0 || fm.FilterViewModel.IsDirty == true || HierarchyExpansionMode == HierarchyExpansionMode.AlwaysRetrieveFullHierarchy || HierarchyExpansionMode == HierarchyExpansionMode.DelayedCompleteRetrieval)
                {
                    if (fm.FilterMembers != null)
                    {
                        foreach (ICoreMember child in fm.FilterMembers.OfType<ICoreMember>())
                        {
                            // Each child keeps the same itemIndex, so it is itself cross-joined
                            // with the later area items. It attaches to vm through the parent
                            // argument.
                            VisualMember childVisualMember = BuildVisualMember(child, areaItems, measures, itemIndex, vm);
                        }
                    }

                    if (vm.Children.Count > 0)
                        vm.IsLoaded = true;

                    vm.IsExpanded = fm.IsExpanded;
                }
            }

            // The cross-join step: every member of the next area item becomes a new hierarchy root
            // under vm.
            if (itemIndex + 1 < areaItems.Count)
            {
                IList<VisualMember> visualMembers = BuildVisualMembers(areaItems, measures, itemIndex + 1);
                foreach (VisualMember childVisualMember in visualMembers)
                {
                    vm.AddChild(childVisualMember);
                }
            }

            return vm;
        }

        /// <summary>
        /// Creates mdx element from visual member
        /// </summary>
        /// <param name="visualMember"></param>
        /// <returns></returns>
        private static IMdxElement CreateMdxElement(VisualMember visualMember, FilterElementType? filterElementType = null)
        {
            // A core member gives a single element, or, with Children, a children collection
            // element that also carries the hierarchy unique name; Tree and null fall to the
            // single element. A calculated element passes its expression where members pass their
            // unique name, at depth 0. Anything else uses the visual member name at depth 0.
            ICoreMember member = visualMember.RegisterKey as ICoreMember;
            if (member != null)
            {
                if (filterElementType == FilterElementType.Single)
                {
                    return new MdxSingleElement(member.UniqueName, member.UniqueName, (int)member.LevelDepth);
                }
                else if (filterElementType == FilterElementType.Children)
                {
                    return new MdxChildrenCollectionElement(member.UniqueName, member.UniqueName, (int)member.LevelDepth, member.HierarchyUniqueName);
                }
                else
                {
                    return new MdxSingleElement(member.UniqueName, member.UniqueName, (int)member.LevelDepth);
                }
            }

            ICoreCalculatedElement calculatedElement = visualMember.RegisterKey as ICoreCalculatedElement;
            if (calculatedElement != null)
            {
                return new MdxSingleElement(calculatedElement.Expression, calculatedElement.UniqueName, 0, MdxElementType.Calculated);
            }

            return new MdxSingleElement(visualMember.Name, visualMember.Name, 0);
        }
        #endregion 

        #region Nested types

        /// <summary>
        /// Chooses how CreateMdxElement renders a core member: Single for the member itself and
        /// Children for its children collection. Tree has no branch of its own there.
        /// </summary>
        enum FilterElementType
        {
            Single,
            Children,
            Tree,
        }

        #endregion
    }
}
