/*
 * Turns label filters into MDX Filter fragments. Only expressions with at least one
 * LabelConditionExpression get a wrapper, so AddFilterExpression refuses others here.
 * CreateFilterParts first renders each label wrapper's condition. It then emits Filter(condition)
 * for each wrapper whose hierarchy is found at its recorded index in the row or column list,
 * placing it at that filter's slot.
 */
using System;
using System.Collections.Generic;
using Synetors.Olap.Data;
using System.Linq;
using System.Text;

namespace Synetors.Olap.Xmla
{
    internal class MdxLabelFilterBuilder : FiltersBuilder
    {
        public MdxLabelFilterBuilder(IList<IHierarchy> rowHierarchies, IList<IHierarchy> columnHierarchies, ISupportFilters supportFilters)
            : base(rowHierarchies, columnHierarchies, supportFilters)
        {
        }

        public override void CreateFilterParts(IList<IMdxElement> filterParts)
        {
            // Filled in a first pass so the method can return early, adding nothing, when there is
            // no label wrapper.
            IDictionary<MdxLabelFilterWrapper, string> wrapperDictionary = new Dictionary<MdxLabelFilterWrapper, string>();
            for (var i = 0; i < AllLevelFilters.Count; i++)
            {
                MdxLabelFilterWrapper wrapper = AllLevelFilters[i] as MdxLabelFilterWrapper;
                if (wrapper != null)
                {
                    string filterSet = wrapper.GetMdxExpression();
                    wrapperDictionary.Add(wrapper, filterSet);
                }
            }
            if(wrapperDictionary.Count == 0)
            {
                return;
            }

            for (var i = 0; i < AllLevelFilters.Count; i++)
            {
                MdxLabelFilterWrapper wrapper = AllLevelFilters[i] as MdxLabelFilterWrapper;
                if (wrapper != null)
                {
                    int hierarchyIndex;
                    if (TryGetHierarchyIndex(wrapper.Level.ParentHierarchy, out hierarchyIndex) == false)
                    {
                        continue;
                    }

                    // The row list is checked first, by UniqueName at the recorded index, and the
                    // column list only when that fails. Here the chosen list only decides whether
                    // the filter is emitted.
                    IList<IHierarchy> hierarchyCollection = null;
                    if (hierarchyIndex < RowHierarhies.Count && RowHierarhies[hierarchyIndex].UniqueName == wrapper.Level.ParentHierarchy.UniqueName)
                    {
                        hierarchyCollection = RowHierarhies;
                    }
                    if (hierarchyCollection == null && ColumnHierarhies[hierarchyIndex].UniqueName == wrapper.Level.ParentHierarchy.UniqueName)
                    {
                        hierarchyCollection = ColumnHierarhies;
                    }
                    if (hierarchyCollection == null)
                    {
                        continue;
                    }

                    StringBuilder mdxBuilder = new StringBuilder();
                    mdxBuilder.Append("Filter" + Environment.NewLine);
                    mdxBuilder.Append("(" + Environment.NewLine);
                    // The condition already names the level's MEMBERS set as Filter's first
                    // argument, so no cross-joined base set is built.
                    string condition = wrapperDictionary[wrapper];
                    mdxBuilder.Append(condition);
                    mdxBuilder.Append(")" + Environment.NewLine);
                    MdxConstantElement mdxElement = new MdxConstantElement(mdxBuilder.ToString());
                    AddFilterPart(mdxElement, i, filterParts);
                }
            }
        }
        protected override FilterExpressionWrapper CreateFilterWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure)
        {
            var labelExpression = filterExpressions.Any(e => typeof(LabelConditionExpression).IsAssignableFrom(e.GetType()));
            if (labelExpression)
            {
                return new MdxLabelFilterWrapper(filterExpressions, level);
            }
            return null;
        }

        /// <summary>
        /// CreateFilterParts in this class never calls GetBaseSetExpression, so it does not reach
        /// this override.
        /// </summary>
        protected override string GetLevelExpressionForHierarchy(FilterExpressionWrapper filterWrapper, IList<IHierarchy> hierarchies, int hierarchyIndex)
        {
            throw new NotSupportedException();
        }
    }
}
