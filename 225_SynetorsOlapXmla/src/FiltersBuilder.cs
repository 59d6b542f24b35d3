/*
 * Base for the builders that turn level filters into MDX set fragments. Callers register filters
 * through AddFilterExpression. It asks the subclass for a wrapper, records the hierarchy's index
 * in the row or column list and remembers the caller's slot for that filter. Each subclass's
 * CreateFilterParts later walks AllLevelFilters and uses TryGetHierarchyIndex, and where needed
 * GetBaseSetExpression, to build each fragment. AddFilterPart then places the fragment at the
 * remembered slot. The row and column lists come from the caller and are only read here.
 */
using System;
using System.Collections.Generic;
using Synetors.Olap.Data;
using System.Linq;
using System.Text;

namespace Synetors.Olap.Xmla
{
    internal abstract class FiltersBuilder
    {
        /// <summary>
        /// Maps a hierarchy to the index from ResolveHierarchyIndex; only the first filter
        /// registered for a hierarchy adds the entry.
        /// </summary>
        private IDictionary<IHierarchy, int> _hierarchyIndexes;
        /// <summary>
        /// Maps a filter's index in AllLevelFilters to the slot the caller gave it; AddFilterPart
        /// reads it back.
        /// </summary>
        private IDictionary<int, int> _filterPosition;

        public ISupportFilters SupportFilters { get; private set; }
        public IList<FilterExpressionWrapper> AllLevelFilters { get; private set; }
       
        public IList<IHierarchy> RowHierarhies { get; private set; }
        public IList<IHierarchy> ColumnHierarhies { get; private set; }
         

        protected FiltersBuilder(IList<IHierarchy> rowHierarchies,  IList<IHierarchy> columnHierarchies, ISupportFilters supportFilters)
        {
            _hierarchyIndexes = new Dictionary<IHierarchy, int>();
            _filterPosition = new Dictionary<int, int>();

            this.AllLevelFilters = new List<FilterExpressionWrapper>();
            this.RowHierarhies = rowHierarchies;
            this.ColumnHierarhies = columnHierarchies;
            this.SupportFilters = supportFilters;
        }

        /// <summary>
        /// True when a hierarchy with the same UniqueName is in the row or column list; matching is
        /// by name, not by object.
        /// </summary>
        public bool VerifyHierarchy(IHierarchy hierarchy)
        {
            return RowHierarhies.Where(h => h.UniqueName == hierarchy.UniqueName).Count() > 0 ||
                ColumnHierarhies.Where(h => h.UniqueName == hierarchy.UniqueName).Count() > 0;
        }

        /// <summary>
        /// Returns false and records nothing when the subclass declines the expressions by
        /// returning no wrapper.
        /// </summary>
        public virtual bool AddFilterExpression(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure, int levelFilterPosition)
        {

            FilterExpressionWrapper filterExpressionWrapper = CreateFilterWrapper(filterExpressions, level, measure);
            if (filterExpressionWrapper == null)
            {
                return false;
            }
            
            int index = ResolveHierarchyIndex(level.ParentHierarchy);
            if (_hierarchyIndexes.ContainsKey(level.ParentHierarchy) == false )
            {
                _hierarchyIndexes.Add(level.ParentHierarchy, index);
            }
            // Keyed by the count before the add, which is the index the new wrapper gets in
            // AllLevelFilters.
            _filterPosition[AllLevelFilters.Count] = levelFilterPosition;
            AllLevelFilters.Add(filterExpressionWrapper);
            return true;
        }

        public bool TryGetHierarchyIndex(IHierarchy hierarchy, out int index)
        {
            return _hierarchyIndexes.TryGetValue(hierarchy, out index);
        }

        /// <summary>
        /// Takes the larger of the two IndexOf results, so a hierarchy missing from one list gets
        /// its index in the other. Row index 2 with no column match gives max(2, -1) = 2; a
        /// hierarchy in neither list gives -1.
        /// </summary>
        protected int ResolveHierarchyIndex(IHierarchy hierarchy)
        {
            return Math.Max(RowHierarhies.IndexOf(hierarchy), ColumnHierarhies.IndexOf(hierarchy));
        }

        public abstract void CreateFilterParts(IList<IMdxElement> filterParts);
        protected abstract FilterExpressionWrapper CreateFilterWrapper(IEnumerable<IFilterExpression> filterExpression, ILevel level, IMeasure measure);

        protected abstract string GetLevelExpressionForHierarchy(FilterExpressionWrapper filterWrapper, IList<IHierarchy> hierarchies, int hierarchyIndex);

        /// <summary>
        /// Builds the set for one filter by cross-joining the level expressions of hierarchies 0
        /// through hierarchyIndex, adding one nested CrossJoin per extra hierarchy. With
        /// hierarchyIndex 2 and expressions E0, E1, E2 the result is CrossJoin(CrossJoin(E0, E1),
        /// E2), with each argument on its own line.
        /// </summary>
        protected string GetBaseSetExpression(IList<IHierarchy> hierarchies, int hierarchyIndex, FilterExpressionWrapper filterWrapper)
        {
            StringBuilder sb = new StringBuilder();
            IHierarchy hierarchy = hierarchies[0];
            string levelExpression = GetLevelExpressionForHierarchy(filterWrapper, hierarchies, 0);
            sb.Append(levelExpression);
            //go by all hierarchies
            //do not iterate if the first hierarchy in group is the same with the hierarchy in the filterWrapper
            if (filterWrapper.Level.ParentHierarchy != hierarchy)
            {
                for (int i = 1; i <= hierarchyIndex; i++)
                {
                    sb.Insert(0, "CrossJoin(");
                    // Position 10 is just past the 10-character "CrossJoin(" inserted above, so
                    // the line break lands right after the opening bracket.
                    sb.Insert(10, Environment.NewLine);
                    sb.Append(",");
                    sb.Append(Environment.NewLine);
                    hierarchy = hierarchies[i];
                    levelExpression = GetLevelExpressionForHierarchy(filterWrapper, hierarchies, i);
                    sb.Append(levelExpression);
                    sb.Append(")");
                }
            }
            return sb.ToString();
        }

        protected int GetLevelFilterPosition(int levelFilterIndex)
        {
            int position;
            if (_filterPosition.TryGetValue(levelFilterIndex, out position))
            {
                return position;
            }
            return -1;
        }
        
        /// <summary>
        /// Pads filterParts with nulls up to the slot so it can be assigned by index: with 1
        /// existing part and slot 3, nulls go to 1, 2 and 3, then slot 3 is set. A filter with no
        /// recorded slot gets -1 and adds nothing.
        /// </summary>
        protected void AddFilterPart(MdxConstantElement mdxElement, int filterIndex, IList<IMdxElement> filterParts)
        {
            int position = GetLevelFilterPosition(filterIndex);
            if (position > -1)
            {
                for (var i = filterParts.Count; i < position + 1; i++)
                {
                    filterParts.Add(null);
                }
                filterParts[position] = mdxElement;
            }
        } 

    }
}
