/*
 * Holds a set of column names flagged as dates and a positional list of nested caches of the same
 * kind.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    internal class DateColumnCache
    {
        private HashSet<string> _columns = new HashSet<string>();
        private List<DateColumnCache> _indexedCaches = new List<DateColumnCache>();

        /// <summary>
        /// Insert shifts later caches: with caches at 0 and 1, index 1 puts the new one at 1 and
        /// moves the old one to 2.
        /// </summary>
        public DateColumnCache AddIndexedCache(int index)
        {
            _indexedCaches.Insert(index, new DateColumnCache());
            return _indexedCaches[index];
        }

        public DateColumnCache GetIndexedCache(int index)
        {
            return _indexedCaches[index];
        }

        public void AddDateColumn(string columnName)
        {
            _columns.Add(columnName);
        }

        public bool IsDateColumn(string columnName)
        {
            return _columns.Contains(columnName);
        }
    }
}
