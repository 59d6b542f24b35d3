/*
 * Holds the settings of one chart axis as plain fields behind public properties. A base
 * Description class receives each change through MarkDirty. Every setter first stores the incoming
 * value in its backing field and then calls the inherited MarkDirty with the property's own C#
 * name, so every assignment is reported, even one that repeats the current value. Most properties
 * carry a ClientName attribute with a camel-case name. The Label, font and LabelVisibility
 * properties carry none, and the two Ref callback properties are also tagged NativeProperty. No
 * getter or setter validates, clamps or copies. A new instance reads null for strings, arrays and
 * CrossingValue, 0 for numbers and false for flags, and its virtual Type returns "Axis" for
 * derived axes to override.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Describes the properites of a base Synetors axis.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public abstract class AxisDescription : Description
    {

        #region Members

        /// <summary>
        /// Backing store for FormatLabelRef. Nothing in this class reads or resolves the string, so
        /// null only means it was never assigned or was set back to null.
        /// </summary>
        private string _formatLabelRef;
        /// <summary>
        /// Title text of the main axis. It is a separate field from the companion axis title
        /// further down, so assigning one never changes the other.
        /// </summary>
        private string _title;
        /// <summary>
        /// Stroke and ActualStroke are independent fields with public setters of their own.
        /// Assigning Stroke leaves ActualStroke as it was, and either can be null while the other
        /// holds text.
        /// </summary>
        private string _stroke;
        /// <summary>
        /// No code in this class derives this value from Stroke; it changes only when ActualStroke
        /// is assigned, as with the two other Actual fields below.
        /// </summary>
        private string _actualStroke;
        /// <summary>
        /// Thickness fields are plain doubles with no range check. Zero, negative values and NaN
        /// are stored exactly as given, and an axis that was never assigned a thickness reads 0.0.
        /// </summary>
        private double _strokeThickness;
        /// <summary>
        /// Dash arrays are stored by reference, not copied. Changing an element of an array that is
        /// already assigned does not go through the setter, so MarkDirty is not called for that
        /// change. Assigning a new array, or the same array again, is what gets marked.
        /// </summary>
        private double[] _strokeDashArray;
        /// <summary>
        /// Strip is held as free text with no parsing, just like the stroke strings.
        /// </summary>
        private string _strip;
        /// <summary>
        /// The major group repeats the main line's pattern: a stroke, an independent actual stroke,
        /// a thickness and a dash array. The minor group below is built the same way.
        /// </summary>
        private string _majorStroke;
        private string _actualMajorStroke;
        private double _majorStrokeThickness;
        private double[] _majorStrokeDashArray;
        /// <summary>
        /// Minor grid settings, parallel to the major group above. No value here is tied to its
        /// major counterpart, so each must be assigned on its own.
        /// </summary>
        private string _minorStroke;
        private string _actualMinorStroke;
        private double _minorStrokeThickness;
        private double[] _minorStrokeDashArray;
        /// <summary>
        /// The tick group has stroke, thickness and dash array like the others, plus a length, but
        /// it has no Actual stroke field.
        /// </summary>
        private string _tickStroke;
        private double _tickStrokeThickness;
        private double[] _tickStrokeDashArray;
        /// <summary>
        /// Tick length starts at 0.0 and takes any double, including negatives, unchanged.
        /// </summary>
        private double _tickLength;
        /// <summary>
        /// Boolean flags default to false. A derived axis that needs a different starting value
        /// must assign it, which also calls MarkDirty.
        /// </summary>
        private bool _isDisabled;
        private bool _isInverted;
        /// <summary>
        /// The primary annotation flags are bools, while the companion versions further down are
        /// strings. The same setting can therefore be two-valued on the main axis and null, meaning
        /// unassigned, on the companion.
        /// </summary>
        private bool _shouldAvoidAnnotationCollisions;
        private bool _shouldKeepAnnotationsInView;
        /// <summary>
        /// Interval and measurement switches, stored as given with no dependency between them.
        /// </summary>
        private bool _usePerLabelHeightMeasurement;
        private bool _useEnhancedIntervalManagement;
        /// <summary>
        /// An int with no lower bound: 0 or a negative count is stored exactly as assigned.
        /// </summary>
        private int _enhancedIntervalMinimumCharacters;
        private bool _enhancedIntervalPreferMoreCategoryLabels;
        /// <summary>
        /// The label appearance group: colour, location, angle, extents, four margins and two
        /// alignments. The title group further down repeats this shape field for field.
        /// </summary>
        private string _labelTextColor;
        private string _labelLocation;
        private bool _labelShowFirstLabel;
        /// <summary>
        /// Angle is an unconstrained double. Values such as 450 or -90 are kept as written, not
        /// normalised to a range.
        /// </summary>
        private double _labelAngle;
        private double _labelExtent;
        private double _labelMaximumExtent;
        /// <summary>
        /// No scaling or clamping is applied. Assigning 50 stores 50 and assigning 0.5 stores 0.5,
        /// so the caller and the consumer must agree on which scale is meant.
        /// </summary>
        private double _labelMaximumExtentPercentage;
        private double _labelLeftMargin;
        private double _labelRightMargin;
        private double _labelTopMargin;
        private double _labelBottomMargin;
        /// <summary>
        /// Alignment and location values are strings rather than enums, so any text is accepted,
        /// including null and empty.
        /// </summary>
        private string _labelHorizontalAlignment;
        private string _labelVerticalAlignment;
        /// <summary>
        /// CrossingAxisRef and CrossingValue are assigned independently. Setting one does not clear
        /// or check the other.
        /// </summary>
        private string _crossingAxisRef;
        /// <summary>
        /// Declared as object, so any value type assigned here is boxed and comes back as object.
        /// Compare the companion crossing value, which is a plain double.
        /// </summary>
        private object _crossingValue;
        /// <summary>
        /// TitlePosition has no counterpart in the label group; the rest of the title block matches
        /// the label block.
        /// </summary>
        private string _titlePosition;
        private string _titleTextColor;
        private string _titleLocation;
        /// <summary>
        /// This field is named as it stands; it is a separate bool from _labelShowFirstLabel and is
        /// marked under its own name.
        /// </summary>
        private bool _titleShowFirstLabel;
        private double _titleAngle;
        private double _titleExtent;
        private double _titleMaximumExtent;
        private double _titleMaximumExtentPercentage;
        private double _titleLeftMargin;
        private double _titleRightMargin;
        private double _titleTopMargin;
        private double _titleBottomMargin;
        private string _titleHorizontalAlignment;
        private string _titleVerticalAlignment;
        /// <summary>
        /// Truncation flag for the main axis, paired with the string-typed companion version at the
        /// end of the companion block.
        /// </summary>
        private bool _shouldAutoTruncateAnnotations;
        /// <summary>
        /// The array reference is kept as assigned. A null array and an empty array are different
        /// values here, and element edits made after assignment are not marked.
        /// </summary>
        private AxisAnnotationDescription[] _annotations;
        /// <summary>
        /// A reference string, stored as given; nothing in this class resolves or validates it.
        /// </summary>
        private string _coercionMethodsRef;
        /// <summary>
        /// Plain flag with no coupling to CoercionMethodsRef; either can be set without the other.
        /// </summary>
        private bool _expectFunctions;
        /// <summary>
        /// LabelFormat and LabelFormatSpecifiers are stored separately, and neither setter touches
        /// or checks the other.
        /// </summary>
        private string _labelFormat;
        private FormatSpecifierDescription[] _labelFormatSpecifiers;
        /// <summary>
        /// IsCompanionAxis and CompanionAxisEnabled are two independent bools. Nothing here keeps
        /// them consistent, so any of the four combinations can be stored.
        /// </summary>
        private bool _isCompanionAxis;
        private bool _companionAxisEnabled;
        private bool _companionAxisLabelOpposite;
        /// <summary>
        /// Several companion settings that are bools on the main axis are strings here, for example
        /// this one against _isInverted. Unassigned means null, not false.
        /// </summary>
        private string _companionAxisIsInverted;
        private string _companionAxisCrossingAxisRef;
        /// <summary>
        /// A double, unlike the object-typed _crossingValue, so it defaults to 0.0 and never holds
        /// null.
        /// </summary>
        private double _companionAxisCrossingValue;
        /// <summary>
        /// String-typed visibility flag, null until assigned.
        /// </summary>
        private string _companionAxisLabelVisible;
        private double _companionAxisLabelAngle;
        private double _companionAxisLabelExtent;
        private string _companionAxisLabelLocation;
        private string _companionAxisLabelVerticalAlignment;
        private string _companionAxisLabelHorizontalAlignment;
        private string _companionAxisLabelColor;
        /// <summary>
        /// The field name is kept exactly as written, and its setter marks the same spelling.
        /// </summary>
        private bool _companionAxisSyncronizedWithPrimaryAxis;
        private string _companionAxisStrip;
        private string _companionAxisStroke;
        /// <summary>
        /// Minimum extent for the companion axis, stored unchecked like the other doubles.
        /// </summary>
        private double _companionAxisMinExtent;
        /// <summary>
        /// Companion stroke, major, minor and tick settings mirror the main axis groups, but they
        /// have no dash arrays and no Actual strokes.
        /// </summary>
        private double _companionAxisStrokeThickness;
        private string _companionAxisMajorStroke;
        private double _companionAxisMajorStrokeThickness;
        private string _companionAxisMinorStroke;
        private double _companionAxisMinorStrokeThickness;
        private string _companionAxisTickStroke;
        private double _companionAxisTickLength;
        private double _companionAxisTickStrokeThickness;
        /// <summary>
        /// Companion title text, independent of _title.
        /// </summary>
        private string _companionAxisTitle;
        /// <summary>
        /// These three companion annotation settings are strings. Compare the bools at the top of
        /// the class.
        /// </summary>
        private string _companionAxisShouldAvoidAnnotationCollisions;
        private string _companionAxisShouldAutoTruncateAnnotations;
        private string _companionAxisShouldKeepAnnotationsInView;
        /// <summary>
        /// Backing field for RangeChangedRef. The field lacks the Ref suffix, but the setter marks
        /// "RangeChangedRef", the property name.
        /// </summary>
        private string _rangeChanged;
        /// <summary>
        /// Backing field for RenderRequestedRef; the naming matches the previous field.
        /// </summary>
        private string _renderRequested;
        /// <summary>
        /// Label and the font fields below back properties without a ClientName attribute.
        /// </summary>
        private string _label;
        private string _labelFontFamily;
        /// <summary>
        /// Font sizes are doubles defaulting to 0.0, with no check for zero or negative sizes.
        /// </summary>
        private double _labelFontSize;
        private string _labelFontWeight;
        private string _labelFontStyle;
        private string _titleFontFamily;
        private double _titleFontSize;
        private string _titleFontWeight;
        private string _titleFontStyle;
        /// <summary>
        /// Visibility is stored as a string, so null (never set) is distinct from any assigned
        /// text.
        /// </summary>
        private string _labelVisibility;
        #endregion // Members

        /// <summary>
        /// Gets the widget type of this description
        /// </summary>
        public virtual string Type { get { return "Axis"; } }

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AxisDescription()
        {
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets and sets the _formatLabelRef member.
        /// </summary>
        [ClientName("formatLabelRef")]
        public string FormatLabelRef
        {
            // Getters return the backing field directly, with no fallback or computed default.
            // Before any assignment this returns null.
            get
            {
                return _formatLabelRef;
            }
            set
            {
                // The field is written before MarkDirty runs, so any code reached from MarkDirty
                // that reads the property already sees the new value.
                _formatLabelRef = value;
                // The name passed is the C# property name. Here it is "FormatLabelRef", which
                // differs from the ClientName "formatLabelRef" only in the case of the first
                // letter.
                MarkDirty("FormatLabelRef");
            }
        }

        /// <summary>
        /// Gets and sets the _title member.
        /// </summary>
        [ClientName("title")]
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // There is no equality check. Assigning "Sales" twice stores it twice and calls
                // MarkDirty("Title") twice.
                _title = value;
                MarkDirty("Title");
            }
        }

        /// <summary>
        /// Gets and sets the _stroke member.
        /// </summary>
        [ClientName("stroke")]
        public string Stroke
        {
            get
            {
                return _stroke;
            }
            set
            {
                // Null is accepted and stored, and it is marked just like any other value.
                _stroke = value;
                MarkDirty("Stroke");
            }
        }

        /// <summary>
        /// Gets and sets the _actualStroke member.
        /// </summary>
        [ClientName("actualStroke")]
        public string ActualStroke
        {
            get
            {
                return _actualStroke;
            }
            set
            {
                // ActualStroke has a public setter, so callers can overwrite it directly; no other
                // setter here writes this field.
                _actualStroke = value;
                MarkDirty("ActualStroke");
            }
        }

        /// <summary>
        /// Gets and sets the _strokeThickness member.
        /// </summary>
        [ClientName("strokeThickness")]
        public double StrokeThickness
        {
            get
            {
                return _strokeThickness;
            }
            set
            {
                // Assigning -1 stores -1 and marks "StrokeThickness"; no clamping takes place
                // before the mark.
                _strokeThickness = value;
                MarkDirty("StrokeThickness");
            }
        }

        /// <summary>
        /// Gets and sets the _strokeDashArray member.
        /// </summary>
        [ClientName("strokeDashArray")]
        public double[] StrokeDashArray
        {
            get
            {
                return _strokeDashArray;
            }
            set
            {
                // Null clears the dash array and is still marked. Because the reference is shared,
                // later element edits by the caller are visible through the getter without any
                // MarkDirty.
                _strokeDashArray = value;
                MarkDirty("StrokeDashArray");
            }
        }

        /// <summary>
        /// Gets and sets the _strip member.
        /// </summary>
        [ClientName("strip")]
        public string Strip
        {
            get
            {
                return _strip;
            }
            set
            {
                _strip = value;
                MarkDirty("Strip");
            }
        }

        /// <summary>
        /// Gets and sets the _majorStroke member.
        /// </summary>
        [ClientName("majorStroke")]
        public string MajorStroke
        {
            get
            {
                return _majorStroke;
            }
            set
            {
                // The major stroke setter writes only its own field; it does not update
                // ActualMajorStroke.
                _majorStroke = value;
                MarkDirty("MajorStroke");
            }
        }

        /// <summary>
        /// Gets and sets the _actualMajorStroke member.
        /// </summary>
        [ClientName("actualMajorStroke")]
        public string ActualMajorStroke
        {
            get
            {
                return _actualMajorStroke;
            }
            set
            {
                _actualMajorStroke = value;
                MarkDirty("ActualMajorStroke");
            }
        }

        /// <summary>
        /// Gets and sets the _majorStrokeThickness member.
        /// </summary>
        [ClientName("majorStrokeThickness")]
        public double MajorStrokeThickness
        {
            get
            {
                return _majorStrokeThickness;
            }
            set
            {
                // Same unchecked double pattern as StrokeThickness.
                _majorStrokeThickness = value;
                MarkDirty("MajorStrokeThickness");
            }
        }

        /// <summary>
        /// Gets and sets the _majorStrokeDashArray member.
        /// </summary>
        [ClientName("majorStrokeDashArray")]
        public double[] MajorStrokeDashArray
        {
            get
            {
                return _majorStrokeDashArray;
            }
            set
            {
                _majorStrokeDashArray = value;
                MarkDirty("MajorStrokeDashArray");
            }
        }

        /// <summary>
        /// Gets and sets the _minorStroke member.
        /// </summary>
        [ClientName("minorStroke")]
        public string MinorStroke
        {
            get
            {
                return _minorStroke;
            }
            set
            {
                // Assigning MinorStroke leaves MajorStroke and ActualMinorStroke unchanged.
                _minorStroke = value;
                MarkDirty("MinorStroke");
            }
        }

        /// <summary>
        /// Gets and sets the _actualMinorStroke member.
        /// </summary>
        [ClientName("actualMinorStroke")]
        public string ActualMinorStroke
        {
            get
            {
                return _actualMinorStroke;
            }
            set
            {
                _actualMinorStroke = value;
                MarkDirty("ActualMinorStroke");
            }
        }

        /// <summary>
        /// Gets and sets the _minorStrokeThickness member.
        /// </summary>
        [ClientName("minorStrokeThickness")]
        public double MinorStrokeThickness
        {
            get
            {
                return _minorStrokeThickness;
            }
            set
            {
                _minorStrokeThickness = value;
                MarkDirty("MinorStrokeThickness");
            }
        }

        /// <summary>
        /// Gets and sets the _minorStrokeDashArray member.
        /// </summary>
        [ClientName("minorStrokeDashArray")]
        public double[] MinorStrokeDashArray
        {
            get
            {
                return _minorStrokeDashArray;
            }
            set
            {
                _minorStrokeDashArray = value;
                MarkDirty("MinorStrokeDashArray");
            }
        }

        /// <summary>
        /// Gets and sets the _tickStroke member.
        /// </summary>
        [ClientName("tickStroke")]
        public string TickStroke
        {
            get
            {
                return _tickStroke;
            }
            set
            {
                // Tick settings are marked under their own names: "TickStroke",
                // "TickStrokeThickness", "TickStrokeDashArray" and "TickLength".
                _tickStroke = value;
                MarkDirty("TickStroke");
            }
        }

        /// <summary>
        /// Gets and sets the _tickStrokeThickness member.
        /// </summary>
        [ClientName("tickStrokeThickness")]
        public double TickStrokeThickness
        {
            get
            {
                return _tickStrokeThickness;
            }
            set
            {
                _tickStrokeThickness = value;
                MarkDirty("TickStrokeThickness");
            }
        }

        /// <summary>
        /// Gets and sets the _tickStrokeDashArray member.
        /// </summary>
        [ClientName("tickStrokeDashArray")]
        public double[] TickStrokeDashArray
        {
            get
            {
                return _tickStrokeDashArray;
            }
            set
            {
                _tickStrokeDashArray = value;
                MarkDirty("TickStrokeDashArray");
            }
        }

        /// <summary>
        /// Gets and sets the _tickLength member.
        /// </summary>
        [ClientName("tickLength")]
        public double TickLength
        {
            get
            {
                return _tickLength;
            }
            set
            {
                // A tick length of 0 or less is stored as given.
                _tickLength = value;
                MarkDirty("TickLength");
            }
        }

        /// <summary>
        /// Gets and sets the _isDisabled member.
        /// </summary>
        [ClientName("isDisabled")]
        public bool IsDisabled
        {
            get
            {
                return _isDisabled;
            }
            set
            {
                // Flags are marked on every assignment, so setting false on a new instance, where
                // it is already false, still calls MarkDirty("IsDisabled").
                _isDisabled = value;
                MarkDirty("IsDisabled");
            }
        }

        /// <summary>
        /// Gets and sets the _isInverted member.
        /// </summary>
        [ClientName("isInverted")]
        public bool IsInverted
        {
            get
            {
                return _isInverted;
            }
            set
            {
                // The inversion flag is independent of the string-typed companion inversion
                // setting further down.
                _isInverted = value;
                MarkDirty("IsInverted");
            }
        }

        /// <summary>
        /// Gets and sets the _shouldAvoidAnnotationCollisions member.
        /// </summary>
        [ClientName("shouldAvoidAnnotationCollisions")]
        public bool ShouldAvoidAnnotationCollisions
        {
            get
            {
                return _shouldAvoidAnnotationCollisions;
            }
            set
            {
                // The matching companion setting is the string
                // CompanionAxisShouldAvoidAnnotationCollisions, which has its own field and mark
                // name.
                _shouldAvoidAnnotationCollisions = value;
                MarkDirty("ShouldAvoidAnnotationCollisions");
            }
        }

        /// <summary>
        /// Gets and sets the _shouldKeepAnnotationsInView member.
        /// </summary>
        [ClientName("shouldKeepAnnotationsInView")]
        public bool ShouldKeepAnnotationsInView
        {
            get
            {
                return _shouldKeepAnnotationsInView;
            }
            set
            {
                _shouldKeepAnnotationsInView = value;
                MarkDirty("ShouldKeepAnnotationsInView");
            }
        }

        /// <summary>
        /// Gets and sets the _usePerLabelHeightMeasurement member.
        /// </summary>
        [ClientName("usePerLabelHeightMeasurement")]
        public bool UsePerLabelHeightMeasurement
        {
            get
            {
                return _usePerLabelHeightMeasurement;
            }
            set
            {
                _usePerLabelHeightMeasurement = value;
                MarkDirty("UsePerLabelHeightMeasurement");
            }
        }

        /// <summary>
        /// Gets and sets the _useEnhancedIntervalManagement member.
        /// </summary>
        [ClientName("useEnhancedIntervalManagement")]
        public bool UseEnhancedIntervalManagement
        {
            get
            {
                return _useEnhancedIntervalManagement;
            }
            set
            {
                // The flag and the int and bool that follow are separate properties; switching
                // this one off leaves their stored values in place.
                _useEnhancedIntervalManagement = value;
                MarkDirty("UseEnhancedIntervalManagement");
            }
        }

        /// <summary>
        /// Gets and sets the _enhancedIntervalMinimumCharacters member.
        /// </summary>
        [ClientName("enhancedIntervalMinimumCharacters")]
        public int EnhancedIntervalMinimumCharacters
        {
            get
            {
                return _enhancedIntervalMinimumCharacters;
            }
            set
            {
                // Any int is kept: assigning -3 stores -3 and marks
                // "EnhancedIntervalMinimumCharacters".
                _enhancedIntervalMinimumCharacters = value;
                MarkDirty("EnhancedIntervalMinimumCharacters");
            }
        }

        /// <summary>
        /// Gets and sets the _enhancedIntervalPreferMoreCategoryLabels member.
        /// </summary>
        [ClientName("enhancedIntervalPreferMoreCategoryLabels")]
        public bool EnhancedIntervalPreferMoreCategoryLabels
        {
            get
            {
                return _enhancedIntervalPreferMoreCategoryLabels;
            }
            set
            {
                _enhancedIntervalPreferMoreCategoryLabels = value;
                MarkDirty("EnhancedIntervalPreferMoreCategoryLabels");
            }
        }

        /// <summary>
        /// Gets and sets the _labelTextColor member.
        /// </summary>
        [ClientName("labelTextColor")]
        public string LabelTextColor
        {
            get
            {
                return _labelTextColor;
            }
            set
            {
                // Colour is free text; whatever string is assigned, including empty, is kept and
                // marked.
                _labelTextColor = value;
                MarkDirty("LabelTextColor");
            }
        }

        /// <summary>
        /// Gets and sets the _labelLocation member.
        /// </summary>
        [ClientName("labelLocation")]
        public string LabelLocation
        {
            get
            {
                return _labelLocation;
            }
            set
            {
                _labelLocation = value;
                MarkDirty("LabelLocation");
            }
        }

        /// <summary>
        /// Gets and sets the _labelShowFirstLabel member.
        /// </summary>
        [ClientName("labelShowFirstLabel")]
        public bool LabelShowFirstLabel
        {
            get
            {
                return _labelShowFirstLabel;
            }
            set
            {
                _labelShowFirstLabel = value;
                MarkDirty("LabelShowFirstLabel");
            }
        }

        /// <summary>
        /// Gets and sets the _labelAngle member.
        /// </summary>
        [ClientName("labelAngle")]
        public double LabelAngle
        {
            get
            {
                return _labelAngle;
            }
            set
            {
                // Assigning 450 stores 450, not 90; no angle arithmetic is done here.
                _labelAngle = value;
                MarkDirty("LabelAngle");
            }
        }

        /// <summary>
        /// Gets and sets the _labelExtent member.
        /// </summary>
        [ClientName("labelExtent")]
        public double LabelExtent
        {
            get
            {
                return _labelExtent;
            }
            set
            {
                _labelExtent = value;
                MarkDirty("LabelExtent");
            }
        }

        /// <summary>
        /// Gets and sets the _labelMaximumExtent member.
        /// </summary>
        [ClientName("labelMaximumExtent")]
        public double LabelMaximumExtent
        {
            get
            {
                return _labelMaximumExtent;
            }
            set
            {
                // No relation to LabelExtent is enforced, so a maximum smaller than the extent is
                // stored without complaint.
                _labelMaximumExtent = value;
                MarkDirty("LabelMaximumExtent");
            }
        }

        /// <summary>
        /// Gets and sets the _labelMaximumExtentPercentage member.
        /// </summary>
        [ClientName("labelMaximumExtentPercentage")]
        public double LabelMaximumExtentPercentage
        {
            get
            {
                return _labelMaximumExtentPercentage;
            }
            set
            {
                // Assigning 0.25 stores 0.25 and assigning 25 stores 25, with no conversion
                // between them.
                _labelMaximumExtentPercentage = value;
                MarkDirty("LabelMaximumExtentPercentage");
            }
        }

        /// <summary>
        /// Gets and sets the _labelLeftMargin member.
        /// </summary>
        [ClientName("labelLeftMargin")]
        public double LabelLeftMargin
        {
            get
            {
                return _labelLeftMargin;
            }
            set
            {
                // Each margin is its own field and mark name; setting one margin leaves the other
                // three unchanged.
                _labelLeftMargin = value;
                MarkDirty("LabelLeftMargin");
            }
        }

        /// <summary>
        /// Gets and sets the _labelRightMargin member.
        /// </summary>
        [ClientName("labelRightMargin")]
        public double LabelRightMargin
        {
            get
            {
                return _labelRightMargin;
            }
            set
            {
                _labelRightMargin = value;
                MarkDirty("LabelRightMargin");
            }
        }

        /// <summary>
        /// Gets and sets the _labelTopMargin member.
        /// </summary>
        [ClientName("labelTopMargin")]
        public double LabelTopMargin
        {
            get
            {
                return _labelTopMargin;
            }
            set
            {
                _labelTopMargin = value;
                MarkDirty("LabelTopMargin");
            }
        }

        /// <summary>
        /// Gets and sets the _labelBottomMargin member.
        /// </summary>
        [ClientName("labelBottomMargin")]
        public double LabelBottomMargin
        {
            get
            {
                return _labelBottomMargin;
            }
            set
            {
                _labelBottomMargin = value;
                MarkDirty("LabelBottomMargin");
            }
        }

        /// <summary>
        /// Gets and sets the _labelHorizontalAlignment member.
        /// </summary>
        [ClientName("labelHorizontalAlignment")]
        public string LabelHorizontalAlignment
        {
            get
            {
                return _labelHorizontalAlignment;
            }
            set
            {
                // Alignment strings are stored verbatim with no check against a set of allowed
                // values.
                _labelHorizontalAlignment = value;
                MarkDirty("LabelHorizontalAlignment");
            }
        }

        /// <summary>
        /// Gets and sets the _labelVerticalAlignment member.
        /// </summary>
        [ClientName("labelVerticalAlignment")]
        public string LabelVerticalAlignment
        {
            get
            {
                return _labelVerticalAlignment;
            }
            set
            {
                _labelVerticalAlignment = value;
                MarkDirty("LabelVerticalAlignment");
            }
        }

        /// <summary>
        /// Gets and sets the _crossingAxisRef member.
        /// </summary>
        [ClientName("crossingAxisRef")]
        public string CrossingAxisRef
        {
            get
            {
                return _crossingAxisRef;
            }
            set
            {
                // Changing the referenced axis leaves the stored CrossingValue as it was.
                _crossingAxisRef = value;
                MarkDirty("CrossingAxisRef");
            }
        }

        /// <summary>
        /// Gets and sets the _crossingValue member.
        /// </summary>
        [ClientName("crossingValue")]
        public object CrossingValue
        {
            get
            {
                return _crossingValue;
            }
            set
            {
                // Assigning an int such as 5 stores a boxed int. Reading it back gives an object
                // that unboxes only to int: a direct (double) cast of the returned object throws
                // InvalidCastException.
                _crossingValue = value;
                MarkDirty("CrossingValue");
            }
        }

        /// <summary>
        /// Gets and sets the _titlePosition member.
        /// </summary>
        [ClientName("titlePosition")]
        public string TitlePosition
        {
            get
            {
                return _titlePosition;
            }
            set
            {
                // TitlePosition has no label-group counterpart and is marked as "TitlePosition".
                _titlePosition = value;
                MarkDirty("TitlePosition");
            }
        }

        /// <summary>
        /// Gets and sets the _titleTextColor member.
        /// </summary>
        [ClientName("titleTextColor")]
        public string TitleTextColor
        {
            get
            {
                return _titleTextColor;
            }
            set
            {
                _titleTextColor = value;
                MarkDirty("TitleTextColor");
            }
        }

        /// <summary>
        /// Gets and sets the _titleLocation member.
        /// </summary>
        [ClientName("titleLocation")]
        public string TitleLocation
        {
            get
            {
                return _titleLocation;
            }
            set
            {
                _titleLocation = value;
                MarkDirty("TitleLocation");
            }
        }

        /// <summary>
        /// Gets and sets the _titleShowFirstLabel member.
        /// </summary>
        [ClientName("titleShowFirstLabel")]
        public bool TitleShowFirstLabel
        {
            get
            {
                return _titleShowFirstLabel;
            }
            set
            {
                // Stored separately from LabelShowFirstLabel, and marked under
                // "TitleShowFirstLabel".
                _titleShowFirstLabel = value;
                MarkDirty("TitleShowFirstLabel");
            }
        }

        /// <summary>
        /// Gets and sets the _titleAngle member.
        /// </summary>
        [ClientName("titleAngle")]
        public double TitleAngle
        {
            get
            {
                return _titleAngle;
            }
            set
            {
                _titleAngle = value;
                MarkDirty("TitleAngle");
            }
        }

        /// <summary>
        /// Gets and sets the _titleExtent member.
        /// </summary>
        [ClientName("titleExtent")]
        public double TitleExtent
        {
            get
            {
                return _titleExtent;
            }
            set
            {
                // Title extent, maximum and percentage follow the unchecked double pattern of the
                // label group.
                _titleExtent = value;
                MarkDirty("TitleExtent");
            }
        }

        /// <summary>
        /// Gets and sets the _titleMaximumExtent member.
        /// </summary>
        [ClientName("titleMaximumExtent")]
        public double TitleMaximumExtent
        {
            get
            {
                return _titleMaximumExtent;
            }
            set
            {
                _titleMaximumExtent = value;
                MarkDirty("TitleMaximumExtent");
            }
        }

        /// <summary>
        /// Gets and sets the _titleMaximumExtentPercentage member.
        /// </summary>
        [ClientName("titleMaximumExtentPercentage")]
        public double TitleMaximumExtentPercentage
        {
            get
            {
                return _titleMaximumExtentPercentage;
            }
            set
            {
                _titleMaximumExtentPercentage = value;
                MarkDirty("TitleMaximumExtentPercentage");
            }
        }

        /// <summary>
        /// Gets and sets the _titleLeftMargin member.
        /// </summary>
        [ClientName("titleLeftMargin")]
        public double TitleLeftMargin
        {
            get
            {
                return _titleLeftMargin;
            }
            set
            {
                // Title margins are stored apart from label margins, so setting LabelLeftMargin
                // does not affect TitleLeftMargin.
                _titleLeftMargin = value;
                MarkDirty("TitleLeftMargin");
            }
        }

        /// <summary>
        /// Gets and sets the _titleRightMargin member.
        /// </summary>
        [ClientName("titleRightMargin")]
        public double TitleRightMargin
        {
            get
            {
                return _titleRightMargin;
            }
            set
            {
                _titleRightMargin = value;
                MarkDirty("TitleRightMargin");
            }
        }

        /// <summary>
        /// Gets and sets the _titleTopMargin member.
        /// </summary>
        [ClientName("titleTopMargin")]
        public double TitleTopMargin
        {
            get
            {
                return _titleTopMargin;
            }
            set
            {
                _titleTopMargin = value;
                MarkDirty("TitleTopMargin");
            }
        }

        /// <summary>
        /// Gets and sets the _titleBottomMargin member.
        /// </summary>
        [ClientName("titleBottomMargin")]
        public double TitleBottomMargin
        {
            get
            {
                return _titleBottomMargin;
            }
            set
            {
                _titleBottomMargin = value;
                MarkDirty("TitleBottomMargin");
            }
        }

        /// <summary>
        /// Gets and sets the _titleHorizontalAlignment member.
        /// </summary>
        [ClientName("titleHorizontalAlignment")]
        public string TitleHorizontalAlignment
        {
            get
            {
                return _titleHorizontalAlignment;
            }
            set
            {
                _titleHorizontalAlignment = value;
                MarkDirty("TitleHorizontalAlignment");
            }
        }

        /// <summary>
        /// Gets and sets the _titleVerticalAlignment member.
        /// </summary>
        [ClientName("titleVerticalAlignment")]
        public string TitleVerticalAlignment
        {
            get
            {
                return _titleVerticalAlignment;
            }
            set
            {
                _titleVerticalAlignment = value;
                MarkDirty("TitleVerticalAlignment");
            }
        }

        /// <summary>
        /// Gets and sets the _shouldAutoTruncateAnnotations member.
        /// </summary>
        [ClientName("shouldAutoTruncateAnnotations")]
        public bool ShouldAutoTruncateAnnotations
        {
            get
            {
                return _shouldAutoTruncateAnnotations;
            }
            set
            {
                // Only the main axis flag changes here; the companion's string setting is not
                // touched.
                _shouldAutoTruncateAnnotations = value;
                MarkDirty("ShouldAutoTruncateAnnotations");
            }
        }

        /// <summary>
        /// Gets and sets the _annotations member.
        /// </summary>
        [ClientName("annotations")]
        public AxisAnnotationDescription[] Annotations
        {
            get
            {
                return _annotations;
            }
            set
            {
                // The caller's array instance becomes the stored value. Assigning an empty array
                // is marked the same way as assigning one with items.
                _annotations = value;
                MarkDirty("Annotations");
            }
        }

        /// <summary>
        /// Gets and sets the _coercionMethodsRef member.
        /// </summary>
        [ClientName("coercionMethodsRef")]
        public string CoercionMethodsRef
        {
            get
            {
                return _coercionMethodsRef;
            }
            set
            {
                // Stored and marked without any lookup of the reference.
                _coercionMethodsRef = value;
                MarkDirty("CoercionMethodsRef");
            }
        }

        /// <summary>
        /// Gets and sets the _expectFunctions member.
        /// </summary>
        [ClientName("expectFunctions")]
        public bool ExpectFunctions
        {
            get
            {
                return _expectFunctions;
            }
            set
            {
                // Marked under "ExpectFunctions" on every assignment, whether or not
                // CoercionMethodsRef has been set.
                _expectFunctions = value;
                MarkDirty("ExpectFunctions");
            }
        }

        /// <summary>
        /// Gets and sets the _labelFormat member.
        /// </summary>
        [ClientName("labelFormat")]
        public string LabelFormat
        {
            get
            {
                return _labelFormat;
            }
            set
            {
                // Changing the format string leaves LabelFormatSpecifiers as they were; each is
                // marked only when its own setter runs.
                _labelFormat = value;
                MarkDirty("LabelFormat");
            }
        }

        /// <summary>
        /// Gets and sets the _labelFormatSpecifiers member.
        /// </summary>
        [ClientName("labelFormatSpecifiers")]
        public FormatSpecifierDescription[] LabelFormatSpecifiers
        {
            get
            {
                return _labelFormatSpecifiers;
            }
            set
            {
                // Stored by reference like Annotations, so edits to elements after assignment are
                // not marked.
                _labelFormatSpecifiers = value;
                MarkDirty("LabelFormatSpecifiers");
            }
        }

        /// <summary>
        /// Gets and sets the _isCompanionAxis member.
        /// </summary>
        [ClientName("isCompanionAxis")]
        public bool IsCompanionAxis
        {
            get
            {
                return _isCompanionAxis;
            }
            set
            {
                // Only IsCompanionAxis is marked here; CompanionAxisEnabled keeps its own value.
                _isCompanionAxis = value;
                MarkDirty("IsCompanionAxis");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisEnabled member.
        /// </summary>
        [ClientName("companionAxisEnabled")]
        public bool CompanionAxisEnabled
        {
            get
            {
                return _companionAxisEnabled;
            }
            set
            {
                _companionAxisEnabled = value;
                MarkDirty("CompanionAxisEnabled");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisLabelOpposite member.
        /// </summary>
        [ClientName("companionAxisLabelOpposite")]
        public bool CompanionAxisLabelOpposite
        {
            get
            {
                return _companionAxisLabelOpposite;
            }
            set
            {
                _companionAxisLabelOpposite = value;
                MarkDirty("CompanionAxisLabelOpposite");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisIsInverted member.
        /// </summary>
        [ClientName("companionAxisIsInverted")]
        public string CompanionAxisIsInverted
        {
            get
            {
                return _companionAxisIsInverted;
            }
            set
            {
                // A string, not a bool. Assigning null returns the setting to its unassigned state
                // and still calls MarkDirty.
                _companionAxisIsInverted = value;
                MarkDirty("CompanionAxisIsInverted");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisCrossingAxisRef member.
        /// </summary>
        [ClientName("companionAxisCrossingAxisRef")]
        public string CompanionAxisCrossingAxisRef
        {
            get
            {
                return _companionAxisCrossingAxisRef;
            }
            set
            {
                _companionAxisCrossingAxisRef = value;
                MarkDirty("CompanionAxisCrossingAxisRef");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisCrossingValue member.
        /// </summary>
        [ClientName("companionAxisCrossingValue")]
        public double CompanionAxisCrossingValue
        {
            get
            {
                return _companionAxisCrossingValue;
            }
            set
            {
                // Assigning 2.5 stores 2.5 as a double, with no boxing and no null case, unlike
                // CrossingValue.
                _companionAxisCrossingValue = value;
                MarkDirty("CompanionAxisCrossingValue");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisLabelVisible member.
        /// </summary>
        [ClientName("companionAxisLabelVisible")]
        public string CompanionAxisLabelVisible
        {
            get
            {
                return _companionAxisLabelVisible;
            }
            set
            {
                // Visibility text for the companion labels, kept and marked as given.
                _companionAxisLabelVisible = value;
                MarkDirty("CompanionAxisLabelVisible");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisLabelAngle member.
        /// </summary>
        [ClientName("companionAxisLabelAngle")]
        public double CompanionAxisLabelAngle
        {
            get
            {
                return _companionAxisLabelAngle;
            }
            set
            {
                _companionAxisLabelAngle = value;
                MarkDirty("CompanionAxisLabelAngle");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisLabelExtent member.
        /// </summary>
        [ClientName("companionAxisLabelExtent")]
        public double CompanionAxisLabelExtent
        {
            get
            {
                return _companionAxisLabelExtent;
            }
            set
            {
                // Companion label extent, kept separately from LabelExtent.
                _companionAxisLabelExtent = value;
                MarkDirty("CompanionAxisLabelExtent");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisLabelLocation member.
        /// </summary>
        [ClientName("companionAxisLabelLocation")]
        public string CompanionAxisLabelLocation
        {
            get
            {
                return _companionAxisLabelLocation;
            }
            set
            {
                _companionAxisLabelLocation = value;
                MarkDirty("CompanionAxisLabelLocation");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisLabelVerticalAlignment member.
        /// </summary>
        [ClientName("companionAxisLabelVerticalAlignment")]
        public string CompanionAxisLabelVerticalAlignment
        {
            get
            {
                return _companionAxisLabelVerticalAlignment;
            }
            set
            {
                _companionAxisLabelVerticalAlignment = value;
                MarkDirty("CompanionAxisLabelVerticalAlignment");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisLabelHorizontalAlignment member.
        /// </summary>
        [ClientName("companionAxisLabelHorizontalAlignment")]
        public string CompanionAxisLabelHorizontalAlignment
        {
            get
            {
                return _companionAxisLabelHorizontalAlignment;
            }
            set
            {
                _companionAxisLabelHorizontalAlignment = value;
                MarkDirty("CompanionAxisLabelHorizontalAlignment");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisLabelColor member.
        /// </summary>
        [ClientName("companionAxisLabelColor")]
        public string CompanionAxisLabelColor
        {
            get
            {
                return _companionAxisLabelColor;
            }
            set
            {
                _companionAxisLabelColor = value;
                MarkDirty("CompanionAxisLabelColor");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisSyncronizedWithPrimaryAxis member.
        /// </summary>
        [ClientName("companionAxisSyncronizedWithPrimaryAxis")]
        public bool CompanionAxisSyncronizedWithPrimaryAxis
        {
            get
            {
                return _companionAxisSyncronizedWithPrimaryAxis;
            }
            set
            {
                // The mark name copies the property's spelling exactly, so anything matching on
                // this name must use the same spelling.
                _companionAxisSyncronizedWithPrimaryAxis = value;
                MarkDirty("CompanionAxisSyncronizedWithPrimaryAxis");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisStrip member.
        /// </summary>
        [ClientName("companionAxisStrip")]
        public string CompanionAxisStrip
        {
            get
            {
                return _companionAxisStrip;
            }
            set
            {
                _companionAxisStrip = value;
                MarkDirty("CompanionAxisStrip");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisStroke member.
        /// </summary>
        [ClientName("companionAxisStroke")]
        public string CompanionAxisStroke
        {
            get
            {
                return _companionAxisStroke;
            }
            set
            {
                _companionAxisStroke = value;
                MarkDirty("CompanionAxisStroke");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisMinExtent member.
        /// </summary>
        [ClientName("companionAxisMinExtent")]
        public double CompanionAxisMinExtent
        {
            get
            {
                return _companionAxisMinExtent;
            }
            set
            {
                // Minimum extent accepts any double, including 0 and negatives.
                _companionAxisMinExtent = value;
                MarkDirty("CompanionAxisMinExtent");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisStrokeThickness member.
        /// </summary>
        [ClientName("companionAxisStrokeThickness")]
        public double CompanionAxisStrokeThickness
        {
            get
            {
                return _companionAxisStrokeThickness;
            }
            set
            {
                _companionAxisStrokeThickness = value;
                MarkDirty("CompanionAxisStrokeThickness");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisMajorStroke member.
        /// </summary>
        [ClientName("companionAxisMajorStroke")]
        public string CompanionAxisMajorStroke
        {
            get
            {
                return _companionAxisMajorStroke;
            }
            set
            {
                // Companion major stroke, kept separately from MajorStroke and ActualMajorStroke.
                _companionAxisMajorStroke = value;
                MarkDirty("CompanionAxisMajorStroke");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisMajorStrokeThickness member.
        /// </summary>
        [ClientName("companionAxisMajorStrokeThickness")]
        public double CompanionAxisMajorStrokeThickness
        {
            get
            {
                return _companionAxisMajorStrokeThickness;
            }
            set
            {
                _companionAxisMajorStrokeThickness = value;
                MarkDirty("CompanionAxisMajorStrokeThickness");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisMinorStroke member.
        /// </summary>
        [ClientName("companionAxisMinorStroke")]
        public string CompanionAxisMinorStroke
        {
            get
            {
                return _companionAxisMinorStroke;
            }
            set
            {
                _companionAxisMinorStroke = value;
                MarkDirty("CompanionAxisMinorStroke");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisMinorStrokeThickness member.
        /// </summary>
        [ClientName("companionAxisMinorStrokeThickness")]
        public double CompanionAxisMinorStrokeThickness
        {
            get
            {
                return _companionAxisMinorStrokeThickness;
            }
            set
            {
                _companionAxisMinorStrokeThickness = value;
                MarkDirty("CompanionAxisMinorStrokeThickness");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisTickStroke member.
        /// </summary>
        [ClientName("companionAxisTickStroke")]
        public string CompanionAxisTickStroke
        {
            get
            {
                return _companionAxisTickStroke;
            }
            set
            {
                _companionAxisTickStroke = value;
                MarkDirty("CompanionAxisTickStroke");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisTickLength member.
        /// </summary>
        [ClientName("companionAxisTickLength")]
        public double CompanionAxisTickLength
        {
            get
            {
                return _companionAxisTickLength;
            }
            set
            {
                // Companion tick length is separate from TickLength; setting one leaves the other
                // at its own value, 0.0 if never assigned.
                _companionAxisTickLength = value;
                MarkDirty("CompanionAxisTickLength");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisTickStrokeThickness member.
        /// </summary>
        [ClientName("companionAxisTickStrokeThickness")]
        public double CompanionAxisTickStrokeThickness
        {
            get
            {
                return _companionAxisTickStrokeThickness;
            }
            set
            {
                _companionAxisTickStrokeThickness = value;
                MarkDirty("CompanionAxisTickStrokeThickness");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisTitle member.
        /// </summary>
        [ClientName("companionAxisTitle")]
        public string CompanionAxisTitle
        {
            get
            {
                return _companionAxisTitle;
            }
            set
            {
                // Companion title text, stored and marked under "CompanionAxisTitle", separate
                // from Title.
                _companionAxisTitle = value;
                MarkDirty("CompanionAxisTitle");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisShouldAvoidAnnotationCollisions member.
        /// </summary>
        [ClientName("companionAxisShouldAvoidAnnotationCollisions")]
        public string CompanionAxisShouldAvoidAnnotationCollisions
        {
            get
            {
                return _companionAxisShouldAvoidAnnotationCollisions;
            }
            set
            {
                // String-typed counterpart of ShouldAvoidAnnotationCollisions. The two are stored
                // and marked separately.
                _companionAxisShouldAvoidAnnotationCollisions = value;
                MarkDirty("CompanionAxisShouldAvoidAnnotationCollisions");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisShouldAutoTruncateAnnotations member.
        /// </summary>
        [ClientName("companionAxisShouldAutoTruncateAnnotations")]
        public string CompanionAxisShouldAutoTruncateAnnotations
        {
            get
            {
                return _companionAxisShouldAutoTruncateAnnotations;
            }
            set
            {
                // Companion counterpart of ShouldAutoTruncateAnnotations, stored as text in its
                // own field.
                _companionAxisShouldAutoTruncateAnnotations = value;
                MarkDirty("CompanionAxisShouldAutoTruncateAnnotations");
            }
        }

        /// <summary>
        /// Gets and sets the _companionAxisShouldKeepAnnotationsInView member.
        /// </summary>
        [ClientName("companionAxisShouldKeepAnnotationsInView")]
        public string CompanionAxisShouldKeepAnnotationsInView
        {
            get
            {
                return _companionAxisShouldKeepAnnotationsInView;
            }
            set
            {
                // Companion counterpart of ShouldKeepAnnotationsInView, likewise text and marked
                // under its own name.
                _companionAxisShouldKeepAnnotationsInView = value;
                MarkDirty("CompanionAxisShouldKeepAnnotationsInView");
            }
        }

        /// <summary>
        /// Gets and sets the _rangeChanged member.
        /// </summary>
        [NativeProperty]
        [ClientName("rangeChangedRef")]
        public string RangeChangedRef
        {
            get
            {
                return _rangeChanged;
            }
            set
            {
                // The field is _rangeChanged, but the mark name is "RangeChangedRef", the property
                // name, as with every setter here.
                _rangeChanged = value;
                MarkDirty("RangeChangedRef");
            }
        }

        /// <summary>
        /// Gets and sets the _renderRequested member.
        /// </summary>
        [NativeProperty]
        [ClientName("renderRequestedRef")]
        public string RenderRequestedRef
        {
            get
            {
                return _renderRequested;
            }
            set
            {
                // Same pattern as RangeChangedRef: the field name has no Ref suffix and the marked
                // name does.
                _renderRequested = value;
                MarkDirty("RenderRequestedRef");
            }
        }

        /// <summary>
        /// Gets and sets the _label member.
        /// </summary>
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                // Label has no ClientName attribute, yet its setter calls MarkDirty("Label") like
                // every other property.
                _label = value;
                MarkDirty("Label");
            }
        }

        /// <summary>
        /// Gets and sets the _labelFontFamily member.
        /// </summary>
        public string LabelFontFamily
        {
            get
            {
                return _labelFontFamily;
            }
            set
            {
                // The font setters are marked under their C# names, such as "LabelFontFamily",
                // with no camel-case client name declared.
                _labelFontFamily = value;
                MarkDirty("LabelFontFamily");
            }
        }

        /// <summary>
        /// Gets and sets the _labelFontSize member.
        /// </summary>
        public double LabelFontSize
        {
            get
            {
                return _labelFontSize;
            }
            set
            {
                // A font size of 0 or less is stored unchanged, and an unset size reads 0.0.
                _labelFontSize = value;
                MarkDirty("LabelFontSize");
            }
        }

        /// <summary>
        /// Gets and sets the _labelFontWeight member.
        /// </summary>
        public string LabelFontWeight
        {
            get
            {
                return _labelFontWeight;
            }
            set
            {
                _labelFontWeight = value;
                MarkDirty("LabelFontWeight");
            }
        }

        /// <summary>
        /// Gets and sets the _labelFontStyle member.
        /// </summary>
        public string LabelFontStyle
        {
            get
            {
                return _labelFontStyle;
            }
            set
            {
                _labelFontStyle = value;
                MarkDirty("LabelFontStyle");
            }
        }

        /// <summary>
        /// Gets and sets the _titleFontFamily member.
        /// </summary>
        public string TitleFontFamily
        {
            get
            {
                return _titleFontFamily;
            }
            set
            {
                // Title fonts are separate fields from label fonts; setting LabelFontFamily does
                // not change TitleFontFamily.
                _titleFontFamily = value;
                MarkDirty("TitleFontFamily");
            }
        }

        /// <summary>
        /// Gets and sets the _titleFontSize member.
        /// </summary>
        public double TitleFontSize
        {
            get
            {
                return _titleFontSize;
            }
            set
            {
                // Unchecked double, the same as LabelFontSize.
                _titleFontSize = value;
                MarkDirty("TitleFontSize");
            }
        }

        /// <summary>
        /// Gets and sets the _titleFontWeight member.
        /// </summary>
        public string TitleFontWeight
        {
            get
            {
                return _titleFontWeight;
            }
            set
            {
                _titleFontWeight = value;
                MarkDirty("TitleFontWeight");
            }
        }

        /// <summary>
        /// Gets and sets the _titleFontStyle member.
        /// </summary>
        public string TitleFontStyle
        {
            get
            {
                return _titleFontStyle;
            }
            set
            {
                _titleFontStyle = value;
                MarkDirty("TitleFontStyle");
            }
        }

        /// <summary>
        /// Gets and sets the _labelVisibility member.
        /// </summary>
        public string LabelVisibility
        {
            get
            {
                return _labelVisibility;
            }
            set
            {
                // Visibility is kept as text: null when never assigned, otherwise the exact string
                // given, marked under "LabelVisibility".
                _labelVisibility = value;
                MarkDirty("LabelVisibility");
            }
        }

        #endregion // Public Properties
    }
}
