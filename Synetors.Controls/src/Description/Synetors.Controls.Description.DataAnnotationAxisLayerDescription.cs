/*
 * Holds the annotation settings of a data annotation axis layer. These cover label display and
 * visibility; text, background and border colors with their modes, shifts and match-layer flags;
 * padding, border radius and thickness; value precision; the target axis and mode; and a badge.
 * The class is abstract, so only subclasses are ever created, and it overrides Type from
 * AnnotationLayerDescription. Every setter stores the value and then calls MarkDirty with the
 * PascalCase property name, while ClientName gives the camelCase name. No setter validates, clamps
 * or compares values, so doubles may be negative or NaN and strings may be null.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public abstract class DataAnnotationAxisLayerDescription : AnnotationLayerDescription
    {
        /// <summary>
        /// Thirty-two backing fields follow, one per property. The constructor sets nothing, so
        /// bools start false, numbers start at 0 and strings start null until a setter runs.
        /// </summary>
        private string _annotationLabelDisplayMode;
        private bool _annotationLabelVisible;
        /// <summary>
        /// Text color is split into four parts: a color string, a mode string, a numeric shift and
        /// a match-layer flag. The background and border groups below repeat the same four-part
        /// pattern.
        /// </summary>
        private string _annotationTextColor;
        private string _annotationTextColorMode;
        private double _annotationTextColorShift;
        private bool _annotationTextColorMatchLayer;
        private string _annotationBackground;
        private double _annotationBorderRadius;
        private string _annotationBackgroundMode;
        private double _annotationBackgroundShift;
        private bool _annotationBackgroundMatchLayer;
        private bool _annotationBorderMatchLayer;
        private string _annotationBorderColor;
        private string _annotationBorderMode;
        private double _annotationBorderShift;
        /// <summary>
        /// Padding is stored as four separate doubles, so each side passes its own name to
        /// MarkDirty.
        /// </summary>
        private double _annotationPaddingBottom;
        private double _annotationPaddingLeft;
        private double _annotationPaddingRight;
        private double _annotationPaddingTop;
        private double _annotationBorderThickness;
        /// <summary>
        /// Max and min precision are independent ints with no cross-check. For example, setting
        /// MinPrecision to 4 and MaxPrecision to 2 stores both as given.
        /// </summary>
        private int _annotationValueMaxPrecision;
        private int _annotationValueMinPrecision;
        /// <summary>
        /// The target axis is held only as a string. This class holds no axis object and resolves
        /// nothing.
        /// </summary>
        private string _targetAxisRef;
        private string _targetMode;
        /// <summary>
        /// Eight badge fields follow. AnnotationBadgeEnabled is a separate flag, and setting the
        /// other badge values does not change it.
        /// </summary>
        private bool _annotationBadgeEnabled;
        private string _annotationBadgeBackground;
        private string _annotationBadgeOutline;
        private double _annotationBadgeOutlineThickness;
        private double _annotationBadgeCornerRadius;
        private string _annotationBadgeImagePath;
        private double _annotationBadgeSize;
        private double _annotationBadgeMargin;
        /// <summary>
        /// Overrides the Type inherited from AnnotationLayerDescription and returns
        /// DataAnnotationAxisLayer. Subclasses may override it again.
        /// </summary>
        public override string Type
        {
            get {
                return "DataAnnotationAxisLayer";
            }
        }
        /// <summary>
        /// This is a public constructor of an abstract class, so it runs only while a subclass is
        /// being constructed. It leaves every field at its default.
        /// </summary>
        public DataAnnotationAxisLayerDescription()
        {
        }
        /// <summary>
        /// AnnotationLabelDisplayMode is a free string. Any value, including null or empty, is
        /// stored as given before MarkDirty is called.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationLabelDisplayMode")]
        public string AnnotationLabelDisplayMode
        {
            get {
                return this._annotationLabelDisplayMode;
            }
            set {
                this._annotationLabelDisplayMode = value;
                MarkDirty("AnnotationLabelDisplayMode");
            }
        }
        /// <summary>
        /// The visibility flag is independent of AnnotationLabelDisplayMode. This class keeps both
        /// without reconciling them.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationLabelVisible")]
        public bool AnnotationLabelVisible
        {
            get {
                return this._annotationLabelVisible;
            }
            set {
                this._annotationLabelVisible = value;
                MarkDirty("AnnotationLabelVisible");
            }
        }
        /// <summary>
        /// The color is kept as text and no parsing happens here, so a malformed color string is
        /// accepted.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationTextColor")]
        public string AnnotationTextColor
        {
            get {
                return this._annotationTextColor;
            }
            set {
                this._annotationTextColor = value;
                MarkDirty("AnnotationTextColor");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationTextColorMode")]
        public string AnnotationTextColorMode
        {
            get {
                return this._annotationTextColorMode;
            }
            set {
                this._annotationTextColorMode = value;
                MarkDirty("AnnotationTextColorMode");
            }
        }
        /// <summary>
        /// The shift is a double with no range check. For example, 1.5, -0.3 and NaN are all stored
        /// as given.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationTextColorShift")]
        public double AnnotationTextColorShift
        {
            get {
                return this._annotationTextColorShift;
            }
            set {
                this._annotationTextColorShift = value;
                MarkDirty("AnnotationTextColorShift");
            }
        }
        /// <summary>
        /// The match-layer flag is stored beside AnnotationTextColor, and both are kept even when
        /// set together. Any precedence between them is outside this class.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationTextColorMatchLayer")]
        public bool AnnotationTextColorMatchLayer
        {
            get {
                return this._annotationTextColorMatchLayer;
            }
            set {
                this._annotationTextColorMatchLayer = value;
                MarkDirty("AnnotationTextColorMatchLayer");
            }
        }
        /// <summary>
        /// When AnnotationBackgroundMatchLayer is also set, this class stores both it and this
        /// color, leaving the choice to whoever reads them.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationBackground")]
        public string AnnotationBackground
        {
            get {
                return this._annotationBackground;
            }
            set {
                this._annotationBackground = value;
                MarkDirty("AnnotationBackground");
            }
        }
        /// <summary>
        /// The radius is a double, and a negative value is stored without clamping.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationBorderRadius")]
        public double AnnotationBorderRadius
        {
            get {
                return this._annotationBorderRadius;
            }
            set {
                this._annotationBorderRadius = value;
                MarkDirty("AnnotationBorderRadius");
            }
        }
        /// <summary>
        /// The background mode and shift are kept separately from the color, so changing the mode
        /// does not reset the shift.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationBackgroundMode")]
        public string AnnotationBackgroundMode
        {
            get {
                return this._annotationBackgroundMode;
            }
            set {
                this._annotationBackgroundMode = value;
                MarkDirty("AnnotationBackgroundMode");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationBackgroundShift")]
        public double AnnotationBackgroundShift
        {
            get {
                return this._annotationBackgroundShift;
            }
            set {
                this._annotationBackgroundShift = value;
                MarkDirty("AnnotationBackgroundShift");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationBackgroundMatchLayer")]
        public bool AnnotationBackgroundMatchLayer
        {
            get {
                return this._annotationBackgroundMatchLayer;
            }
            set {
                this._annotationBackgroundMatchLayer = value;
                MarkDirty("AnnotationBackgroundMatchLayer");
            }
        }
        /// <summary>
        /// Setting this flag does not clear AnnotationBorderColor or AnnotationBorderMode; all
        /// three values are kept.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationBorderMatchLayer")]
        public bool AnnotationBorderMatchLayer
        {
            get {
                return this._annotationBorderMatchLayer;
            }
            set {
                this._annotationBorderMatchLayer = value;
                MarkDirty("AnnotationBorderMatchLayer");
            }
        }
        /// <summary>
        /// The border color is held as text with no parsing, the same as the text and background
        /// colors.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationBorderColor")]
        public string AnnotationBorderColor
        {
            get {
                return this._annotationBorderColor;
            }
            set {
                this._annotationBorderColor = value;
                MarkDirty("AnnotationBorderColor");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationBorderMode")]
        public string AnnotationBorderMode
        {
            get {
                return this._annotationBorderMode;
            }
            set {
                this._annotationBorderMode = value;
                MarkDirty("AnnotationBorderMode");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationBorderShift")]
        public double AnnotationBorderShift
        {
            get {
                return this._annotationBorderShift;
            }
            set {
                this._annotationBorderShift = value;
                MarkDirty("AnnotationBorderShift");
            }
        }
        /// <summary>
        /// Each padding side is a separate double. Setting one, for example Bottom to 4, leaves the
        /// other three at their current values.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationPaddingBottom")]
        public double AnnotationPaddingBottom
        {
            get {
                return this._annotationPaddingBottom;
            }
            set {
                this._annotationPaddingBottom = value;
                MarkDirty("AnnotationPaddingBottom");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationPaddingLeft")]
        public double AnnotationPaddingLeft
        {
            get {
                return this._annotationPaddingLeft;
            }
            set {
                this._annotationPaddingLeft = value;
                MarkDirty("AnnotationPaddingLeft");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationPaddingRight")]
        public double AnnotationPaddingRight
        {
            get {
                return this._annotationPaddingRight;
            }
            set {
                this._annotationPaddingRight = value;
                MarkDirty("AnnotationPaddingRight");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationPaddingTop")]
        public double AnnotationPaddingTop
        {
            get {
                return this._annotationPaddingTop;
            }
            set {
                this._annotationPaddingTop = value;
                MarkDirty("AnnotationPaddingTop");
            }
        }
        /// <summary>
        /// Border thickness is a double with no lower bound, so 0 or a negative number is stored as
        /// given.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationBorderThickness")]
        public double AnnotationBorderThickness
        {
            get {
                return this._annotationBorderThickness;
            }
            set {
                this._annotationBorderThickness = value;
                MarkDirty("AnnotationBorderThickness");
            }
        }
        /// <summary>
        /// Max precision is written independently of min precision. The setter does not swap or
        /// adjust the pair.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationValueMaxPrecision")]
        public int AnnotationValueMaxPrecision
        {
            get {
                return this._annotationValueMaxPrecision;
            }
            set {
                this._annotationValueMaxPrecision = value;
                MarkDirty("AnnotationValueMaxPrecision");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationValueMinPrecision")]
        public int AnnotationValueMinPrecision
        {
            get {
                return this._annotationValueMinPrecision;
            }
            set {
                this._annotationValueMinPrecision = value;
                MarkDirty("AnnotationValueMinPrecision");
            }
        }
        /// <summary>
        /// Only the string reference is stored. Changing it does not touch TargetMode, which is set
        /// separately below.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("targetAxisRef")]
        public string TargetAxisRef
        {
            get {
                return this._targetAxisRef;
            }
            set {
                this._targetAxisRef = value;
                MarkDirty("TargetAxisRef");
            }
        }
        /// <summary>
        /// TargetMode is a free string, and this class does not check it against any allowed
        /// values.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("targetMode")]
        public string TargetMode
        {
            get {
                return this._targetMode;
            }
            set {
                this._targetMode = value;
                MarkDirty("TargetMode");
            }
        }
        /// <summary>
        /// Disabling the badge leaves all the other badge fields intact, so they are still set if
        /// the badge is enabled again.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationBadgeEnabled")]
        public bool AnnotationBadgeEnabled
        {
            get {
                return this._annotationBadgeEnabled;
            }
            set {
                this._annotationBadgeEnabled = value;
                MarkDirty("AnnotationBadgeEnabled");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationBadgeBackground")]
        public string AnnotationBadgeBackground
        {
            get {
                return this._annotationBadgeBackground;
            }
            set {
                this._annotationBadgeBackground = value;
                MarkDirty("AnnotationBadgeBackground");
            }
        }
        /// <summary>
        /// The outline color and AnnotationBadgeOutlineThickness are separate values. A color with
        /// a thickness of 0 is still stored as both.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationBadgeOutline")]
        public string AnnotationBadgeOutline
        {
            get {
                return this._annotationBadgeOutline;
            }
            set {
                this._annotationBadgeOutline = value;
                MarkDirty("AnnotationBadgeOutline");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationBadgeOutlineThickness")]
        public double AnnotationBadgeOutlineThickness
        {
            get {
                return this._annotationBadgeOutlineThickness;
            }
            set {
                this._annotationBadgeOutlineThickness = value;
                MarkDirty("AnnotationBadgeOutlineThickness");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationBadgeCornerRadius")]
        public double AnnotationBadgeCornerRadius
        {
            get {
                return this._annotationBadgeCornerRadius;
            }
            set {
                this._annotationBadgeCornerRadius = value;
                MarkDirty("AnnotationBadgeCornerRadius");
            }
        }
        /// <summary>
        /// The image path is stored as text only; it is not checked or loaded here.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationBadgeImagePath")]
        public string AnnotationBadgeImagePath
        {
            get {
                return this._annotationBadgeImagePath;
            }
            set {
                this._annotationBadgeImagePath = value;
                MarkDirty("AnnotationBadgeImagePath");
            }
        }
        /// <summary>
        /// Size and margin are independent doubles, so a margin larger than the size is accepted.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("annotationBadgeSize")]
        public double AnnotationBadgeSize
        {
            get {
                return this._annotationBadgeSize;
            }
            set {
                this._annotationBadgeSize = value;
                MarkDirty("AnnotationBadgeSize");
            }
        }
        [System.Runtime.CompilerServices.ClientName("annotationBadgeMargin")]
        public double AnnotationBadgeMargin
        {
            get {
                return this._annotationBadgeMargin;
            }
            set {
                this._annotationBadgeMargin = value;
                // As in every setter of this class, MarkDirty runs after the field is assigned, so
                // the new value is already in place when it is called.
                MarkDirty("AnnotationBadgeMargin");
            }
        }
    }
}
