/*
 * Collects, for the Summary value type, every value added plus the distinct labels and units seen
 * across series. Values keep duplicates; labels and units keep only their first occurrence, in
 * arrival order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Charts
{
    public class DataLegendSummaryColumn:DataLegendSeriesValueInfo
    {
        #region Members

        /// <summary>
        /// Ordered stores behind the array properties; each getter returns a new array copy.
        /// </summary>
        List<double> _seriesValues = new List<double>();
        List<string> _seriesLabels = new List<string>();
        List<string> _seriesUnits = new List<string>();

        /// <summary>
        /// The sets give constant-time duplicate checks, while the lists keep insertion order.
        /// </summary>
        HashSet<string> _labelSet = new HashSet<string>();
        HashSet<string> _unitsSet = new HashSet<string>();

        #endregion // Members

        #region Constructor

        public DataLegendSummaryColumn()
        {
            this.ValueType = DataLegendSeriesValueType.Summary;
        }

        #endregion // Constructor

        #region Properties

        public double[] SeriesValues
        {
            get
            {
                return this._seriesValues.ToArray();
            }
        }

        public void AddValue(double value)
        {
            this._seriesValues.Add(value);
        }

        public void AddLabel(string label)
        {
            // Adding "A", "B", "A" leaves SeriesLabels as ["A", "B"]; AddUnits works the same way.
            if (!this._labelSet.Contains(label))
            {
                this._labelSet.Add(label);
                this._seriesLabels.Add(label);
            }
        }

        public void AddUnits(string units)
        {
            if (!this._unitsSet.Contains(units))
            {
                this._unitsSet.Add(units);
                this._seriesUnits.Add(units);
            }
        }

        public string[] SeriesLabels
        {
            get
            {
                return this._seriesLabels.ToArray();
            }
        }

        public string[] SeriesUnits
        {
            get
            {
                return this._seriesUnits.ToArray();
            }
        }

        #endregion // Properties
    }
}
