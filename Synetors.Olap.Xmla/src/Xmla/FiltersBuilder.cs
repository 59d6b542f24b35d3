/*
 * Collects level filters for a pivot query and turns them into MDX filter parts at positions the
 * caller chooses. Callers pass filters to AddFilterExpression. There the subclass's
 * CreateFilterWrapper decides whether this builder handles them. An accepted wrapper is appended
 * to AllLevelFilters, and the builder records two things: the hierarchy's index on the row or
 * column axis, and the output position requested for that wrapper's list index. Later, the
 * subclass's CreateFilterParts walks AllLevelFilters and writes each generated element into
 * filterParts through AddFilterPart. GetBaseSetExpression cross-joins per-hierarchy level
 * expressions that subclasses supply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    internal abstract class FiltersBuilder
    {
        /// <summary>
        /// Index of each filtered hierarchy in the row or column hierarchy list, keyed by the
        /// hierarchy object; only the first index recorded for a hierarchy is kept.
        /// </summary>
        private IDictionary<IHierarchy, int> _hierarchyIndexes;
        /// <summary>
        /// Maps a wrapper's index in AllLevelFilters to the slot its generated element must take in
        /// filterParts.
        /// </summary>
        private IDictionary<int, int> _filterPosition;

        protected FiltersBuilder(IList<IHierarchy> rowHierarchies, IList<IHierarchy> columnHierarchies, ISupportFilters supportFilters)
        {
            _hierarchyIndexes = new Dictionary<IHierarchy, int>();
            _filterPosition = new Dictionary<int, int>();

            AllLevelFilters = new List<FilterExpressionWrapper>();

            RowHierarhies = rowHierarchies;
            ColumnHierarhies = columnHierarchies;
            SupportFilters = supportFilters;
        }

        public ISupportFilters SupportFilters { get; private set; }
        public IList<FilterExpressionWrapper> AllLevelFilters { get; private set; }
        public IList<IHierarchy> RowHierarhies { get; private set; }
        public IList<IHierarchy> ColumnHierarhies { get; private set; }

        public bool VerifyHierarchy(IHierarchy hierarchy)
        {
            // Matches by UniqueName rather than by reference, so any hierarchy instance with the
            // same unique name passes.
            return RowHierarhies.Where(h => h.UniqueName == hierarchy.UniqueName).Count() > 0 ||
                ColumnHierarhies.Where(h => h.UniqueName == hierarchy.UniqueName).Count() > 0;
        }

        public abstract void CreateFilterParts(IList<IMdxElement> filterParts);
       
        public virtual bool AddFilterExpression(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure, int levelFilterPosition)
        {
            FilterExpressionWrapper filterWrapper = CreateFilterWrapper(filterExpressions, level, measure);
            // A null wrapper means this builder handles none of the given expressions, so nothing
            // is recorded and false is returned.
            if (filterWrapper == null)
            {
                return false;
            }
            int hierarchyIndex = ResolveHierarchyIndex(level.ParentHierarchy);
            // Later filters on the same hierarchy reuse the index stored for the first one.
            if (!_hierarchyIndexes.ContainsKey(level.ParentHierarchy))
            {
                _hierarchyIndexes.Add(level.ParentHierarchy, hierarchyIndex);
            }

            // The key is the index the wrapper is about to receive in AllLevelFilters, so this has
            // to run before the Add below.
            _filterPosition[AllLevelFilters.Count] = levelFilterPosition;
            AllLevelFilters.Add(filterWrapper);

            return true;
        }

        public bool TryGetHierarchyIndex(IHierarchy hierarchy, out int index)
        {
            return _hierarchyIndexes.TryGetValue(hierarchy, out index);
        }

        protected abstract FilterExpressionWrapper CreateFilterWrapper(IEnumerable<IFilterExpression> filterExpression, ILevel level, IMeasure measure);

        protected int ResolveHierarchyIndex(IHierarchy hierarchy)
        {
            // IndexOf gives -1 when the hierarchy is absent, so the larger value picks whichever
            // list holds it. For row position 1 and absent from columns, Max(1, -1) gives 1; a
            // hierarchy on neither axis gives -1.
            return Math.Max(RowHierarhies.IndexOf(hierarchy), ColumnHierarhies.IndexOf(hierarchy));
        }

        protected string GetBaseSetExpression(IList<IHierarchy> hierarchies, int hierarchyIndex, FilterExpressionWrapper filterWrapper)
        {
            StringBuilder sb = new StringBuilder();
            
            IHierarchy axisHierarchy = hierarchies[0];
            string hierarchyExpression = GetLevelExpressionForHierarchy(filterWrapper, hierarchies, 0);
            
            sb.Append(hierarchyExpression);
            // A filter on the first axis hierarchy (compared by reference) uses its level
            // expression alone, with no cross join.
            if (filterWrapper.Level.ParentHierarchy != axisHierarchy)
            {
                // Each pass wraps everything built so far in a CrossJoin with the next hierarchy,
                // up to hierarchyIndex. For hierarchies A, B, C and index 2, the result is
                // CrossJoin(CrossJoin(exprA, exprB), exprC), with line breaks.
                for (int i = 1; i <= hierarchyIndex; i++)
                {
                    sb.Insert(0, "CrossJoin(");
                    // Position 10 falls just after the ten characters of CrossJoin(, so the line
                    // break follows the opening bracket.
                    sb.Insert(10, Environment.NewLine);
                    sb.Append(",");
                    sb.Append(Environment.NewLine);
                    axisHierarchy = hierarchies[i];
                    hierarchyExpression = GetLevelExpressionForHierarchy(filterWrapper, hierarchies, i);

                    sb.Append(hierarchyExpression);
                    sb.Append(")");
                }
            }

            return sb.ToString();
        }

        protected abstract string GetLevelExpressionForHierarchy(FilterExpressionWrapper filterWrapper, IList<IHierarchy> hierarchies, int hierarchyIndex);

        protected int GetLevelFilterPosition(int levelFilterIndex)
        {
            int position;
            // -1 means no position was recorded for this index, and AddFilterPart then skips the
            // element.
            if (_filterPosition.TryGetValue(levelFilterIndex, out position))
            {
                return position;
            }
            return -1;
        }

        protected void AddFilterPart(MdxConstantElement mdxElement, int filterIndex, IList<IMdxElement> filterParts)
        {
            int position = GetLevelFilterPosition(filterIndex);
            if (position > -1)
            {
                // Pads with nulls so the target slot exists. With two parts and position 4, nulls
                // go in at indexes 2 to 4, and then slot 4 is set. An element already at that slot
                // is replaced.
                for (int i = filterParts.Count; i < (position + 1); i++)
                {
                    filterParts.Add(null);
                }

                filterParts[position] = mdxElement;
            }
        }
    }
}
