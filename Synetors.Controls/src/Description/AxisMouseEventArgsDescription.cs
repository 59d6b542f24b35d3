/*
 * Holds the values of an axis mouse event: an axis reference, the numeric and date forms of the
 * axis value, three positions, and a label with its context reference. Every setter stores the
 * value and calls MarkDirty with the property name, which is the key used in
 * AxisMouseEventArgsDescriptionMetadata. ClientName gives the camel-case name, such as axisRef for
 * AxisRef.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class AxisMouseEventArgsDescription : Description
        {
        /// <summary>
        /// Stores the axis as a reference string, typed as a DataRef in the metadata, rather than
        /// holding an axis object.
        /// </summary>
        private string _axisRef;
        [ClientName("axisRef")]
        public string AxisRef
        {
            get
            {
            return this._axisRef;
            }
            set
            {
                this._axisRef = value;
                this.MarkDirty("AxisRef");
            }
        }
        /// <summary>
        /// AxisValue and AxisDateValue are stored independently, and setting one does not update
        /// the other. AxisDateValue stays DateTime.MinValue unless it is assigned.
        /// </summary>
        private double _axisValue;
        [ClientName("axisValue")]
        public double AxisValue
        {
            get
            {
            return this._axisValue;
            }
            set
            {
                this._axisValue = value;
                this.MarkDirty("AxisValue");
            }
        }
        private DateTime _axisDateValue;
        [ClientName("axisDateValue")]
        public DateTime AxisDateValue
        {
            get
            {
            return this._axisDateValue;
            }
            set
            {
                this._axisDateValue = value;
                this.MarkDirty("AxisDateValue");
            }
        }
        /// <summary>
        /// The three PointDescription properties keep the reference they are given. If the same
        /// PointDescription is assigned to ChartPosition and WorldPosition, a change to it shows
        /// through both without calling MarkDirty.
        /// </summary>
        private PointDescription _chartPosition;
        [ClientName("chartPosition")]
        public PointDescription ChartPosition
        {
            get
            {
            return this._chartPosition;
            }
            set
            {
                this._chartPosition = value;
                this.MarkDirty("ChartPosition");
            }
        }
        private PointDescription _plotAreaPosition;
        [ClientName("plotAreaPosition")]
        public PointDescription PlotAreaPosition
        {
            get
            {
            return this._plotAreaPosition;
            }
            set
            {
                this._plotAreaPosition = value;
                this.MarkDirty("PlotAreaPosition");
            }
        }
        private PointDescription _worldPosition;
        [ClientName("worldPosition")]
        public PointDescription WorldPosition
        {
            get
            {
            return this._worldPosition;
            }
            set
            {
                this._worldPosition = value;
                this.MarkDirty("WorldPosition");
            }
        }
        private string _label;
        [ClientName("label")]
        public string Label
        {
            get
            {
            return this._label;
            }
            set
            {
                this._label = value;
                this.MarkDirty("Label");
            }
        }
        /// <summary>
        /// Holds a DataRef string for the label's context. Label and LabelContextRef are set
        /// separately, and neither setter touches the other.
        /// </summary>
        private string _labelContextRef;
        [ClientName("labelContextRef")]
        public string LabelContextRef
        {
            get
            {
            return this._labelContextRef;
            }
            set
            {
                this._labelContextRef = value;
                this.MarkDirty("LabelContextRef");
            }
        }
        public virtual string Type
            {
            get { return "AxisMouseEventArgs"; }
            }
        }
}
