/*
 * Generates MDX Filter clauses that keep axis tuples whose measure values meet value conditions.
 * Only expression groups holding a ValueConditionExpression are accepted. For each accepted
 * wrapper, CreateFilterParts finds the axis the filtered hierarchy sits on. It then builds a base
 * set that cross-joins each hierarchy on that axis up to the filtered one, pairs it with the
 * wrapper's condition text inside Filter( , ), and stores the clause at the position recorded for
 * the wrapper.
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
        { }

        public override void CreateFilterParts(IList<IMdxElement> filterParts)
        {
            // Condition text per wrapper, built first so the method returns early when no value
            // filters are held.
            IDictionary<MdxValueFilterWrapper, string> filters = new Dictionary<MdxValueFilterWrapper, string>();

            for (int i = 0; i < AllLevelFilters.Count; i++)
            {
                MdxValueFilterWrapper wrapper = AllLevelFilters[i] as MdxValueFilterWrapper;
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
                MdxValueFilterWrapper wrapper = AllLevelFilters[i] as MdxValueFilterWrapper;
                if (wrapper != null)
                {
                    int hierarchyIndex;
                    // A filter whose hierarchy index was not recorded produces nothing.
                    if(TryGetHierarchyIndex(wrapper.Level.ParentHierarchy, out hierarchyIndex))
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
                            sb.Append("Filter" + Environment.NewLine);
                            sb.Append("(" + Environment.NewLine);
                            // Take row hierarchies Year and Product with a filter on Product at
                            // index 1. The base set is then CrossJoin of the Year bottom visible
                            // level members and the filter level members, each wrapped in
                            // Hierarchize.
                            string baseSetExpression = GetBaseSetExpression(hierarchies, hierarchyIndex, wrapper);
                            sb.Append(baseSetExpression + Environment.NewLine);
                            string filterSet = filters[wrapper];
                            // The clause reads Filter, bracket, base set, then a comma, the
                            // conditions and the closing bracket.
                            sb.Append("," + filterSet);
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
            // Subclasses of ValueConditionExpression also qualify.
            if (filterExpressions.Any(e => typeof(ValueConditionExpression).IsAssignableFrom(e.GetType())))
            {
                return new MdxValueFilterWrapper(filterExpressions, level, measure);
            }
            return null;
        }            

        protected override string GetLevelExpressionForHierarchy(FilterExpressionWrapper filterWrapper, IList<IHierarchy> hierarchies, int hierarchyIndex)
        {
            IHierarchy axisHierarchy = hierarchies[hierarchyIndex];
            // Compared by reference, the filtered hierarchy uses the filter's own level, while the
            // others use the bottom visible level from SupportFilters.
            if (axisHierarchy == filterWrapper.Level.ParentHierarchy)
            {
                return "Hierarchize(" + filterWrapper.Level.UniqueName + ".MEMBERS)";
            }
            else
            {
                axisHierarchy = hierarchies[hierarchyIndex];
                ILevel mostBottomLevel = SupportFilters.GetMostBottomVisibleLevelForHierarchy(axisHierarchy);
                // Without a bottom visible level for a preceding hierarchy the set cannot be
                // formed, so the exception names that hierarchy's caption and the filter level's
                // caption.
                if (mostBottomLevel != null)
                {
                    return "Hierarchize(" + mostBottomLevel.UniqueName + ".MEMBERS)";
                }
                else
                {
                    throw new InvalidOperationException(string.Format("Cannot create value filter for hierarchy {0} and level {1}", axisHierarchy.Caption, filterWrapper.Level.Caption));
                }
            }
        }
    }
}
