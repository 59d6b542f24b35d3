/*
 * Holds the settings of an abstract annotation layer description as private fields behind
 * properties. Each setter stores the value and then calls MarkDirty with the property name, the
 * same key AnnotationLayerDescriptionMetadata uses. Many settings come in pairs, a plain value and
 * an "Actual" value, for the overall, horizontal and vertical appearance mode, shift amount and
 * dash array. Each member of a pair has its own field and setter, and setting one never changes
 * the other. Type returns "AnnotationLayer", the registration key in the metadata.
 */
using System;
using System.ComponentModel;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Synchronization;
namespace Synetors.Controls.Description {
    /// <summary>
    /// Class for AnnotationLayer properties description.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public abstract class AnnotationLayerDescription : Synetors.Controls.Description.SeriesDescription {

        /// <summary>
        /// Returns the type string.
        /// </summary>
        public override string Type { get { return "AnnotationLayer"; } }
        /// <summary>
        /// The constructor assigns nothing, so bools start false, doubles 0 and strings, arrays and
        /// the cursor position null.
        /// </summary>
        bool _useIndex;
        bool _useLegend;
        /// <summary>
        /// The only field whose type is another description class; the metadata types it as
        /// "Point".
        /// </summary>
        Synetors.Controls.Description.PointDescription _cursorPosition;
        bool _cursorPositionUpdatesOnMove;
        bool _isDefaultCrosshairDisabled;
        /// <summary>
        /// Holds one of the AnnotationAppearanceMode names as a string; the metadata lists five
        /// allowed names, but no check is made here.
        /// </summary>
        string _appearanceMode;
        /// <summary>
        /// A separate field from _appearanceMode; nothing in this class derives one from the other.
        /// </summary>
        string _actualAppearanceMode;
        /// <summary>
        /// A plain double with no range applied; it stays 0 until set.
        /// </summary>
        double _shiftAmount;
        double _actualShiftAmount;
        string _horizontalAppearanceMode;
        string _actualHorizontalAppearanceMode;
        string _verticalAppearanceMode;
        string _actualVerticalAppearanceMode;
        double _horizontalShiftAmount;
        double _actualHorizontalShiftAmount;
        double _verticalShiftAmount;
        double _actualVerticalShiftAmount;
        /// <summary>
        /// Each dash array field keeps the array reference handed to its setter.
        /// </summary>
        double[] _horizontalDashArray;
        double[] _actualHorizontalDashArray;
        double[] _verticalDashArray;
        double[] _actualVerticalDashArray;
        /// <summary>
        /// The one dash array without a horizontal or vertical counterpart; it sits beside
        /// ActualDashCap.
        /// </summary>
        double[] _actualDashArray;
        /// <summary>
        /// Stores a PenLineCap name as a string; the metadata lists Flat, Square, Round and
        /// Triangle.
        /// </summary>
        string _actualDashCap;
        /// <summary>
        /// Defaults to false.
        /// </summary>
        bool _shouldRenderAsOverlay;

        /// <summary>
        /// Constructor for AnnotationLayerDescription.
        /// </summary>
        public AnnotationLayerDescription() {

        }


        /// <summary>
        /// Setter/Getter for UseIndex
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("useIndex")]
        public bool UseIndex {
            get { return _useIndex; }
            // The setter pattern is the same throughout: store the value, then mark the literal
            // name dirty, with no comparison against the previous value.
            set { _useIndex = value; MarkDirty("UseIndex"); }
        }
        /// <summary>
        /// Setter/Getter for UseLegend
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("useLegend")]
        public bool UseLegend {
            get { return _useLegend; }
            set { _useLegend = value; MarkDirty("UseLegend"); }
        }
        /// <summary>
        /// Setter/Getter for CursorPosition
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("cursorPosition")]
        public Synetors.Controls.Description.PointDescription CursorPosition {
            get { return _cursorPosition; }
            // The reference is stored as given, and null is accepted.
            set { _cursorPosition = value; MarkDirty("CursorPosition"); }
        }
        /// <summary>
        /// Setter/Getter for CursorPositionUpdatesOnMove
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("cursorPositionUpdatesOnMove")]
        public bool CursorPositionUpdatesOnMove {
            get { return _cursorPositionUpdatesOnMove; }
            set { _cursorPositionUpdatesOnMove = value; MarkDirty("CursorPositionUpdatesOnMove"); }
        }
        /// <summary>
        /// Setter/Getter for IsDefaultCrosshairDisabled
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("isDefaultCrosshairDisabled")]
        public bool IsDefaultCrosshairDisabled {
            get { return _isDefaultCrosshairDisabled; }
            // Like the other bools, it is marked dirty even when set to its current value.
            set { _isDefaultCrosshairDisabled = value; MarkDirty("IsDefaultCrosshairDisabled"); }
        }
        /// <summary>
        /// Setter/Getter for AppearanceMode
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("appearanceMode")]
        public string AppearanceMode {
            get { return _appearanceMode; }
            // Any string is accepted, including one outside the five listed mode names.
            set { _appearanceMode = value; MarkDirty("AppearanceMode"); }
        }
        /// <summary>
        /// Setter/Getter for ActualAppearanceMode
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualAppearanceMode")]
        public string ActualAppearanceMode {
            get { return _actualAppearanceMode; }
            // Writing the actual mode here does not update AppearanceMode, and vice versa.
            set { _actualAppearanceMode = value; MarkDirty("ActualAppearanceMode"); }
        }
        /// <summary>
        /// Setter/Getter for ShiftAmount
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("shiftAmount")]
        public double ShiftAmount {
            get { return _shiftAmount; }
            // Any double, including negative or NaN, is stored unchanged.
            set { _shiftAmount = value; MarkDirty("ShiftAmount"); }
        }
        /// <summary>
        /// Setter/Getter for ActualShiftAmount
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualShiftAmount")]
        public double ActualShiftAmount {
            get { return _actualShiftAmount; }
            // Independent of ShiftAmount; each has its own dirty mark.
            set { _actualShiftAmount = value; MarkDirty("ActualShiftAmount"); }
        }
        /// <summary>
        /// Setter/Getter for HorizontalAppearanceMode
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("horizontalAppearanceMode")]
        public string HorizontalAppearanceMode {
            get { return _horizontalAppearanceMode; }
            // The horizontal and vertical modes use the same five-name list as AppearanceMode.
            set { _horizontalAppearanceMode = value; MarkDirty("HorizontalAppearanceMode"); }
        }
        /// <summary>
        /// Setter/Getter for ActualHorizontalAppearanceMode
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualHorizontalAppearanceMode")]
        public string ActualHorizontalAppearanceMode {
            get { return _actualHorizontalAppearanceMode; }
            // Marked dirty under its own name, separately from HorizontalAppearanceMode.
            set { _actualHorizontalAppearanceMode = value; MarkDirty("ActualHorizontalAppearanceMode"); }
        }
        /// <summary>
        /// Setter/Getter for VerticalAppearanceMode
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("verticalAppearanceMode")]
        public string VerticalAppearanceMode {
            get { return _verticalAppearanceMode; }
            set { _verticalAppearanceMode = value; MarkDirty("VerticalAppearanceMode"); }
        }
        /// <summary>
        /// Setter/Getter for ActualVerticalAppearanceMode
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualVerticalAppearanceMode")]
        public string ActualVerticalAppearanceMode {
            get { return _actualVerticalAppearanceMode; }
            set { _actualVerticalAppearanceMode = value; MarkDirty("ActualVerticalAppearanceMode"); }
        }
        /// <summary>
        /// Setter/Getter for HorizontalShiftAmount
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("horizontalShiftAmount")]
        public double HorizontalShiftAmount {
            get { return _horizontalShiftAmount; }
            // Like ShiftAmount, there is no range check.
            set { _horizontalShiftAmount = value; MarkDirty("HorizontalShiftAmount"); }
        }
        /// <summary>
        /// Setter/Getter for ActualHorizontalShiftAmount
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualHorizontalShiftAmount")]
        public double ActualHorizontalShiftAmount {
            get { return _actualHorizontalShiftAmount; }
            set { _actualHorizontalShiftAmount = value; MarkDirty("ActualHorizontalShiftAmount"); }
        }
        /// <summary>
        /// Setter/Getter for VerticalShiftAmount
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("verticalShiftAmount")]
        public double VerticalShiftAmount {
            get { return _verticalShiftAmount; }
            set { _verticalShiftAmount = value; MarkDirty("VerticalShiftAmount"); }
        }
        /// <summary>
        /// Setter/Getter for ActualVerticalShiftAmount
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualVerticalShiftAmount")]
        public double ActualVerticalShiftAmount {
            get { return _actualVerticalShiftAmount; }
            set { _actualVerticalShiftAmount = value; MarkDirty("ActualVerticalShiftAmount"); }
        }
        /// <summary>
        /// Setter/Getter for HorizontalDashArray
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("horizontalDashArray")]
        public double[] HorizontalDashArray {
            get { return _horizontalDashArray; }
            // Changing the array's elements after assignment changes the stored value without a
            // MarkDirty call. Assigning a new array does mark it dirty.
            set { _horizontalDashArray = value; MarkDirty("HorizontalDashArray"); }
        }
        /// <summary>
        /// Setter/Getter for ActualHorizontalDashArray
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualHorizontalDashArray")]
        public double[] ActualHorizontalDashArray {
            get { return _actualHorizontalDashArray; }
            set { _actualHorizontalDashArray = value; MarkDirty("ActualHorizontalDashArray"); }
        }
        /// <summary>
        /// Setter/Getter for VerticalDashArray
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("verticalDashArray")]
        public double[] VerticalDashArray {
            get { return _verticalDashArray; }
            set { _verticalDashArray = value; MarkDirty("VerticalDashArray"); }
        }
        /// <summary>
        /// Setter/Getter for ActualVerticalDashArray
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualVerticalDashArray")]
        public double[] ActualVerticalDashArray {
            get { return _actualVerticalDashArray; }
            set { _actualVerticalDashArray = value; MarkDirty("ActualVerticalDashArray"); }
        }
        /// <summary>
        /// Setter/Getter for ActualDashArray
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualDashArray")]
        public double[] ActualDashArray {
            get { return _actualDashArray; }
            // Accepts null and still marks the property dirty.
            set { _actualDashArray = value; MarkDirty("ActualDashArray"); }
        }
        /// <summary>
        /// Setter/Getter for ActualDashCap
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualDashCap")]
        public string ActualDashCap {
            get { return _actualDashCap; }
            // The stored string is not checked against the four PenLineCap names.
            set { _actualDashCap = value; MarkDirty("ActualDashCap"); }
        }
        /// <summary>
        /// Setter/Getter for ShouldRenderAsOverlay
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("shouldRenderAsOverlay")]
        public bool ShouldRenderAsOverlay {
            get { return _shouldRenderAsOverlay; }
            // A bool flag stored and marked dirty like the others.
            set { _shouldRenderAsOverlay = value; MarkDirty("ShouldRenderAsOverlay"); }
        }

    }
}
