/*
 * Keeps a keyed collection of legend value entries for one series, holding each entry twice: in an
 * ordered list that fixes display order and in a dictionary keyed by value type for lookup.
 * Readers query the dictionary and get null or NaN when a type is absent. Writers go through
 * SetSeriesValue or SetSeriesValueInfo, which route through EnsureRemoved and EnsureInserted so
 * both structures change together. Order comes from each entry's Index: assigning the whole list
 * renumbers entries by position, and an insert either appends with the next free index or re-sorts
 * the list by Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Charts
{
    [System.Runtime.CompilerServices.WpfIgnoreWidgetAttribute]
    [System.Runtime.CompilerServices.WidgetAttribute()]
    public class DataLegendSeriesContext
    {
        #region Members

        /// <summary>
        /// Lookup by value type; it holds at most one entry per type, the last one written.
        /// </summary>
        Dictionary<DataLegendSeriesValueType, DataLegendSeriesValueInfo> _seriesDetailsMap = new Dictionary<DataLegendSeriesValueType, DataLegendSeriesValueInfo>();
        /// <summary>
        /// Ordered entries; GetSeriesValues reads values in this order.
        /// </summary>
        List<DataLegendSeriesValueInfo> _internalSeriesDetails;

        #endregion //Members

        #region Constructor

        public DataLegendSeriesContext()
        {
            // Going through the setter also clears the map, so both structures start empty.
            this.InternalSeriesDetails = new List<DataLegendSeriesValueInfo>();
        }

        #endregion //Constructor

        #region InternalSeriesDetails

        internal List<DataLegendSeriesValueInfo> InternalSeriesDetails
        {
            get
            {
                return this._internalSeriesDetails;
            }
            set
            {
                this._internalSeriesDetails = value;

                // add to map again
                this._seriesDetailsMap.Clear();
                // Renumbers each entry to its list position, overwriting any earlier Index; if two
                // entries share a ValueType, the map keeps the later one while the list keeps
                // both.
                for (int i = 0; i < this._internalSeriesDetails.Count; i++)
                {
                    this._internalSeriesDetails[i].Index = i;
                    this._seriesDetailsMap[this._internalSeriesDetails[i].ValueType] = this._internalSeriesDetails[i];
                }
            }
        }

        #endregion //InternalSeriesDetails

        #region GetSeriesValueInfo

        public DataLegendSeriesValueInfo GetSeriesValueInfo(DataLegendSeriesValueType type)
        {
            // Returns null rather than throwing when the type has no entry.
            if (this._seriesDetailsMap.ContainsKey(type))
                return this._seriesDetailsMap[type];

            return null;
        }

        #endregion // GetSeriesValueInfo

        #region GetSeriesValue

        public double GetSeriesValue(DataLegendSeriesValueType type)
        {
            if (this._seriesDetailsMap.ContainsKey(type))
                return this._seriesDetailsMap[type].Value;

            // NaN marks a missing type; it compares unequal to everything, itself included, so a
            // check needs double.IsNaN.
            return double.NaN;
        }

        #endregion // GetSeriesValue

        #region SetSeriesValue

        public void SetSeriesValue(DataLegendSeriesValueType type, double value)
        {
            DataLegendSeriesValueInfo info = null;

            // An unknown type gets a fresh entry inserted first; an existing entry is updated in
            // place and keeps its position.
            if (!this._seriesDetailsMap.ContainsKey(type))
            {
                info = new DataLegendSeriesValueInfo();
                info.ValueType = type;
                this.EnsureInserted(info);
            }
            else
            {
                info = this._seriesDetailsMap[type];
            }

            info.Value = value;
        }

        #endregion // SetSeriesValue

        #region SetSeriesValueInfo

        public void SetSeriesValueInfo(DataLegendSeriesValueType type, DataLegendSeriesValueInfo valueInfo)
        {
            DataLegendSeriesValueInfo info = valueInfo;

            // Drops the old entry from both list and map so the new object takes the type's place
            // instead of sitting beside it.
            if (this._seriesDetailsMap.ContainsKey(type))
            {
                // remove the old one to mimic replacement.
                this.EnsureRemoved(type);
            }

            // The passed object's ValueType is overwritten to match the key, and its current Index
            // decides where it lands in the list.
            info.ValueType = type;
            this.EnsureInserted(info);
        }

        #endregion // SetSeriesValueInfo

        #region EnsureRemoved

        private void EnsureRemoved(DataLegendSeriesValueType valueType)
        {
            if (this._seriesDetailsMap.ContainsKey(valueType))
            {
                DataLegendSeriesValueInfo valueInfo = this._seriesDetailsMap[valueType];
                this.InternalSeriesDetails.Remove(valueInfo);
                this._seriesDetailsMap.Remove(valueType);
            }
        }

        #endregion // EnsureRemoved

        #region EnsureInserted

        private void EnsureInserted(DataLegendSeriesValueInfo info)
        {
            bool isNew = false;
            // Only an entry whose Index is -1 counts as new and gets the next free index; it is
            // appended, which already keeps the list ordered.
            if (info.Index == -1)
            {
                isNew = true;
                info.Index = this.GetNextIndex();
            }

            this._seriesDetailsMap[info.ValueType] = info;
            this.InternalSeriesDetails.Add(info);

            // An entry that already carries an Index is sorted back into place by ascending Index;
            // List.Sort is not stable, so entries with equal Index may swap places.
            if (!isNew) // we moved it so SORT
            {
                this.InternalSeriesDetails.Sort(delegate(DataLegendSeriesValueInfo o1, DataLegendSeriesValueInfo o2)
                {
                    return o1.Index - o2.Index;
                });
            }
        }

        #endregion // EnsureInserted

        #region GetNextIndex

        private int GetNextIndex()
        {
            // Starting at -1 makes an empty list yield 0; indices 0, 2 and 5 yield 6, so gaps are
            // never refilled.
            int next = -1;
            for (int i = 0; i < this.InternalSeriesDetails.Count; i++)
            {
                next = Math.Max(next, this.InternalSeriesDetails[i].Index);            
            }
            return next + 1;
        }

        #endregion // GetNextIndex

        #region GetSeriesValues

        public double[] GetSeriesValues()
        {
            List<double> values = new List<double>();
            // Copies values in list order, one per entry.
            foreach (DataLegendSeriesValueInfo info in this.InternalSeriesDetails)
            {
                values.Add(info.Value);
            }

            return values.ToArray();
        }

        #endregion // GetSeriesValues

        #region SeriesFamily

        public string SeriesFamily
        {
            get;
            // Only code in the same assembly can set the family name.
            internal set;
        }

        #endregion // SeriesFamily
    }
}
