/*
 * Generates MDX Generate clauses for top-value filters on a level. Unlike the label and value
 * builders, it wraps every expression group it is given and passes along the hierarchy's axis
 * index. CreateFilterParts renders each wrapper and builds a base set by cross-joining the axis
 * hierarchies up to the filtered one. It names that set with the wrapper's FilterSetName, appends
 * the wrapper's text, and stores the clause at the recorded position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    internal class MdxTopValueFiltersBuilder : FiltersBuilder
    {
        public MdxTopValueFiltersBuilder(IList<IHierarchy> rowHierarchies, IList<IHierarchy> columnHierarchies, ISupportFilters supportFilters)
            : base(rowHierarchies, columnHierarchies, supportFilters)
        { }

        public override void CreateFilterParts(IList<IMdxElement> filterParts)
        {
            // Rendered text per wrapper, collected first so the method can stop when no wrapper of
            // this kind is held.
            IDictionary<MdxTopValueFilterWrapper, string> filters = new Dictionary<MdxTopValueFilterWrapper, string>();

            for (int i = 0; i < AllLevelFilters.Count; i++)
            {
                MdxTopValueFilterWrapper wrapper = AllLevelFilters[i] as MdxTopValueFilterWrapper;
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
                MdxTopValueFilterWrapper wrapper = AllLevelFilters[i] as MdxTopValueFilterWrapper;
                if (wrapper != null)
                {
                    int hierarchyIndex;
                    if (TryGetHierarchyIndex(wrapper.Level.ParentHierarchy, out hierarchyIndex))
                    {
                        IList<IHierarchy> hierarchies = null;

                        // The row list is tried first. The column list is used only when the row
                        // entry at that index does not match by UniqueName.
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
                            sb.Append("Generate" + Environment.NewLine);
                            sb.Append("(" + Environment.NewLine);
                            string baseSetExpression = GetBaseSetExpression(hierarchies, hierarchyIndex, wrapper);
                            sb.Append(baseSetExpression + Environment.NewLine);
                            // AS gives the base set the name FilterSetName, and the wrapper's text
                            // follows after a comma inside the same Generate brackets.
                            sb.Append(Environment.NewLine + "AS " + wrapper.FilterSetName);
                            sb.Append("," + filters[wrapper]);
                            sb.Append(")" + Environment.NewLine);

                            MdxConstantElement mdxElement = new MdxConstantElement(sb.ToString());
                            AddFilterPart(mdxElement, i, filterParts);
                        }
                    }
                }
            }
        }

        protected override FilterExpressionWrapper CreateFilterWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure)
        {
              // The index is -1 when the hierarchy is on neither axis. The wrapper is created
              // regardless, so AddFilterExpression never returns false for this builder.
              int hierarchyIndex = ResolveHierarchyIndex(level.ParentHierarchy);
              return new MdxTopValueFilterWrapper(filterExpressions, level, measure, hierarchyIndex);
        }

        protected override string GetLevelExpressionForHierarchy(FilterExpressionWrapper filterWrapper, IList<IHierarchy> hierarchies, int hierarchyIndex)
        {
            ILevel levelExpression;

            IHierarchy axisHierarchy = hierarchies[hierarchyIndex];
            // Compared by reference, only the filtered hierarchy takes a level from the filter's
            // depth; hierarchies before it on the axis use their bottom visible level.
            if (axisHierarchy == filterWrapper.Level.ParentHierarchy)
            {
                // Takes the entry at Depth - 1 in the hierarchy's Levels, so a filter level of
                // depth 3 yields Levels[2].
                ILevel level = axisHierarchy.Levels[filterWrapper.Level.Depth - 1];
                levelExpression = level;
            }
            else
            {
                axisHierarchy = hierarchies[hierarchyIndex];
                levelExpression = SupportFilters.GetMostBottomVisibleLevelForHierarchy(axisHierarchy);
            }
                        
            // Hierarchize puts the level's members in hierarchy order before they are
            // cross-joined.
            return "Hierarchize(" + levelExpression.UniqueName + ".MEMBERS)";
        }
    }
}
