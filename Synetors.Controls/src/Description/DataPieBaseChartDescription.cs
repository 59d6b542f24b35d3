/*
 * Holds the settings of a data pie chart as plain values that a description context can carry.
 * Each public property keeps one value in its own backing field, and every setter stores the value
 * and then calls MarkDirty with the property's own name. ClientName attributes give the camel-case
 * name for each setting. DataPieBaseChartDescriptionMetadata registers a descriptor string under
 * each property name, so the property names here and the metadata keys line up one to one. The
 * class is abstract and reports the type name "DataPieBaseChart", and no getter or setter
 * validates, converts or compares values.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Abstract, so it is never built directly. DataPieBaseChartDescriptionMetadata registers
    /// "DataPieBaseChart" without a description constructor. DataPieChartDescriptionMetadata
    /// registers one that builds the derived DataPieChartDescription.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public abstract class @DataPieBaseChartDescription : @RadialBaseChartDescription {
        /// <summary>
        /// Matches the key that DataPieBaseChartDescriptionMetadata.Register passes to
        /// context.Register. DataPieChartDescription overrides it with "DataPieChart", which is the
        /// key of its own table and constructor.
        /// </summary>
        public override String Type {
            get {
                return "DataPieBaseChart";
            }
        }

        /// <summary>
        /// Null until set, like every String field in this class. The setter stores whatever string
        /// it is given, and MarkDirty runs even when the new value equals the old one.
        /// </summary>
        private String _sliceLabelFormat;
        [ClientName("sliceLabelFormat")]
        public String SliceLabelFormat {
            get {
                return this._sliceLabelFormat;
            }
            set {
                // The field is written before MarkDirty runs, so the getter already returns the
                // new value by the time MarkDirty is called. Every setter in this class keeps this
                // same order.
                this._sliceLabelFormat = value;
                this.MarkDirty("SliceLabelFormat");
            }
        }
        /// <summary>
        /// The setter keeps the caller's array reference rather than a copy. Changing elements of
        /// that array in place goes through no setter and calls no MarkDirty, so assign a new array
        /// to have a change marked.
        /// </summary>
        private FormatSpecifierDescription[] _sliceLabelFormatSpecifiers;
        [ClientName("sliceLabelFormatSpecifiers")]
        public FormatSpecifierDescription[] SliceLabelFormatSpecifiers {
            get {
                return this._sliceLabelFormatSpecifiers;
            }
            set {
                this._sliceLabelFormatSpecifiers = value;
                this.MarkDirty("SliceLabelFormatSpecifiers");
            }
        }

        private String _legendSliceLabelFormat;
        [ClientName("legendSliceLabelFormat")]
        public String LegendSliceLabelFormat {
            get {
                return this._legendSliceLabelFormat;
            }
            set {
                this._legendSliceLabelFormat = value;
                this.MarkDirty("LegendSliceLabelFormat");
            }
        }
        private FormatSpecifierDescription[] _legendSliceLabelFormatSpecifiers;
        [ClientName("legendSliceLabelFormatSpecifiers")]
        public FormatSpecifierDescription[] LegendSliceLabelFormatSpecifiers {
            get {
                return this._legendSliceLabelFormatSpecifiers;
            }
            set {
                this._legendSliceLabelFormatSpecifiers = value;
                this.MarkDirty("LegendSliceLabelFormatSpecifiers");
            }
        }

        /// <summary>
        /// The "others" format pair is stored apart from the ordinary slice format pair. Setting
        /// one pair leaves the other null until it is assigned too.
        /// </summary>
        private String _othersSliceLabelFormat;
        [ClientName("othersSliceLabelFormat")]
        public String OthersSliceLabelFormat {
            get {
                return this._othersSliceLabelFormat;
            }
            set {
                this._othersSliceLabelFormat = value;
                this.MarkDirty("OthersSliceLabelFormat");
            }
        }
        private FormatSpecifierDescription[] _othersSliceLabelFormatSpecifiers;
        [ClientName("othersSliceLabelFormatSpecifiers")]
        public FormatSpecifierDescription[] OthersSliceLabelFormatSpecifiers {
            get {
                return this._othersSliceLabelFormatSpecifiers;
            }
            set {
                this._othersSliceLabelFormatSpecifiers = value;
                this.MarkDirty("OthersSliceLabelFormatSpecifiers");
            }
        }

        private String _legendOthersSliceLabelFormat;
        [ClientName("legendOthersSliceLabelFormat")]
        public String LegendOthersSliceLabelFormat {
            get {
                return this._legendOthersSliceLabelFormat;
            }
            set {
                this._legendOthersSliceLabelFormat = value;
                this.MarkDirty("LegendOthersSliceLabelFormat");
            }
        }
        private FormatSpecifierDescription[] _legendOthersSliceLabelFormatSpecifiers;
        [ClientName("legendOthersSliceLabelFormatSpecifiers")]
        public FormatSpecifierDescription[] LegendOthersSliceLabelFormatSpecifiers {
            get {
                return this._legendOthersSliceLabelFormatSpecifiers;
            }
            set {
                this._legendOthersSliceLabelFormatSpecifiers = value;
                this.MarkDirty("LegendOthersSliceLabelFormatSpecifiers");
            }
        }

        /// <summary>
        /// Double fields default to 0 when never set. The setter accepts any double, including
        /// negative values or NaN, with no range check.
        /// </summary>
        private Double _innerExtent;
        [ClientName("innerExtent")]
        public Double InnerExtent {
            get {
                return this._innerExtent;
            }
            set {
                this._innerExtent = value;
                this.MarkDirty("InnerExtent");
            }
        }

        /// <summary>
        /// Kept as a string rather than an enum. The metadata lists the names for it under
        /// "SweepDirection@names", but this setter does not compare the value against that list.
        /// </summary>
        private String _sweepDirection;
        [ClientName("sweepDirection")]
        public String SweepDirection {
            get {
                return this._sweepDirection;
            }
            set {
                this._sweepDirection = value;
                this.MarkDirty("SweepDirection");
            }
        }

        /// <summary>
        /// The metadata lists eight names for this setting under "SliceLabelPositionMode@names".
        /// Any other string is still stored and marked as given.
        /// </summary>
        private String _sliceLabelPositionMode;
        [ClientName("sliceLabelPositionMode")]
        public String SliceLabelPositionMode {
            get {
                return this._sliceLabelPositionMode;
            }
            set {
                this._sliceLabelPositionMode = value;
                this.MarkDirty("SliceLabelPositionMode");
            }
        }

        /// <summary>
        /// Described as "Brush" in the metadata but held here as a string. The light and dark label
        /// colors are two independent settings, and nothing in this class chooses between them.
        /// </summary>
        private String _lightSliceLabelColor;
        [ClientName("lightSliceLabelColor")]
        public String LightSliceLabelColor {
            get {
                return this._lightSliceLabelColor;
            }
            set {
                this._lightSliceLabelColor = value;
                this.MarkDirty("LightSliceLabelColor");
            }
        }

        private String _darkSliceLabelColor;
        [ClientName("darkSliceLabelColor")]
        public String DarkSliceLabelColor {
            get {
                return this._darkSliceLabelColor;
            }
            set {
                this._darkSliceLabelColor = value;
                this.MarkDirty("DarkSliceLabelColor");
            }
        }

        /// <summary>
        /// The value, legend label and label member paths are three separate strings. They are
        /// stored as given, with no check on their content and no link between them.
        /// </summary>
        private String _valueMemberPath;
        [ClientName("valueMemberPath")]
        public String ValueMemberPath {
            get {
                return this._valueMemberPath;
            }
            set {
                this._valueMemberPath = value;
                this.MarkDirty("ValueMemberPath");
            }
        }

        private String _legendLabelMemberPath;
        [ClientName("legendLabelMemberPath")]
        public String LegendLabelMemberPath {
            get {
                return this._legendLabelMemberPath;
            }
            set {
                this._legendLabelMemberPath = value;
                this.MarkDirty("LegendLabelMemberPath");
            }
        }

        /// <summary>
        /// The metadata lists three names for this mode under "LegendEmptyValuesMode@names". The
        /// setter does not check the value against them.
        /// </summary>
        private String _legendEmptyValuesMode;
        [ClientName("legendEmptyValuesMode")]
        public String LegendEmptyValuesMode {
            get {
                return this._legendEmptyValuesMode;
            }
            set {
                this._legendEmptyValuesMode = value;
                this.MarkDirty("LegendEmptyValuesMode");
            }
        }

        /// <summary>
        /// The metadata lists Number and Percent for this type. OthersCategoryThreshold is a
        /// separate double with no link to it here, so changing one never alters the other.
        /// </summary>
        private String _othersCategoryType;
        [ClientName("othersCategoryType")]
        public String OthersCategoryType {
            get {
                return this._othersCategoryType;
            }
            set {
                this._othersCategoryType = value;
                this.MarkDirty("OthersCategoryType");
            }
        }

        /// <summary>
        /// Defaults to 0 when never set. The setter applies no bounds, whichever OthersCategoryType
        /// is chosen.
        /// </summary>
        private Double _othersCategoryThreshold;
        [ClientName("othersCategoryThreshold")]
        public Double OthersCategoryThreshold {
            get {
                return this._othersCategoryThreshold;
            }
            set {
                this._othersCategoryThreshold = value;
                this.MarkDirty("OthersCategoryThreshold");
            }
        }

        private String _othersCategoryText;
        [ClientName("othersCategoryText")]
        public String OthersCategoryText {
            get {
                return this._othersCategoryText;
            }
            set {
                this._othersCategoryText = value;
                this.MarkDirty("OthersCategoryText");
            }
        }

        /// <summary>
        /// The brush and outline are strings here and are described as "Brush" in the metadata.
        /// Setting one leaves the other untouched.
        /// </summary>
        private String _othersCategoryBrush;
        [ClientName("othersCategoryBrush")]
        public String OthersCategoryBrush {
            get {
                return this._othersCategoryBrush;
            }
            set {
                this._othersCategoryBrush = value;
                this.MarkDirty("OthersCategoryBrush");
            }
        }

        private String _othersCategoryOutline;
        [ClientName("othersCategoryOutline")]
        public String OthersCategoryOutline {
            get {
                return this._othersCategoryOutline;
            }
            set {
                this._othersCategoryOutline = value;
                this.MarkDirty("OthersCategoryOutline");
            }
        }

        private String _labelMemberPath;
        [ClientName("labelMemberPath")]
        public String LabelMemberPath {
            get {
                return this._labelMemberPath;
            }
            set {
                this._labelMemberPath = value;
                this.MarkDirty("LabelMemberPath");
            }
        }

        /// <summary>
        /// Boolean fields default to false when never set. The setter calls MarkDirty even when the
        /// flag is already false.
        /// </summary>
        private Boolean _valueAxisFavorLabellingScaleEnd;
        [ClientName("valueAxisFavorLabellingScaleEnd")]
        public Boolean ValueAxisFavorLabellingScaleEnd {
            get {
                return this._valueAxisFavorLabellingScaleEnd;
            }
            set {
                this._valueAxisFavorLabellingScaleEnd = value;
                this.MarkDirty("ValueAxisFavorLabellingScaleEnd");
            }
        }

        /// <summary>
        /// The metadata lists five names for this mode under "ValueAxisAutoRangeBufferMode@names".
        /// </summary>
        private String _valueAxisAutoRangeBufferMode;
        [ClientName("valueAxisAutoRangeBufferMode")]
        public String ValueAxisAutoRangeBufferMode {
            get {
                return this._valueAxisAutoRangeBufferMode;
            }
            set {
                this._valueAxisAutoRangeBufferMode = value;
                this.MarkDirty("ValueAxisAutoRangeBufferMode");
            }
        }

        /// <summary>
        /// The major and minor angle axis intervals are independent doubles. Nothing here requires
        /// the minor interval to be smaller than the major one.
        /// </summary>
        private Double _angleAxisInterval;
        [ClientName("angleAxisInterval")]
        public Double AngleAxisInterval {
            get {
                return this._angleAxisInterval;
            }
            set {
                this._angleAxisInterval = value;
                this.MarkDirty("AngleAxisInterval");
            }
        }

        private Double _angleAxisMinorInterval;
        [ClientName("angleAxisMinorInterval")]
        public Double AngleAxisMinorInterval {
            get {
                return this._angleAxisMinorInterval;
            }
            set {
                this._angleAxisMinorInterval = value;
                this.MarkDirty("AngleAxisMinorInterval");
            }
        }

        private Double _valueAxisInterval;
        [ClientName("valueAxisInterval")]
        public Double ValueAxisInterval {
            get {
                return this._valueAxisInterval;
            }
            set {
                this._valueAxisInterval = value;
                this.MarkDirty("ValueAxisInterval");
            }
        }

        /// <summary>
        /// This flag and ValueAxisLogarithmBase are separate fields. Turning the flag on does not
        /// give the base a value.
        /// </summary>
        private Boolean _valueAxisIsLogarithmic;
        [ClientName("valueAxisIsLogarithmic")]
        public Boolean ValueAxisIsLogarithmic {
            get {
                return this._valueAxisIsLogarithmic;
            }
            set {
                this._valueAxisIsLogarithmic = value;
                this.MarkDirty("ValueAxisIsLogarithmic");
            }
        }

        /// <summary>
        /// An Int32 that stays 0 until set. No check rejects 0, 1 or negative bases.
        /// </summary>
        private Int32 _valueAxisLogarithmBase;
        [ClientName("valueAxisLogarithmBase")]
        public Int32 ValueAxisLogarithmBase {
            get {
                return this._valueAxisLogarithmBase;
            }
            set {
                this._valueAxisLogarithmBase = value;
                this.MarkDirty("ValueAxisLogarithmBase");
            }
        }

        /// <summary>
        /// The minimum and maximum are independent fields. For example, setting
        /// ValueAxisMinimumValue to 10 and ValueAxisMaximumValue to 5 stores both as given, with no
        /// swap or rejection.
        /// </summary>
        private Double _valueAxisMinimumValue;
        [ClientName("valueAxisMinimumValue")]
        public Double ValueAxisMinimumValue {
            get {
                return this._valueAxisMinimumValue;
            }
            set {
                this._valueAxisMinimumValue = value;
                this.MarkDirty("ValueAxisMinimumValue");
            }
        }

        private Double _valueAxisMaximumValue;
        [ClientName("valueAxisMaximumValue")]
        public Double ValueAxisMaximumValue {
            get {
                return this._valueAxisMaximumValue;
            }
            set {
                this._valueAxisMaximumValue = value;
                this.MarkDirty("ValueAxisMaximumValue");
            }
        }

        private Double _valueAxisMinorInterval;
        [ClientName("valueAxisMinorInterval")]
        public Double ValueAxisMinorInterval {
            get {
                return this._valueAxisMinorInterval;
            }
            set {
                this._valueAxisMinorInterval = value;
                this.MarkDirty("ValueAxisMinorInterval");
            }
        }

        private Double _radiusExtent;
        [ClientName("radiusExtent")]
        public Double RadiusExtent {
            get {
                return this._radiusExtent;
            }
            set {
                this._radiusExtent = value;
                this.MarkDirty("RadiusExtent");
            }
        }

        /// <summary>
        /// Stored unchanged, with no wrapping into a fixed range. A value of 450 stays 450.
        /// </summary>
        private Double _startAngle;
        [ClientName("startAngle")]
        public Double StartAngle {
            get {
                return this._startAngle;
            }
            set {
                this._startAngle = value;
                this.MarkDirty("StartAngle");
            }
        }

        /// <summary>
        /// The separator is stored as given.
        /// </summary>
        private String _sliceLabelContentSeparator;
        [ClientName("sliceLabelContentSeparator")]
        public String SliceLabelContentSeparator {
            get {
                return this._sliceLabelContentSeparator;
            }
            set {
                this._sliceLabelContentSeparator = value;
                this.MarkDirty("SliceLabelContentSeparator");
            }
        }

        /// <summary>
        /// SliceLabelContentMode and LegendSliceLabelContentMode are two separate strings. The
        /// metadata gives each the same list of nine names.
        /// </summary>
        private String _sliceLabelContentMode;
        [ClientName("sliceLabelContentMode")]
        public String SliceLabelContentMode {
            get {
                return this._sliceLabelContentMode;
            }
            set {
                this._sliceLabelContentMode = value;
                this.MarkDirty("SliceLabelContentMode");
            }
        }

        private String _legendSliceLabelContentMode;
        [ClientName("legendSliceLabelContentMode")]
        public String LegendSliceLabelContentMode {
            get {
                return this._legendSliceLabelContentMode;
            }
            set {
                this._legendSliceLabelContentMode = value;
                this.MarkDirty("LegendSliceLabelContentMode");
            }
        }

        /// <summary>
        /// RadiusX and RadiusY are set independently. Setting one does not change the other.
        /// </summary>
        private Double _radiusX;
        [ClientName("radiusX")]
        public Double RadiusX {
            get {
                return this._radiusX;
            }
            set {
                this._radiusX = value;
                this.MarkDirty("RadiusX");
            }
        }

        private Double _radiusY;
        [ClientName("radiusY")]
        public Double RadiusY {
            get {
                return this._radiusY;
            }
            set {
                this._radiusY = value;
                this.MarkDirty("RadiusY");
            }
        }

        private Double _selectionThickness;
        [ClientName("selectionThickness")]
        public Double SelectionThickness {
            get {
                return this._selectionThickness;
            }
            set {
                this._selectionThickness = value;
                this.MarkDirty("SelectionThickness");
            }
        }

        private Boolean _useInsetOutlines;
        [ClientName("useInsetOutlines")]
        public Boolean UseInsetOutlines {
            get {
                return this._useInsetOutlines;
            }
            set {
                this._useInsetOutlines = value;
                this.MarkDirty("UseInsetOutlines");
            }
        }

        private Boolean _angleAxisFavorLabellingScaleEnd;
        [ClientName("angleAxisFavorLabellingScaleEnd")]
        public Boolean AngleAxisFavorLabellingScaleEnd {
            get {
                return this._angleAxisFavorLabellingScaleEnd;
            }
            set {
                this._angleAxisFavorLabellingScaleEnd = value;
                this.MarkDirty("AngleAxisFavorLabellingScaleEnd");
            }
        }

        private Boolean _valueAxisAbbreviateLargeNumbers;
        [ClientName("valueAxisAbbreviateLargeNumbers")]
        public Boolean ValueAxisAbbreviateLargeNumbers {
            get {
                return this._valueAxisAbbreviateLargeNumbers;
            }
            set {
                this._valueAxisAbbreviateLargeNumbers = value;
                this.MarkDirty("ValueAxisAbbreviateLargeNumbers");
            }
        }

        /// <summary>
        /// The metadata lists five names for this setting under "MarkerCollision@names".
        /// </summary>
        private String _markerCollision;
        [ClientName("markerCollision")]
        public String MarkerCollision {
            get {
                return this._markerCollision;
            }
            set {
                this._markerCollision = value;
                this.MarkDirty("MarkerCollision");
            }
        }

        private Boolean _fireMouseLeaveOnManipulationStart;
        [ClientName("fireMouseLeaveOnManipulationStart")]
        public Boolean FireMouseLeaveOnManipulationStart {
            get {
                return this._fireMouseLeaveOnManipulationStart;
            }
            set {
                this._fireMouseLeaveOnManipulationStart = value;
                this.MarkDirty("FireMouseLeaveOnManipulationStart");
            }
        }

        /// <summary>
        /// Leaves every field at its language default: strings and arrays null, numbers 0, flags
        /// false. Values arrive only through the setters, so each one set is also passed to
        /// MarkDirty.
        /// </summary>
        public @DataPieBaseChartDescription() {
        }
    }
}
