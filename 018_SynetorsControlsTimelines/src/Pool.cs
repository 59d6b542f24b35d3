/*
 * Caches EventEntry objects for each TimelineSeries and data item, and tracks which items the
 * series layout and the preview axis each used in the current pass. AddSeriesEntry and
 * AddPreviewAxisEntry both store into the shared ActiveEntries map, and each marks the item in its
 * own used list; GetEntry later finds an entry again by series and item. RemoveUnused rebuilds
 * ActiveEntries from the series named in either used map, so it must run after a pass has marked
 * its items and before the used lists are cleared. RemoveEntry drops one item from all three maps
 * and removes any series left empty.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Timelines
{
    internal class Pool
    {
        #region Private Members

        /// <summary>
        /// Items the series layout marked as used, for each series; RemoveUnused keeps only series
        /// that appear here or in the preview map.
        /// </summary>
        private Dictionary<TimelineSeries, List<object>> _usedSeriesItems;
        /// <summary>
        /// Items the preview axis marked as used, for each series; it is kept apart from the series
        /// list so each side's marks can be cleared on their own.
        /// </summary>
        private Dictionary<TimelineSeries, List<object>> _usedPreviewAxisItems;
        /// <summary>
        /// Shared cache keyed by series, then by item; both Add methods write here, and
        /// RemoveUnused replaces the whole map.
        /// </summary>
        private Dictionary<TimelineSeries, Dictionary<object, EventEntry>> _activeEntries;

        #endregion // Private Members

        #region Constructors
        //Default Constructor
        public Pool()
        {
            this.ActiveEntries = new Dictionary<TimelineSeries, Dictionary<object, EventEntry>>();
            this.UsedSeriesItems = new Dictionary<TimelineSeries, List<object>>();
            this.UsedPreviewAxisItems = new Dictionary<TimelineSeries, List<object>>();
        }
        #endregion // Constructors

        #region Properties

        private Dictionary<TimelineSeries, List<object>> UsedSeriesItems
        {
            get { return this._usedSeriesItems; }
            set { this._usedSeriesItems = value; }
        }

        private Dictionary<TimelineSeries, List<object>> UsedPreviewAxisItems
        {
            get { return this._usedPreviewAxisItems; }
            set { this._usedPreviewAxisItems = value; }
        }

        private Dictionary<TimelineSeries, Dictionary<object, EventEntry>> ActiveEntries
        {
            get { return this._activeEntries; }
            set { this._activeEntries = value; }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Returns the cached entry, or null when either the series or the item has no entry; both
        /// lookups use the same keys the Add methods stored.
        /// </summary>
        public EventEntry GetEntry(TimelineSeries series, object item)
        {
            if (this.ActiveEntries.ContainsKey(series))
            {
                Dictionary<object, EventEntry> entriesForSeries = this.ActiveEntries[series];
                if (entriesForSeries.ContainsKey(item))
                    return entriesForSeries[item];
            }
            return null;
        }


        public void AddSeriesEntry(TimelineSeries series, object item, EventEntry entry)
        {
            Dictionary<object, EventEntry> entriesForSeries;
            if (this.ActiveEntries.ContainsKey(series))
                entriesForSeries = this.ActiveEntries[series];
            else
            {
                entriesForSeries = new Dictionary<object, EventEntry>();
                this.ActiveEntries.Add(series, entriesForSeries);
            }

            // For a duplicate item the first entry stays and the passed entry is ignored, so
            // replacing an entry needs RemoveEntry first.
            if (!entriesForSeries.ContainsKey(item))
                entriesForSeries.Add(item, entry);


            List<object> usedItemsList;
            if (this.UsedSeriesItems.ContainsKey(series))
                usedItemsList = this.UsedSeriesItems[series];
            else
            {
                usedItemsList = new List<object>();
                this.UsedSeriesItems.Add(series, usedItemsList);
            }

            // The Contains check keeps each item listed once, at the cost of a linear scan of the
            // list.
            if (!usedItemsList.Contains(item))
                usedItemsList.Add(item);


        }

        /// <summary>
        /// Uses the same storage as AddSeriesEntry but marks the item in the preview list, so an
        /// item added from both sides shares one entry and is kept if either side used it.
        /// </summary>
        public void AddPreviewAxisEntry(TimelineSeries series, object item, EventEntry entry)
        {
            Dictionary<object, EventEntry> entriesForSeries;
            if (this.ActiveEntries.ContainsKey(series))
                entriesForSeries = this.ActiveEntries[series];
            else
            {
                entriesForSeries = new Dictionary<object, EventEntry>();
                this.ActiveEntries.Add(series, entriesForSeries);
            }

            if (!entriesForSeries.ContainsKey(item))
                entriesForSeries.Add(item, entry);

            List<object> usedItemsList;
            if (this.UsedPreviewAxisItems.ContainsKey(series))
                usedItemsList = this.UsedPreviewAxisItems[series];
            else
            {
                usedItemsList = new List<object>();
                this.UsedPreviewAxisItems.Add(series, usedItemsList);
            }

            if (!usedItemsList.Contains(item))
                usedItemsList.Add(item);

        }

        /// <summary>
        /// Removes the item from the cache and from both used lists; a series whose map or list
        /// becomes empty is removed, so RemoveUnused no longer visits it.
        /// </summary>
        public void RemoveEntry(TimelineSeries series, object item)
        {
            if (this.ActiveEntries.ContainsKey(series))
            {
                Dictionary<object, EventEntry> entriesForSeries = this.ActiveEntries[series];
                if (entriesForSeries.ContainsKey(item))
                    entriesForSeries.Remove(item);

                if (entriesForSeries.Count == 0)
                    this.ActiveEntries.Remove(series);
            }

            if (this.UsedSeriesItems.ContainsKey(series))
            {
                List<object> itemsList = this.UsedSeriesItems[series];
                if (itemsList.Contains(item))
                    itemsList.Remove(item);

                if (itemsList.Count == 0)
                    this.UsedSeriesItems.Remove(series);
            }

            if (this.UsedPreviewAxisItems.ContainsKey(series))
            {
                List<object> itemsList = this.UsedPreviewAxisItems[series];
                if (itemsList.Contains(item))
                    itemsList.Remove(item);

                if (itemsList.Count == 0)
                    this.UsedPreviewAxisItems.Remove(series);
            }
        }

        /// <summary>
        /// Clears only the layout's used marks; cached entries stay until RemoveUnused rebuilds the
        /// cache.
        /// </summary>
        public void ClearUsedSeriesItems()
        {
            this.UsedSeriesItems.Clear();
        }

        public void ClearUsedPreviewAxisitems()
        {
            this.UsedPreviewAxisItems.Clear();
        }

        /// <summary>
        /// Builds a new cache in which each series present in either used map keeps a copy of all
        /// its active entries, and every other series is dropped. Example: if series A was used by
        /// the layout, B only by the preview axis and C by neither, the result holds copies of A's
        /// and B's maps and C is gone.
        /// </summary>
        public void RemoveUnused()
        {
            Dictionary<TimelineSeries, Dictionary<object, EventEntry>> entriesToKeep = 
                new Dictionary<TimelineSeries, Dictionary<object, EventEntry>>();

            //Add any Series Layout using Items
            foreach (TimelineSeries current in this.UsedSeriesItems.Keys)
            {
                // Copying the inner map keeps the new cache apart from the old one being
                // discarded; this indexer requires the series to still be in ActiveEntries.
                Dictionary<object, EventEntry> entries = new Dictionary<object, EventEntry>(this.ActiveEntries[current]);
                entriesToKeep.Add(current, entries);
            }

            //Now run Preview Axis Items and update the collection
            foreach (TimelineSeries xSeries in this.UsedPreviewAxisItems.Keys)
            {
                Dictionary<object, EventEntry> entriesForSeries = this.ActiveEntries[xSeries];

                if (!entriesToKeep.ContainsKey(xSeries))
                {
                    Dictionary<object, EventEntry> moreEntries = new Dictionary<object, EventEntry>(entriesForSeries);
                    entriesToKeep.Add(xSeries, moreEntries);
                }
                else
                {
                    // A series used by both sides already holds a full copy, so only preview items
                    // that are not yet present get added.
                    Dictionary<object, EventEntry> existingEntries = entriesToKeep[xSeries];
                    foreach (object item in this.UsedPreviewAxisItems[xSeries])
                    {
                        if (!existingEntries.ContainsKey(item))
                            existingEntries.Add(item, entriesForSeries[item]);
                    }
                }
            }

            // Swapping the reference replaces the whole cache in one step.
            this.ActiveEntries = entriesToKeep;
        }


        public void ClearActiveEntries(TimelineSeries series)
        {
            if (this.ActiveEntries.ContainsKey(series))
            {
                Dictionary<object, EventEntry> entriesForSeries = this.ActiveEntries[series];
            }
        }

        /// <summary>
        /// Clears both used maps but leaves ActiveEntries intact, so GetEntry still finds cached
        /// entries afterwards.
        /// </summary>
        public void Clear()
        {
            this.UsedSeriesItems.Clear();
            this.UsedPreviewAxisItems.Clear();
        }

        #endregion // Methods
    }
}
