/*
 * Holds the settings of an abstract anchored radial series description in private fields behind
 * properties. Each setter assigns the field and then calls MarkDirty with the property name, which
 * doubles as the key in AnchoredRadialSeriesDescriptionMetadata. Compared with the anchored
 * category series description, it adds UseCategoryNormalizedValues and TrendLineZIndex. It does
 * not carry the marker collision or hit-test settings. Type returns "AnchoredRadialSeries", the
 * registration key used by the metadata class.
 */
using System;
using System.ComponentModel;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Synchronization;
namespace Synetors.Controls.Description {
    /// <summary>
    /// Class for AnchoredRadialSeries properties description.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public abstract class AnchoredRadialSeriesDescription : Synetors.Controls.Description.RadialBaseDescription {

        /// <summary>
        /// Returns the type string.
        /// </summary>
        public override string Type { get { return "AnchoredRadialSeries"; } }
        /// <summary>
        /// A bool, so it is false until the setter is called; nothing else in this class sets it.
        /// </summary>
        bool _useCategoryNormalizedValues;
        string _valueMemberPath;
        string _highlightedValueMemberPath;
        string _valueMemberAsLegendLabel;
        string _valueMemberAsLegendUnit;
        /// <summary>
        /// String form of an enumeration whose permitted names appear in the metadata; the class
        /// itself does no checking.
        /// </summary>
        string _trendLineType;
        string _trendLineBrush;
        string _actualTrendLineBrush;
        double _trendLineThickness;
        /// <summary>
        /// Keeps the array reference it is given, so later edits to the array's elements bypass
        /// MarkDirty.
        /// </summary>
        double[] _trendLineDashArray;
        int _trendLinePeriod;
        /// <summary>
        /// Defaults to 0, with no range restriction in the setter.
        /// </summary>
        int _trendLineZIndex;

        /// <summary>
        /// Constructor for AnchoredRadialSeriesDescription.
        /// </summary>
        public AnchoredRadialSeriesDescription() {

        }


        /// <summary>
        /// Setter/Getter for UseCategoryNormalizedValues
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("useCategoryNormalizedValues")]
        public bool UseCategoryNormalizedValues {
            get { return _useCategoryNormalizedValues; }
            // MarkDirty is called on every assignment, even when the new value equals the current
            // one.
            set { _useCategoryNormalizedValues = value; MarkDirty("UseCategoryNormalizedValues"); }
        }
        /// <summary>
        /// Setter/Getter for ValueMemberPath
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("valueMemberPath")]
        public string ValueMemberPath {
            get { return _valueMemberPath; }
            // The literal passed to MarkDirty must equal the property name and metadata key;
            // renaming one without the others breaks their correspondence.
            set { _valueMemberPath = value; MarkDirty("ValueMemberPath"); }
        }
        /// <summary>
        /// Setter/Getter for HighlightedValueMemberPath
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("highlightedValueMemberPath")]
        public string HighlightedValueMemberPath {
            get { return _highlightedValueMemberPath; }
            set { _highlightedValueMemberPath = value; MarkDirty("HighlightedValueMemberPath"); }
        }
        /// <summary>
        /// Setter/Getter for ValueMemberAsLegendLabel
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("valueMemberAsLegendLabel")]
        public string ValueMemberAsLegendLabel {
            get { return _valueMemberAsLegendLabel; }
            set { _valueMemberAsLegendLabel = value; MarkDirty("ValueMemberAsLegendLabel"); }
        }
        /// <summary>
        /// Setter/Getter for ValueMemberAsLegendUnit
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("valueMemberAsLegendUnit")]
        public string ValueMemberAsLegendUnit {
            get { return _valueMemberAsLegendUnit; }
            set { _valueMemberAsLegendUnit = value; MarkDirty("ValueMemberAsLegendUnit"); }
        }
        /// <summary>
        /// Setter/Getter for TrendLineType
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("trendLineType")]
        public string TrendLineType {
            get { return _trendLineType; }
            // Any string is stored, whether or not it is one of the listed trend line names.
            set { _trendLineType = value; MarkDirty("TrendLineType"); }
        }
        /// <summary>
        /// Setter/Getter for TrendLineBrush
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("trendLineBrush")]
        public string TrendLineBrush {
            get { return _trendLineBrush; }
            // Set independently of ActualTrendLineBrush; neither setter touches the other field.
            set { _trendLineBrush = value; MarkDirty("TrendLineBrush"); }
        }
        /// <summary>
        /// Setter/Getter for ActualTrendLineBrush
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualTrendLineBrush")]
        public string ActualTrendLineBrush {
            get { return _actualTrendLineBrush; }
            set { _actualTrendLineBrush = value; MarkDirty("ActualTrendLineBrush"); }
        }
        /// <summary>
        /// Setter/Getter for TrendLineThickness
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("trendLineThickness")]
        public double TrendLineThickness {
            get { return _trendLineThickness; }
            // No clamping: zero, negative and NaN thickness values are kept as given.
            set { _trendLineThickness = value; MarkDirty("TrendLineThickness"); }
        }
        /// <summary>
        /// Setter/Getter for TrendLineDashArray
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("trendLineDashArray")]
        public double[] TrendLineDashArray {
            get { return _trendLineDashArray; }
            // A null array is accepted and marked dirty like any other value.
            set { _trendLineDashArray = value; MarkDirty("TrendLineDashArray"); }
        }
        /// <summary>
        /// Setter/Getter for TrendLinePeriod
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("trendLinePeriod")]
        public int TrendLinePeriod {
            get { return _trendLinePeriod; }
            // Stored as int, matching the "Number:int" entry in the metadata.
            set { _trendLinePeriod = value; MarkDirty("TrendLinePeriod"); }
        }
        /// <summary>
        /// Setter/Getter for TrendLineZIndex
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("trendLineZIndex")]
        public int TrendLineZIndex {
            get { return _trendLineZIndex; }
            // Both the z-index and the period are ints; the setter applies no bounds to either.
            set { _trendLineZIndex = value; MarkDirty("TrendLineZIndex"); }
        }

    }
}
