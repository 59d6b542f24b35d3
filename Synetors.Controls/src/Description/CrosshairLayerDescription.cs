using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: The data visualization layer for displaying crosshair lines and annotations.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CrosshairLayerDescription : AnnotationLayerDescription {
        /// <summary>
        /// Brush-valued settings are kept as strings; the metadata registers them as "Brush" so the
        /// string is converted when the description is applied.
        /// </summary>
        private string _horizontalLineStroke;
        private string _verticalLineStroke;
        private string _targetSeriesName;
        /// <summary>
        /// Holds a data reference rather than the series object, so the description stays
        /// serializable as plain strings.
        /// </summary>
        private string _targetSeriesRef;
        private bool _useInterpolation;
        private bool _isAxisAnnotationEnabled;
        private string _xAxisAnnotationTextColor;
        private string _xAxisAnnotationBackground;
        private double _xAxisAnnotationBackgroundCornerRadius;
        /// <summary>
        /// Stored as int because the metadata registers it as "Number:int", unlike the other
        /// numeric settings, which are doubles.
        /// </summary>
        private int _xAxisAnnotationInterpolatedValuePrecision;
        private string _xAxisAnnotationOutline;
        private double _xAxisAnnotationPaddingLeft;
        private double _xAxisAnnotationPaddingTop;
        private double _xAxisAnnotationPaddingRight;
        private double _xAxisAnnotationPaddingBottom;
        private double _yAxisAnnotationPaddingLeft;
        private double _yAxisAnnotationPaddingTop;
        private double _yAxisAnnotationPaddingRight;
        private double _yAxisAnnotationPaddingBottom;
        private double _xAxisAnnotationStrokeThickness;
        private string _yAxisAnnotationTextColor;
        private string _yAxisAnnotationBackground;
        private double _yAxisAnnotationBackgroundCornerRadius;
        private int _yAxisAnnotationInterpolatedValuePrecision;
        private string _yAxisAnnotationOutline;
        private double _yAxisAnnotationStrokeThickness;
        /// <summary>
        /// Visibility is kept as the enum member's name; the metadata lists "Visible" and
        /// "Collapsed" as the accepted names.
        /// </summary>
        private string _verticalLineVisibility;
        private string _horizontalLineVisibility;
        private bool _skipUnknownValues;
        private bool _skipAxisAnnotationOnZeroValueFragments;
        private bool _skipAxisAnnotationOnInvalidData;
        /// <summary>
        /// The backing fields drop the "Ref" suffix, while the public properties and their dirty
        /// keys keep it.
        /// </summary>
        private string _xAxisAnnotationFormatLabel;
        private string _yAxisAnnotationFormatLabel;

        /// <summary>
        /// Type name for description and assoiciation of legacy properties with presentation.
        /// </summary>
        public override string Type {
            get {
                // This name must match the key used in CrosshairLayerDescriptionMetadata.Register,
                // or configurations built by name will not find this type.
                return "CrosshairLayer";
            }
        }

        /// <summary>
        /// Creates an instance of the CrosshairLayerDescription class.
        /// </summary>
        public CrosshairLayerDescription() {
        }

        /// <summary>
        /// Gets or sets the brush that will be used to fill the crosshair line along the y axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("horizontalLineStroke")]
        public string HorizontalLineStroke {
            get {
                return this._horizontalLineStroke;
            }
            set {
                this._horizontalLineStroke = value;
                // Every setter marks its property dirty under the exact key used in the metadata
                // dictionary, so only changed settings are applied; a mismatched key would leave a
                // change unrecorded.
                this.MarkDirty("HorizontalLineStroke");
            }
        }

        /// <summary>
        /// Gets or sets the brush that will be used to fill the crosshair line along the x axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("verticalLineStroke")]
        public string VerticalLineStroke {
            get {
                return this._verticalLineStroke;
            }
            set {
                this._verticalLineStroke = value;
                this.MarkDirty("VerticalLineStroke");
            }
        }

        /// <summary>
        /// Gets or sets the name of the series CrosshairLayer should get data from.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("targetSeriesName")]
        public string TargetSeriesName {
            get {
                return this._targetSeriesName;
            }
            set {
                this._targetSeriesName = value;
                // TargetSeriesName and TargetSeriesRef are independent settings; setting one does
                // not clear the other.
                this.MarkDirty("TargetSeriesName");
            }
        }

        /// <summary>
        /// Gets or sets the name of the series CrosshairLayer should get data from.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("targetSeriesRef")]
        public string TargetSeriesRef {
            get {
                return this._targetSeriesRef;
            }
            set {
                this._targetSeriesRef = value;
                // The ref is resolved through the metadata entry "DataRef::object", which names
                // TargetSeries as the target property on both platform variants.
                this.MarkDirty("TargetSeriesRef");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the crosshair should snap to existing data value or use interpolation.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("useInterpolation")]
        public bool UseInterpolation {
            get {
                return this._useInterpolation;
            }
            set {
                this._useInterpolation = value;
                this.MarkDirty("UseInterpolation");
            }
        }

        /// <summary>
        /// Gets or sets whether the axis annotations are displayed.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("isAxisAnnotationEnabled")]
        public bool IsAxisAnnotationEnabled {
            get {
                return this._isAxisAnnotationEnabled;
            }
            set {
                this._isAxisAnnotationEnabled = value;
                this.MarkDirty("IsAxisAnnotationEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the color of text inside the annotation on x axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationTextColor")]
        public string XAxisAnnotationTextColor {
            get {
                return this._xAxisAnnotationTextColor;
            }
            set {
                this._xAxisAnnotationTextColor = value;
                this.MarkDirty("XAxisAnnotationTextColor");
            }
        }

        /// <summary>
        /// Gets or sets the color of the annotation on x axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationBackground")]
        public string XAxisAnnotationBackground {
            get {
                return this._xAxisAnnotationBackground;
            }
            set {
                this._xAxisAnnotationBackground = value;
                this.MarkDirty("XAxisAnnotationBackground");
            }
        }

        /// <summary>
        /// Gets or sets the corner radius of the annotation on x axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationBackgroundCornerRadius")]
        public double XAxisAnnotationBackgroundCornerRadius {
            get {
                return this._xAxisAnnotationBackgroundCornerRadius;
            }
            set {
                this._xAxisAnnotationBackgroundCornerRadius = value;
                // Values are stored as given; no range check is made here, so a negative radius
                // passes through unchanged.
                this.MarkDirty("XAxisAnnotationBackgroundCornerRadius");
            }
        }

        /// <summary>
        /// Gets or sets the number of digits a non-integer value in the annotation on x axis should be rounded to.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationInterpolatedValuePrecision")]
        public int XAxisAnnotationInterpolatedValuePrecision {
            get {
                return this._xAxisAnnotationInterpolatedValuePrecision;
            }
            set {
                this._xAxisAnnotationInterpolatedValuePrecision = value;
                // No clamping is done, so a negative precision is stored as given.
                this.MarkDirty("XAxisAnnotationInterpolatedValuePrecision");
            }
        }

        /// <summary>
        /// Gets or sets the color of the border of the annotation on x axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationOutline")]
        public string XAxisAnnotationOutline {
            get {
                return this._xAxisAnnotationOutline;
            }
            set {
                this._xAxisAnnotationOutline = value;
                this.MarkDirty("XAxisAnnotationOutline");
            }
        }

        /// <summary>
        /// Gets or sets the left padding of the annotation on x axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationPaddingLeft")]
        public double XAxisAnnotationPaddingLeft {
            get {
                return this._xAxisAnnotationPaddingLeft;
            }
            set {
                this._xAxisAnnotationPaddingLeft = value;
                this.MarkDirty("XAxisAnnotationPaddingLeft");
            }
        }

        /// <summary>
        /// Gets or sets the top padding of the annotation on x axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationPaddingTop")]
        public double XAxisAnnotationPaddingTop {
            get {
                return this._xAxisAnnotationPaddingTop;
            }
            set {
                this._xAxisAnnotationPaddingTop = value;
                this.MarkDirty("XAxisAnnotationPaddingTop");
            }
        }

        /// <summary>
        /// Gets or sets the right padding of the annotation on x axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationPaddingRight")]
        public double XAxisAnnotationPaddingRight {
            get {
                return this._xAxisAnnotationPaddingRight;
            }
            set {
                this._xAxisAnnotationPaddingRight = value;
                this.MarkDirty("XAxisAnnotationPaddingRight");
            }
        }

        /// <summary>
        /// Gets or sets the bottom padding of the annotation on x axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationPaddingBottom")]
        public double XAxisAnnotationPaddingBottom {
            get {
                return this._xAxisAnnotationPaddingBottom;
            }
            set {
                this._xAxisAnnotationPaddingBottom = value;
                this.MarkDirty("XAxisAnnotationPaddingBottom");
            }
        }

        /// <summary>
        /// Gets or sets the left padding of the annotation on y axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationPaddingLeft")]
        public double YAxisAnnotationPaddingLeft {
            get {
                return this._yAxisAnnotationPaddingLeft;
            }
            set {
                this._yAxisAnnotationPaddingLeft = value;
                this.MarkDirty("YAxisAnnotationPaddingLeft");
            }
        }

        /// <summary>
        /// Gets or sets the top padding of the annotation on y axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationPaddingTop")]
        public double YAxisAnnotationPaddingTop {
            get {
                return this._yAxisAnnotationPaddingTop;
            }
            set {
                this._yAxisAnnotationPaddingTop = value;
                this.MarkDirty("YAxisAnnotationPaddingTop");
            }
        }

        /// <summary>
        /// Gets or sets the right padding of the annotation on y axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationPaddingRight")]
        public double YAxisAnnotationPaddingRight {
            get {
                return this._yAxisAnnotationPaddingRight;
            }
            set {
                this._yAxisAnnotationPaddingRight = value;
                this.MarkDirty("YAxisAnnotationPaddingRight");
            }
        }

        /// <summary>
        /// Gets or sets the bottom padding of the annotation on y axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationPaddingBottom")]
        public double YAxisAnnotationPaddingBottom {
            get {
                return this._yAxisAnnotationPaddingBottom;
            }
            set {
                this._yAxisAnnotationPaddingBottom = value;
                this.MarkDirty("YAxisAnnotationPaddingBottom");
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the border of the annotation on x axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationStrokeThickness")]
        public double XAxisAnnotationStrokeThickness {
            get {
                return this._xAxisAnnotationStrokeThickness;
            }
            set {
                this._xAxisAnnotationStrokeThickness = value;
                this.MarkDirty("XAxisAnnotationStrokeThickness");
            }
        }

        /// <summary>
        /// Gets or sets the color of text inside the annotation on y axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationTextColor")]
        public string YAxisAnnotationTextColor {
            get {
                return this._yAxisAnnotationTextColor;
            }
            set {
                this._yAxisAnnotationTextColor = value;
                this.MarkDirty("YAxisAnnotationTextColor");
            }
        }

        /// <summary>
        /// Gets or sets the color of the annotation on y axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationBackground")]
        public string YAxisAnnotationBackground {
            get {
                return this._yAxisAnnotationBackground;
            }
            set {
                this._yAxisAnnotationBackground = value;
                this.MarkDirty("YAxisAnnotationBackground");
            }
        }

        /// <summary>
        /// Gets or sets the corner radius of the annotation on y axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationBackgroundCornerRadius")]
        public double YAxisAnnotationBackgroundCornerRadius {
            get {
                return this._yAxisAnnotationBackgroundCornerRadius;
            }
            set {
                this._yAxisAnnotationBackgroundCornerRadius = value;
                this.MarkDirty("YAxisAnnotationBackgroundCornerRadius");
            }
        }

        /// <summary>
        /// Gets or sets the number of digits a non-integer value in the annotation on y axis should be rounded to.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationInterpolatedValuePrecision")]
        public int YAxisAnnotationInterpolatedValuePrecision {
            get {
                return this._yAxisAnnotationInterpolatedValuePrecision;
            }
            set {
                this._yAxisAnnotationInterpolatedValuePrecision = value;
                this.MarkDirty("YAxisAnnotationInterpolatedValuePrecision");
            }
        }

        /// <summary>
        /// Gets or sets the color of the border of the annotation on y axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationOutline")]
        public string YAxisAnnotationOutline {
            get {
                return this._yAxisAnnotationOutline;
            }
            set {
                this._yAxisAnnotationOutline = value;
                this.MarkDirty("YAxisAnnotationOutline");
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the border of the annotation on y axis.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationStrokeThickness")]
        public double YAxisAnnotationStrokeThickness {
            get {
                return this._yAxisAnnotationStrokeThickness;
            }
            set {
                this._yAxisAnnotationStrokeThickness = value;
                this.MarkDirty("YAxisAnnotationStrokeThickness");
            }
        }

        /// <summary>
        /// Gets or sets visibility of the vertical line of the crosshair. If switched, the horizontal line takes over the whole area.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("verticalLineVisibility")]
        public string VerticalLineVisibility {
            get {
                return this._verticalLineVisibility;
            }
            set {
                this._verticalLineVisibility = value;
                // Any string is accepted here; only names listed under
                // "VerticalLineVisibility@names" in the metadata are expected to map onto
                // Visibility.
                this.MarkDirty("VerticalLineVisibility");
            }
        }

        /// <summary>
        /// Gets or sets visibility of the horizontal line of the crosshair. If switched, the vertical line takes over the whole area.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("horizontalLineVisibility")]
        public string HorizontalLineVisibility {
            get {
                return this._horizontalLineVisibility;
            }
            set {
                this._horizontalLineVisibility = value;
                // Any string is accepted here; only names listed under
                // "HorizontalLineVisibility@names" in the metadata are expected to map onto
                // Visibility.
                this.MarkDirty("HorizontalLineVisibility");
            }
        }

        /// <summary>
        /// Gets or sets whether unknown fragment values should be skipped during interpolation.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("skipUnknownValues")]
        public bool SkipUnknownValues {
            get {
                return this._skipUnknownValues;
            }
            set {
                this._skipUnknownValues = value;
                this.MarkDirty("SkipUnknownValues");
            }
        }

        /// <summary>
        /// Gets or sets whether value resolving should be skipped on fragments where value is 0.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("skipAxisAnnotationOnZeroValueFragments")]
        public bool SkipAxisAnnotationOnZeroValueFragments {
            get {
                return this._skipAxisAnnotationOnZeroValueFragments;
            }
            set {
                this._skipAxisAnnotationOnZeroValueFragments = value;
                this.MarkDirty("SkipAxisAnnotationOnZeroValueFragments");
            }
        }

        /// <summary>
        /// Gets or sets whether value resolving should be skipped on fragments where data values are considered invalid.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("skipAxisAnnotationOnInvalidData")]
        public bool SkipAxisAnnotationOnInvalidData {
            get {
                return this._skipAxisAnnotationOnInvalidData;
            }
            set {
                this._skipAxisAnnotationOnInvalidData = value;
                this.MarkDirty("SkipAxisAnnotationOnInvalidData");
            }
        }

        /// <summary>
        /// Gets or sets event reference that provides format label associated with xAxis annotation.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("xAxisAnnotationFormatLabelRef")]
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        public string XAxisAnnotationFormatLabelRef {
            get {
                // Holds the name of an event handler reference, not a format string; the metadata
                // ties it to AxisFormatLabelHandler and the xAxisAnnotationFormatLabel event.
                return this._xAxisAnnotationFormatLabel;
            }
            set {
                this._xAxisAnnotationFormatLabel = value;
                this.MarkDirty("XAxisAnnotationFormatLabelRef");
            }
        }

        /// <summary>
        /// Gets or sets event reference that provides format label associated with yAxis annotation.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("yAxisAnnotationFormatLabelRef")]
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        public string YAxisAnnotationFormatLabelRef {
            get {
                // Holds the name of an event handler reference; the metadata ties it to
                // AxisFormatLabelHandler and the yAxisAnnotationFormatLabel event.
                return this._yAxisAnnotationFormatLabel;
            }
            set {
                this._yAxisAnnotationFormatLabel = value;
                this.MarkDirty("YAxisAnnotationFormatLabelRef");
            }
        }
    }
}
