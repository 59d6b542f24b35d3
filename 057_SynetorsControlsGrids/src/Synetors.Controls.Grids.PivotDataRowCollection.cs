/*
 * Exposes the rows of the layout's current result as a list that fills itself on demand. The count
 * comes from the result's row-axis tuples. Each row is created on first access with its index and
 * tuple, then stored, so later reads return the same instance.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;


namespace Synetors.Controls.Grids
{
    #region PivotRowCollection

    public class PivotDataRowCollection : CollectionBase<PivotDataRow>
    {
        private readonly PivotGridLayout _owner;

        public PivotDataRowCollection(PivotGridLayout owner)
        {
            _owner = owner;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// An empty slot gets a new row carrying the index and, when a result exists, the matching
        /// row tuple; AddItemSilently then stores it at that position.
        /// </summary>
        protected override PivotDataRow GetItem(int index)
        {
            var row = base.GetItem(index);
            if (row == null)
            {
                var newRow = new PivotDataRow(_owner) { Index = index };
                if (_owner.Result != null)
                {
                    newRow.Tuple = _owner.Result.RowAxis.Tuples[index];
                }
                AddItemSilently(index, newRow);
                return newRow;
            }
            return row;
        }

        /// <summary>
        /// Returns zero when there is no result or no row axis, so no rows are created.
        /// </summary>
        protected override int GetCount()
        {
            if (_owner.Result == null || _owner.Result.RowAxis == null)
            {
                return 0;
            }
            return _owner.Result.RowAxis.Tuples.Count;
        }
    }

    #endregion
}
