/*
 * Wraps one axis of a query result: its tuples, read-only, plus, for each member slot, the
 * cumulative count of levels up to that slot. The tuple resolver is built lazily over these
 * tuples, and it is sized by the depth array's length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Synetors.Olap.Data.Base
{
    public class ResultAxis : IResultAxis
    {
        TupleResolver _tupleResolver;

        public ResultAxis(IList<ITuple> tuples)
        {
            this.Tuples = new ReadOnlyCollection<ITuple>(tuples);
            this.MaxDepthAxis = CalculateMaxDepths();
        }

        public static ResultAxis Empty
        {

            get
            {
                return empty;
            }
        }
        public TupleResolver TupleResolver
        {
            get
            {
                if (_tupleResolver == null)
                {
                    _tupleResolver = new TupleResolver(this.Tuples.OfType<Tuple>(), MaxDepthAxis.Length);
                }

                return _tupleResolver;
            }
        }
        internal ReadOnlyCollection<IAreaItemViewModel> AxisAreaItems { get; private set; }

        private static ResultAxis empty = new ResultAxis(new List<ITuple> { Tuple.Empty });
        public ReadOnlyCollection<ITuple> Tuples { get; private set; }
        public int[] MaxDepthAxis { get;private set; }

        /// <summary>
        /// Members must be concrete Member instances, since each one gets a back-reference to its
        /// tuple.
        /// </summary>
        internal void SetMembersTuple()
        {
            foreach (ITuple tuple in this.Tuples)
            {
                foreach (IMember member in tuple.Members)
                    ((Member)member).Tuple = tuple;
            }
        }
        internal void SetAxisAreaItems(IList<IAreaItemViewModel> areaItems)
        {
            // Area items are kept only when their count equals the number of member slots;
            // otherwise the call has no effect.
            if (areaItems.Count == MaxDepthAxis.Length)
                this.AxisAreaItems = new ReadOnlyCollection<IAreaItemViewModel>(areaItems);
        }
        public int GetTupleIndex(ITuple tuple)
        {
            return this.TupleResolver.GetTupleIndex(tuple);
        }
        /// <summary>
        /// Each slot adds its deepest member level plus one to a running total, so deepest levels 2
        /// and 0 give [3, 4]. Every tuple must have as many members as the first, and with no
        /// tuples a single zero is returned.
        /// </summary>
        private int[] CalculateMaxDepths()
        {
            if (this.Tuples.Count < 1)
                return new int[1];
            int membersCount = this.Tuples[0].Members.Count;

            int[] maxDepths = new int[membersCount];
            int previousLevelMaxDepth = 0;
            for (int i = 0; i < membersCount; i++)
            {
                int index = i;
                int currentLevelMaxDepth = (from tuple in Tuples select tuple.Members[index]).Max(m => m.LevelDepth) + 1;
                maxDepths[i] = previousLevelMaxDepth + (currentLevelMaxDepth);
                previousLevelMaxDepth = maxDepths[i];
            }

            return maxDepths;
        }
    }
}
