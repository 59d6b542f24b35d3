/*
 * Builds MDX Generate fragments for top-value filters. Every registered filter gets a wrapper,
 * created with the hierarchy's resolved index, so AddFilterExpression never refuses one here.
 * CreateFilterParts renders each wrapper's expression and finds its hierarchy in the row or column
 * list. It cross-joins that list's level sets up to the hierarchy through GetBaseSetExpression. It
 * then emits Generate(baseSet AS setName, expression) at the filter's slot.
 */
using System;
using System.Collections.Generic;
using Synetors.Olap.Data;
using System.Linq;
using System.Text;

namespace Synetors.Olap.Xmla
{
    internal class MdxTopValueFiltersBuilder : FiltersBuilder
    {
        public MdxTopValueFiltersBuilder(IList<IHierarchy> rowHierarchies, IList<IHierarchy> columnHierarchies, ISupportFilters supportFilters)
            : base(rowHierarchies, columnHierarchies, supportFilters)
        { 
        }

        public override void CreateFilterParts(IList<IMdxElement> filterParts)
        {
            // The first pass renders every wrapper's expression; with none, nothing is added to
            // filterParts.
            IDictionary<MdxTopValueFilterWrapper, string> wrapperDictionary = new Dictionary<MdxTopValueFilterWrapper, string>();
            for (int i = 0; i < AllLevelFilters.Count; i++)
            {
                MdxTopValueFilterWrapper wrapper = AllLevelFilters[i] as MdxTopValueFilterWrapper;
                if (wrapper != null)
                {
                    string filterSet = wrapper.GetMdxExpression();
                    wrapperDictionary.Add(wrapper, filterSet);
                }
            }
            if (wrapperDictionary.Count == 0)
            {
                return;
            }

            for (int i = 0; i < AllLevelFilters.Count; i++)
            {
                MdxTopValueFilterWrapper wrapper = AllLevelFilters[i] as MdxTopValueFilterWrapper;
                if (wrapper != null)
                {
                    int hierarchyIndex;
                    if (TryGetHierarchyIndex(wrapper.Level.ParentHierarchy, out hierarchyIndex) == false)
                    {
                        continue;
                    }

                    // The row list is checked first, by UniqueName at the recorded index, then the
                    // column list; a wrapper matching neither is skipped.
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
                    mdxBuilder.Append("Generate" + Environment.NewLine);
                    mdxBuilder.Append("(" + Environment.NewLine);
                    string baseSet = GetBaseSetExpression(hierarchyCollection, hierarchyIndex, wrapper);
                    mdxBuilder.Append(baseSet + Environment.NewLine);
                    // Aliases the base set as FilterSetName before the comma that starts
                    // Generate's second argument.
                    mdxBuilder.Append(Environment.NewLine + "AS " + wrapper.FilterSetName);
                    mdxBuilder.Append("," + wrapperDictionary[wrapper]);
                    mdxBuilder.Append(")" + Environment.NewLine);
                    MdxConstantElement mdxElement = new MdxConstantElement(mdxBuilder.ToString());
                    AddFilterPart(mdxElement, i, filterParts);
                }
            }
        }

         protected override FilterExpressionWrapper CreateFilterWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure)
         {
             // Computed the same way as in AddFilterExpression: -1 when the hierarchy is in
             // neither list.
             int hierarchyIndex = ResolveHierarchyIndex(level.ParentHierarchy);
             return new MdxTopValueFilterWrapper(filterExpressions, level, measure, hierarchyIndex);

         }

         /// <summary>
         /// For the filtered hierarchy, takes the level at position Depth - 1 of its Levels, so
         /// Depth 3 gives Levels[2]. For any other hierarchy, takes the lowest visible level
         /// reported by SupportFilters. Either way the set is Hierarchize(level.MEMBERS).
         /// </summary>
         protected override string GetLevelExpressionForHierarchy(FilterExpressionWrapper filterWrapper, IList<IHierarchy> hierarchies, int hierarchyIndex)
         {
             ILevel level;
             IHierarchy hierarchy = hierarchies[hierarchyIndex];
             if (hierarchy == filterWrapper.Level.ParentHierarchy)
             {
                 level = hierarchy.Levels[filterWrapper.Level.Depth - 1];
             }
             else
             {
                 hierarchy = hierarchies[hierarchyIndex];
                 level = SupportFilters.GetMostBottomVisibleLevelForHierarchy(hierarchy);
             }

             return "Hierarchize(" + level.UniqueName + ".MEMBERS)";
         }
    }
}
