/*
 * Builds MDX Filter fragments for value filters. Only expressions containing a
 * ValueConditionExpression get a wrapper; others make AddFilterExpression return false.
 * CreateFilterParts renders each wrapper's condition and finds the hierarchy in the row or column
 * list. It builds a cross-joined base set through GetBaseSetExpression and emits Filter(baseSet,
 * condition) at the filter's slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    internal class MdxValueFiltersBuilder : FiltersBuilder
    {
        public MdxValueFiltersBuilder(IList<IHierarchy> rowHierarchies, IList<IHierarchy> columnHierarchies, ISupportFilters supportFilters)
            : base(rowHierarchies, columnHierarchies, supportFilters)
        {
        }

        public override void CreateFilterParts(IList<IMdxElement> filterParts)
        {
            // Filled first so the method can leave filterParts untouched when there is no value
            // wrapper.
            IDictionary<MdxValueFilterWrapper, string> wrapperDictionary = new Dictionary<MdxValueFilterWrapper, string>();
            for (int i = 0; i < AllLevelFilters.Count; i++)
            {
                MdxValueFilterWrapper wrapper = AllLevelFilters[i] as MdxValueFilterWrapper;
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

            for (int i = 0; i < AllLevelFilters.Count; i++)
            {
                MdxValueFilterWrapper wrapper = AllLevelFilters[i] as MdxValueFilterWrapper;
                if (wrapper != null)
                {
                    int hierarchyIndex;
                    if(TryGetHierarchyIndex(wrapper.Level.ParentHierarchy, out hierarchyIndex) == false)
                    {
                        continue;
                    }
                    // Rows first, then columns, each matched by UniqueName at the recorded index;
                    // with no match the filter is skipped without output.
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
                    // Example: a filter on the third row hierarchy gives CrossJoin(CrossJoin(H0
                    // set, H1 set), filtered level set). H0 and H1 each use their lowest visible
                    // level's members.
                    var baseSet = GetBaseSetExpression(hierarchyCollection, hierarchyIndex, wrapper);
                    mdxBuilder.Append(baseSet + Environment.NewLine);
                    string condition = wrapperDictionary[wrapper];
                    mdxBuilder.Append("," + condition);
                    mdxBuilder.Append(")" + Environment.NewLine);
                    MdxConstantElement mdxElement = new MdxConstantElement(mdxBuilder.ToString());
                    AddFilterPart(mdxElement, i, filterParts);
                }
            }
        }

        protected override FilterExpressionWrapper CreateFilterWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure)
        {
            var valueExpression = filterExpressions.Any(e => typeof(ValueConditionExpression).IsAssignableFrom(e.GetType()));
            if (valueExpression)
            {
                return new MdxValueFilterWrapper(filterExpressions, level, measure);
            }
            return null;
        }

        /// <summary>
        /// The filtered hierarchy contributes its filter level's members, and each other hierarchy
        /// its lowest visible level from SupportFilters. When there is no such level, this throws
        /// InvalidOperationException naming the hierarchy and filter level captions.
        /// </summary>
        protected override string GetLevelExpressionForHierarchy(FilterExpressionWrapper filterWrapper, IList<IHierarchy> hierarchies, int hierarchyIndex)
        {
            IHierarchy hierarchy = hierarchies[hierarchyIndex];
            if (hierarchy == filterWrapper.Level.ParentHierarchy)
            {
                return  "Hierarchize(" + filterWrapper.Level.UniqueName + ".MEMBERS)";
            }

            hierarchy = hierarchies[hierarchyIndex];
            var level = SupportFilters.GetMostBottomVisibleLevelForHierarchy(hierarchy);
            if (level != null)
            {
                return "Hierarchize(" + level.UniqueName + ".MEMBERS)";
            }
            throw new InvalidOperationException(string.Format("Cannot create value filter for hierarchy {0} and level {1}", hierarchy.Caption, filterWrapper.Level.Caption));
        }
    }
}
