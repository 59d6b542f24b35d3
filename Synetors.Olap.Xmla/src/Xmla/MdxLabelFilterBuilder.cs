/*
 * Generates MDX Filter clauses for caption conditions on levels. It accepts only expression groups
 * that contain a LabelConditionExpression. Each wrapper already produces both the member set and
 * the condition, so no base set or cross join is built. CreateFilterParts renders every wrapper
 * once, then places each Filter clause at the position recorded for that wrapper.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    internal class MdxLabelFilterBuilder : FiltersBuilder
    {
        public MdxLabelFilterBuilder(IList<IHierarchy> rowHierarchies, IList<IHierarchy> columnHierarchies, ISupportFilters supportFilters)
            : base(rowHierarchies, columnHierarchies, supportFilters)
        { }

        public override void CreateFilterParts(IList<IMdxElement> filterParts)
        {
            // Rendered text per wrapper, built first so the method can return early when this
            // builder holds no label filters.
            IDictionary<MdxLabelFilterWrapper, string> filters = new Dictionary<MdxLabelFilterWrapper, string>();

            for (int i = 0; i < AllLevelFilters.Count; i++)
            {
                MdxLabelFilterWrapper wrapper = AllLevelFilters[i] as MdxLabelFilterWrapper;
                if (wrapper != null)
                {
                    string filterSet = wrapper.GetMdxExpression();
                    filters.Add(wrapper, filterSet);
                }
            }

            if (filters.Count == 0)
            {
                return;
            }

            for (int i = 0; i < AllLevelFilters.Count; i++)
            {
                MdxLabelFilterWrapper wrapper = AllLevelFilters[i] as MdxLabelFilterWrapper;
                if (wrapper != null)
                {
                    int hierarchyIndex;
                    // A wrapper whose hierarchy has no recorded index produces no part.
                    if (TryGetHierarchyIndex(wrapper.Level.ParentHierarchy, out hierarchyIndex))
                    {

                        IList<IHierarchy> hierarchies = null;

                        // The row list is tried first. The column list is checked only when the
                        // row entry at that index does not match by UniqueName.
                        if (hierarchyIndex < RowHierarhies.Count && RowHierarhies[hierarchyIndex].UniqueName == wrapper.Level.ParentHierarchy.UniqueName)
                        {
                            hierarchies = RowHierarhies;
                        }
                        if (hierarchies == null && ColumnHierarhies[hierarchyIndex].UniqueName == wrapper.Level.ParentHierarchy.UniqueName)
                        {
                            hierarchies = ColumnHierarhies;
                        }
                        if (hierarchies != null)
                        {
                            StringBuilder sb = new StringBuilder();
                            // The clause reads Filter, newline, bracket, then the wrapper's text,
                            // which already holds Level.MEMBERS and the bracketed condition.
                            sb.Append("Filter" + Environment.NewLine);
                            sb.Append("(" + Environment.NewLine);
                            string filterSet = filters[wrapper];
                            sb.Append(filterSet);
                            sb.Append(")" + Environment.NewLine);

                            MdxConstantElement mdxElement = new MdxConstantElement(sb.ToString());
                            // i is the wrapper's index in AllLevelFilters, which AddFilterPart
                            // maps to its output slot.
                            AddFilterPart(mdxElement, i, filterParts);

                        }
                    }
                }
            }
        }



        protected override FilterExpressionWrapper CreateFilterWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure)
        {
            // Subclasses of LabelConditionExpression also qualify.
            if (filterExpressions.Any(e => typeof(LabelConditionExpression).IsAssignableFrom(e.GetType())))
            {
                return new MdxLabelFilterWrapper(filterExpressions, level);
            }
            return null;
        }

        protected override string GetLevelExpressionForHierarchy(FilterExpressionWrapper filterWrapper, IList<IHierarchy> hierarchies, int hierarchyIndex)
        {
            // CreateFilterParts here builds no base set, so calling GetBaseSetExpression on this
            // builder ends in this exception.
            throw new NotSupportedException();
        }
    }
}
