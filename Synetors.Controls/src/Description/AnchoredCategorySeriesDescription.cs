/*
 * Stores the settings of an abstract anchored category series description as plain private fields.
 * Each field is exposed through a property whose setter assigns the value and then calls MarkDirty
 * with the property's own name. Those names are the same keys
 * AnchoredCategorySeriesDescriptionMetadata writes. A property added or renamed here therefore
 * needs the matching metadata entry and MarkDirty literal changed together. Type returns
 * "AnchoredCategorySeries", the key that metadata is registered under.
 */
using System;
using System.ComponentModel;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Synchronization;
namespace Synetors.Controls.Description {
    /// <summary>
    /// Class for AnchoredCategorySeries properties description.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public abstract class AnchoredCategorySeriesDescription : Synetors.Controls.Description.CategorySeriesDescription {

        /// <summary>
        /// Returns the type string.
        /// </summary>
        public override string Type { get { return "AnchoredCategorySeries"; } }
        /// <summary>
        /// The constructor sets nothing, so every field starts at its default: strings and arrays
        /// are null, numbers are 0.
        /// </summary>
        string _valueMemberPath;
        string _highlightedValueMemberPath;
        string _valueMemberAsLegendLabel;
        string _valueMemberAsLegendUnit;
        /// <summary>
        /// Enumeration choices are held as strings. The allowed names are listed in the metadata
        /// under "TrendLineType@names", but nothing here checks against them.
        /// </summary>
        string _trendLineType;
        string _trendLineBrush;
        string _actualTrendLineBrush;
        double _trendLineThickness;
        /// <summary>
        /// Holds whatever array reference the setter received. Changing its elements later alters
        /// this value without any MarkDirty call.
        /// </summary>
        double[] _trendLineDashArray;
        /// <summary>
        /// An int with no range check; it stays 0 until set.
        /// </summary>
        int _trendLinePeriod;
        string _markerCollisionAvoidance;
        string _consolidatedItemHitTestBehavior;

        /// <summary>
        /// Constructor for AnchoredCategorySeriesDescription.
        /// </summary>
        public AnchoredCategorySeriesDescription() {

        }


        /// <summary>
        /// Setter/Getter for ValueMemberPath
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("valueMemberPath")]
        public string ValueMemberPath {
            get { return _valueMemberPath; }
            // Every setter follows this pattern: store the value, then mark the literal name
            // dirty. There is no comparison with the old value, so assigning the same path twice
            // marks it dirty twice.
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
            // Any string is accepted, including one outside the fourteen listed trend line names.
            set { _trendLineType = value; MarkDirty("TrendLineType"); }
        }
        /// <summary>
        /// Setter/Getter for TrendLineBrush
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("trendLineBrush")]
        public string TrendLineBrush {
            get { return _trendLineBrush; }
            set { _trendLineBrush = value; MarkDirty("TrendLineBrush"); }
        }
        /// <summary>
        /// Setter/Getter for ActualTrendLineBrush
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualTrendLineBrush")]
        public string ActualTrendLineBrush {
            get { return _actualTrendLineBrush; }
            // The actual brush has its own setter and is marked dirty independently of
            // TrendLineBrush.
            set { _actualTrendLineBrush = value; MarkDirty("ActualTrendLineBrush"); }
        }
        /// <summary>
        /// Setter/Getter for TrendLineThickness
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("trendLineThickness")]
        public double TrendLineThickness {
            get { return _trendLineThickness; }
            // Any double is stored as given, including negative values or NaN.
            set { _trendLineThickness = value; MarkDirty("TrendLineThickness"); }
        }
        /// <summary>
        /// Setter/Getter for TrendLineDashArray
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("trendLineDashArray")]
        public double[] TrendLineDashArray {
            get { return _trendLineDashArray; }
            // Assigning null is accepted and still marks the property dirty.
            set { _trendLineDashArray = value; MarkDirty("TrendLineDashArray"); }
        }
        /// <summary>
        /// Setter/Getter for TrendLinePeriod
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("trendLinePeriod")]
        public int TrendLinePeriod {
            get { return _trendLinePeriod; }
            // Stored as an int to match the "Number:int" type string in the metadata.
            set { _trendLinePeriod = value; MarkDirty("TrendLinePeriod"); }
        }
        /// <summary>
        /// Setter/Getter for MarkerCollisionAvoidance
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("markerCollisionAvoidance")]
        public string MarkerCollisionAvoidance {
            get { return _markerCollisionAvoidance; }
            // Expected names per the metadata are "None" and "Omit"; the value is not validated
            // here.
            set { _markerCollisionAvoidance = value; MarkDirty("MarkerCollisionAvoidance"); }
        }
        /// <summary>
        /// Setter/Getter for ConsolidatedItemHitTestBehavior
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("consolidatedItemHitTestBehavior")]
        public string ConsolidatedItemHitTestBehavior {
            get { return _consolidatedItemHitTestBehavior; }
            // The metadata lists "Basic" and "NearestY" for this property; the setter stores any
            // string.
            set { _consolidatedItemHitTestBehavior = value; MarkDirty("ConsolidatedItemHitTestBehavior"); }
        }

    }
}
