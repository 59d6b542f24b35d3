/*
 * Maps an axis shape annotation's fill, outline, thickness and overlay-label settings between WPF
 * dependency properties and the JSON dictionary of the chart description. Each setting is a
 * dependency property with a registered default and a change callback that passes the old and new
 * values to RaisePropertyChanged; the CLR properties only wrap GetValue and SetValue.
 * FromJsonProps runs after the base reader and copies over each present key of the right JSON
 * type. ToJsonHelper extends the base dictionary and writes a key only when its property has left
 * its default: a null brush, a NaN number, an Auto enum or a true visibility flag is left out.
 * OverlayTextStyle sits outside the property system in a plain field and travels as a nested
 * object through JsonToFontInfo and FontInfoToJson.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Synetors;
using Synetors.Controls.Description;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Base for shape annotations on an axis. It keeps the shape's fill, outline and thickness and
    /// the overlay label's settings as dependency properties, and reads and writes them through the
    /// chart's JSON description. The unset default of each setting is the value that ToJsonHelper
    /// leaves out of the output.
    /// </summary>
    [Widget]
    [DontObfuscate]
    public abstract class UserShapeAnnotation : UserAxisAnnotation
    {
        /// <summary>
        /// These names are passed to DependencyProperty.Register and to RaisePropertyChanged, so
        /// each must stay equal to its CLR property name for binding and change notification to
        /// line up.
        /// </summary>
        internal const string ValueDisplayModePropertyName = "ValueDisplayMode";
        /// <summary>
        /// The JSON keys in FromJsonProps and ToJsonHelper are separate camel-case literals, not
        /// these constants, so renaming a constant changes registration and notification but leaves
        /// the JSON format as it is.
        /// </summary>
        internal const string ShapeBackgroundPropertyName = "ShapeBackground";
        internal const string ShapeOutlinePropertyName = "ShapeOutline";
        internal const string ShapeThicknessPropertyName = "ShapeThickness";
        internal const string OverlayTextPropertyName = "OverlayText";
        internal const string OverlayTextLocationPropertyName = "OverlayTextLocation";
        internal const string OverlayTextHorizontalMarginPropertyName = "OverlayTextHorizontalMargin";
        internal const string OverlayTextVerticalMarginPropertyName = "OverlayTextVerticalMargin";
        internal const string OverlayTextHorizontalPaddingPropertyName = "OverlayTextHorizontalPadding";
        internal const string OverlayTextVerticalPaddingPropertyName = "OverlayTextVerticalPadding";
        internal const string OverlayTextAnglePropertyName = "OverlayTextAngle";
        internal const string OverlayTextColorPropertyName = "OverlayTextColor";
        internal const string OverlayTextColorShiftPropertyName = "OverlayTextColorShift";
        internal const string OverlayTextColorModePropertyName = "OverlayTextColorMode";
        internal const string OverlayTextBackgroundPropertyName = "OverlayTextBackground";
        internal const string OverlayTextBackgroundShiftPropertyName = "OverlayTextBackgroundShift";
        internal const string OverlayTextBackgroundModePropertyName = "OverlayTextBackgroundMode";
        internal const string OverlayTextBorderColorPropertyName = "OverlayTextBorderColor";
        internal const string OverlayTextBorderRadiusPropertyName = "OverlayTextBorderRadius";
        internal const string OverlayTextBorderThicknessPropertyName = "OverlayTextBorderThickness";
        internal const string OverlayTextBorderShiftPropertyName = "OverlayTextBorderShift";
        internal const string OverlayTextBorderModePropertyName = "OverlayTextBorderMode";
        internal const string OverlayTextVisiblePropertyName = "OverlayTextVisible";
        /// <summary>
        /// The five font names below have no JSON key in this class; they are used only for
        /// registration and change notification.
        /// </summary>
        internal const string OverlayTextFontFamilyPropertyName = "OverlayTextFontFamily";
        internal const string OverlayTextFontSizePropertyName = "OverlayTextFontSize";
        internal const string OverlayTextFontStretchPropertyName = "OverlayTextFontStretch";
        internal const string OverlayTextFontStylePropertyName = "OverlayTextFontStyle";
        internal const string OverlayTextFontWeightPropertyName = "OverlayTextFontWeight";

        /// <summary>
        /// Applies only the keys that are present with the expected JSON type. Absent or mistyped
        /// keys leave the current value untouched, so loading onto an annotation that was already
        /// configured merges rather than resets.
        /// </summary>
        internal override void FromJsonProps(JsonDictionaryObject obj)
        {
            // The base class reads its own keys first, so the axis-level settings are in place
            // before the shape and overlay settings are applied.
            base.FromJsonProps(obj);

            // HasString checks the JSON type, so a number under this key, such as 2, is ignored
            // rather than treated as an enum value.
            if (obj.HasString("valueDisplayMode"))
            {
                string modeStr = obj.GetString("valueDisplayMode");
                // The Auto initializer never survives: TryParse overwrites the out value in every
                // case, and when parsing fails the result is discarded by the if.
                DataAnnotationDisplayMode mode = DataAnnotationDisplayMode.Auto;
                // The parse ignores case, so "auto" and "Auto" both match. Text that does not
                // parse is skipped and the property keeps its value. Enum.TryParse also accepts
                // numeric text such as "3", even when no member has that value.
                if (Enum.TryParse(modeStr, true, out mode))
                {
                    // The assignment goes through SetValue, so the registered callback raises a
                    // change only if the parsed mode differs from the current effective value.
                    this.ValueDisplayMode = mode;
                }
            }

            // Whatever StringToBrush returns is stored with no null check; if it yields null, the
            // brush ends up unset, and ToJsonHelper then leaves the key out as it does for the
            // default.
            if (obj.HasString("shapeBackground"))
            {
                // The converted brush is assigned as returned. Later loads replace it rather than
                // merge with it.
                this.ShapeBackground = CSSColorUtil.StringToBrush(obj.GetString("shapeBackground"));
            }

            // Same string-to-brush path as shapeBackground. Outline and background are read
            // independently, so either can be set without the other.
            if (obj.HasString("shapeOutline"))
            {
                this.ShapeOutline = CSSColorUtil.StringToBrush(obj.GetString("shapeOutline"));
            }

            // HasNumber rejects numeric text, so "2" as a string is skipped. A number 0 is
            // applied, and since 0 is not NaN, ToJsonHelper writes it back as 0.
            if (obj.HasNumber("shapeThickness"))
            {
                // Numbers are applied without range checks. A negative or zero thickness reaches
                // the property unchanged.
                this.ShapeThickness = obj.GetNumber("shapeThickness");
            }

            if (obj.HasString("overlayText"))
            {
                // An empty string is a present string, so it replaces any earlier text. It does
                // not restore the null default.
                this.OverlayText = obj.GetString("overlayText");
            }

            // Same parse pattern as valueDisplayMode. For example, "AUTO" parses to Auto and is
            // assigned; ToJsonHelper then leaves the key out again, so explicit Auto and absent
            // key load the same way.
            if (obj.HasString("overlayTextLocation"))
            {
                string modeStr = obj.GetString("overlayTextLocation");
                OverlayTextLocation mode = OverlayTextLocation.Auto;
                if (Enum.TryParse(modeStr, true, out mode))
                {
                    this.OverlayTextLocation = mode;
                }
            }

            // The two margins and two paddings are four unrelated numbers. Loading only the
            // horizontal margin leaves the vertical one at NaN, and each is written back on its
            // own.
            if (obj.HasNumber("overlayTextHorizontalMargin"))
            {
                this.OverlayTextHorizontalMargin = obj.GetNumber("overlayTextHorizontalMargin");
            }

            if (obj.HasNumber("overlayTextVerticalMargin"))
            {
                this.OverlayTextVerticalMargin = obj.GetNumber("overlayTextVerticalMargin");
            }

            if (obj.HasNumber("overlayTextHorizontalPadding"))
            {
                this.OverlayTextHorizontalPadding = obj.GetNumber("overlayTextHorizontalPadding");
            }

            if (obj.HasNumber("overlayTextVerticalPadding"))
            {
                this.OverlayTextVerticalPadding = obj.GetNumber("overlayTextVerticalPadding");
            }

            // The angle is stored as given, with no wrapping or unit change in this method, so 450
            // stays 450 and is written back as 450.
            if (obj.HasNumber("overlayTextAngle"))
            {
                this.OverlayTextAngle = obj.GetNumber("overlayTextAngle");
            }

            // Text colour, text background and border are each read as a group of brush, shift
            // number and appearance mode; the keys within a group are independent, so any subset
            // may appear.
            if (obj.HasString("overlayTextColor"))
            {
                this.OverlayTextColor = CSSColorUtil.StringToBrush(obj.GetString("overlayTextColor"));
            }

            // Shift values pass through as plain numbers with no range check, like the other
            // numeric keys.
            if (obj.HasNumber("overlayTextColorShift"))
            {
                this.OverlayTextColorShift = obj.GetNumber("overlayTextColorShift");
            }

            // Same case-insensitive parse as the other enums, here against
            // AnnotationAppearanceMode; text that is not a member name or number is skipped.
            if (obj.HasString("overlayTextColorMode"))
            {
                string modeStr = obj.GetString("overlayTextColorMode");
                AnnotationAppearanceMode mode = AnnotationAppearanceMode.Auto;
                if (Enum.TryParse(modeStr, true, out mode))
                {
                    this.OverlayTextColorMode = mode;
                }
            }

            // Background brush of the label, converted with the same helper as the other colours.
            if (obj.HasString("overlayTextBackground"))
            {
                this.OverlayTextBackground = CSSColorUtil.StringToBrush(obj.GetString("overlayTextBackground"));
            }

            if (obj.HasNumber("overlayTextBackgroundShift"))
            {
                this.OverlayTextBackgroundShift = obj.GetNumber("overlayTextBackgroundShift");
            }

            // Appearance mode for the label background, parsed the same way as the colour mode
            // above.
            if (obj.HasString("overlayTextBackgroundMode"))
            {
                string modeStr = obj.GetString("overlayTextBackgroundMode");
                AnnotationAppearanceMode mode = AnnotationAppearanceMode.Auto;
                if (Enum.TryParse(modeStr, true, out mode))
                {
                    this.OverlayTextBackgroundMode = mode;
                }
            }

            // Border group of the label: colour here, then shift and mode, with radius and
            // thickness read further down.
            if (obj.HasString("overlayTextBorderColor"))
            {
                this.OverlayTextBorderColor = CSSColorUtil.StringToBrush(obj.GetString("overlayTextBorderColor"));
            }

            if (obj.HasNumber("overlayTextBorderShift"))
            {
                this.OverlayTextBorderShift = obj.GetNumber("overlayTextBorderShift");
            }

            if (obj.HasString("overlayTextBorderMode"))
            {
                string modeStr = obj.GetString("overlayTextBorderMode");
                AnnotationAppearanceMode mode = AnnotationAppearanceMode.Auto;
                if (Enum.TryParse(modeStr, true, out mode))
                {
                    this.OverlayTextBorderMode = mode;
                }
            }

            if (obj.HasString("overlayTextLocation"))
            {
                string modeStr = obj.GetString("overlayTextLocation");
                OverlayTextLocation mode = OverlayTextLocation.Auto;
                if (Enum.TryParse(modeStr, true, out mode))
                {
                    this.OverlayTextLocation = this.OverlayTextLocation;
                }
            }

            // Radius and border thickness keep the NaN-means-unset rule, so an explicit 0 from
            // JSON is kept and later written back as 0.
            if (obj.HasNumber("overlayTextBorderRadius"))
            {
                this.OverlayTextBorderRadius = obj.GetNumber("overlayTextBorderRadius");
            }

            if (obj.HasNumber("overlayTextBorderThickness"))
            {
                this.OverlayTextBorderThickness = obj.GetNumber("overlayTextBorderThickness");
            }

            // HasBoolean requires a JSON boolean, so the string "false" is ignored and the label
            // keeps its current visibility.
            if (obj.HasBoolean("overlayTextVisible"))
            {
                this.OverlayTextVisible = obj.GetBoolean("overlayTextVisible");
            }

            // The style is read only when the value is a nested object. A string, number or null
            // under this key is ignored.
            if (obj.ContainsKey("overlayTextStyle") && obj["overlayTextStyle"] is JsonDictionaryObject)
            {
                // This sets the plain OverlayTextStyle field. It does not set the separate font
                // dependency properties, and it raises no change notification.
                this.OverlayTextStyle = JsonToFontInfo((JsonDictionaryObject)obj["overlayTextStyle"]);
            }
        }

        /// <summary>
        /// Writes only the values that differ from their registered defaults. For example, a new
        /// annotation with only ShapeThickness = 2 adds just "shapeThickness": 2 to the base
        /// object. Loading that output back restores the defaults only if the target still holds
        /// them, because FromJsonProps does not reset omitted keys.
        /// </summary>
        internal override JsonDictionaryObject ToJsonHelper()
        {
            // Starts from the base object so that the shape keys sit beside the axis keys in one
            // dictionary. A key written here replaces a base entry with the same name.
            JsonDictionaryObject obj = base.ToJsonHelper();

            // Auto is the registered default, so it is left out. A reader that sees no key falls
            // back to Auto.
            if (this.ValueDisplayMode != DataAnnotationDisplayMode.Auto)

            {
                // The name from ToString is what FromJsonProps parses back without regard to case,
                // so any named member makes a round trip.
                obj["valueDisplayMode"] = new JsonDictionaryValue()

                {
                    Type = JsonDictionaryValueType.String,
                    Value = this.ValueDisplayMode.ToString()
                };
            }

            // A null brush is the default and is omitted. Any other brush is written as a
            // CSS-style colour string.
            if (this.ShapeBackground != null)
            {
                // The string is read back by StringToBrush under the same key in FromJsonProps.
                obj["shapeBackground"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = CSSColorUtil.BrushToString(this.ShapeBackground)
                };
            }

            if (this.ShapeOutline != null)
            {
                // Outline uses the same null-means-unset rule and conversion as the background.
                obj["shapeOutline"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = CSSColorUtil.BrushToString(this.ShapeOutline)
                };
            }

            // NaN marks a thickness that was never set. JSON has no NaN literal, so leaving the
            // key out is the only way to keep the unset state.
            if (!double.IsNaN(this.ShapeThickness))
            {
                // Only NaN is filtered here; positive or negative infinity passes the check and is
                // handed to the JSON value as it is.
                obj["shapeThickness"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.ShapeThickness
                };
            }

            // Only null is skipped. An empty string is written, so it survives a round trip.
            if (this.OverlayText != null)
            {
                // The string is stored as it is, so the same text comes back through the
                // overlayText branch of FromJsonProps.
                obj["overlayText"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = this.OverlayText
                };
            }

            // Auto is skipped because it is the registered default; any other member is written by
            // name.
            if (this.OverlayTextLocation != OverlayTextLocation.Auto)
            {
                obj["overlayTextLocation"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = this.OverlayTextLocation.ToString()
                };
            }

            // The margin, padding, angle, shift, radius and thickness numbers below follow the
            // same rule: NaN means unset and is not written.
            if (!double.IsNaN(this.OverlayTextHorizontalMargin))
            {
                // Each margin and padding is checked separately, so the output can hold any mix of
                // the four keys.
                obj["overlayTextHorizontalMargin"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.OverlayTextHorizontalMargin
                };
            }

            if (!double.IsNaN(this.OverlayTextVerticalMargin))
            {
                obj["overlayTextVerticalMargin"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.OverlayTextVerticalMargin
                };
            }

            if (!double.IsNaN(this.OverlayTextHorizontalPadding))
            {
                obj["overlayTextHorizontalPadding"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.OverlayTextHorizontalPadding
                };
            }

            if (!double.IsNaN(this.OverlayTextVerticalPadding))
            {
                obj["overlayTextVerticalPadding"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.OverlayTextVerticalPadding
                };
            }

            // The angle is written exactly as stored, including negative values or values above
            // 360.
            if (!double.IsNaN(this.OverlayTextAngle))
            {
                obj["overlayTextAngle"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.OverlayTextAngle
                };
            }

            // Text colour of the label: written only when a brush has been assigned.
            if (this.OverlayTextColor != null)
            {
                obj["overlayTextColor"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = CSSColorUtil.BrushToString(this.OverlayTextColor)
                };
            }

            // The shift is written even when its colour brush is null; the two keys do not depend
            // on each other here.
            if (!double.IsNaN(this.OverlayTextColorShift))
            {
                obj["overlayTextColorShift"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.OverlayTextColorShift
                };
            }

            // Mode written by name unless it is Auto, matching the AnnotationAppearanceMode.Auto
            // default registered for this property.
            if (this.OverlayTextColorMode != AnnotationAppearanceMode.Auto)
            {
                obj["overlayTextColorMode"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = this.OverlayTextColorMode.ToString()
                };
            }

            // Label background brush, skipped while null.
            if (this.OverlayTextBackground != null)
            {
                obj["overlayTextBackground"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = CSSColorUtil.BrushToString(this.OverlayTextBackground)
                };
            }

            // Background shift, skipped while NaN.
            if (!double.IsNaN(this.OverlayTextBackgroundShift))
            {
                obj["overlayTextBackgroundShift"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.OverlayTextBackgroundShift
                };
            }

            // Background mode, skipped while Auto.
            if (this.OverlayTextBackgroundMode != AnnotationAppearanceMode.Auto)
            {
                obj["overlayTextBackgroundMode"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = this.OverlayTextBackgroundMode.ToString()
                };
            }

            // Border colour of the label, skipped while null.
            if (this.OverlayTextBorderColor != null)
            {
                obj["overlayTextBorderColor"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = CSSColorUtil.BrushToString(this.OverlayTextBorderColor)
                };
            }

            // Border shift, skipped while NaN.
            if (!double.IsNaN(this.OverlayTextBorderShift))
            {
                obj["overlayTextBorderShift"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.OverlayTextBorderShift
                };
            }

            // Border mode, skipped while Auto.
            if (this.OverlayTextBorderMode != AnnotationAppearanceMode.Auto)
            {
                obj["overlayTextBorderMode"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = this.OverlayTextBorderMode.ToString()
                };
            }

            if (this.OverlayTextLocation != OverlayTextLocation.Auto)
            {
                obj["overlayTextLocation"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.String,
                    Value = this.OverlayTextLocation.ToString()
                };
            }

            // Border radius, skipped while NaN; 0 is written.
            if (!double.IsNaN(this.OverlayTextBorderRadius))
            {
                obj["overlayTextBorderRadius"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.OverlayTextBorderRadius
                };
            }

            // Border thickness, skipped while NaN; 0 is written.
            if (!double.IsNaN(this.OverlayTextBorderThickness))
            {
                obj["overlayTextBorderThickness"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Number,
                    Value = this.OverlayTextBorderThickness
                };
            }

            // True is the registered default, so the key appears only when the label is hidden,
            // and then always as false.
            if (!this.OverlayTextVisible)
            {
                // The Boolean type tag is what lets FromJsonProps accept the value through
                // HasBoolean.
                obj["overlayTextVisible"] = new JsonDictionaryValue()
                {
                    Type = JsonDictionaryValueType.Boolean,
                    Value = this.OverlayTextVisible
                };
            }

            // The style is written only when a FontInfo has been assigned. The individual font
            // dependency properties are not serialized here.
            if (this.OverlayTextStyle != null)
            {
                // FontInfoToJson yields the nested object that FromJsonProps requires before it
                // calls JsonToFontInfo.
                obj["overlayTextStyle"] = FontInfoToJson(this.OverlayTextStyle);
            }

            // The dictionary handed back is the one the base returned, with the added keys;
            // nothing is copied.
            return obj;
        }

        /// <summary>
        /// The widget default "auto" matches the DataAnnotationDisplayMode.Auto default registered
        /// for this property.
        /// </summary>
        [WidgetDefaultString("auto")]
        [SuppressWidgetMemberCopy]
        public DataAnnotationDisplayMode ValueDisplayMode
        {
            // The cast assumes a DataAnnotationDisplayMode is stored; SetValue rejects values
            // whose type does not match the registration, so another type cannot get in through
            // this property.
            get
            {
                return (DataAnnotationDisplayMode)GetValue(ValueDisplayModeProperty);
            }
            // Setting Auto explicitly still stores a local value, but ToJsonHelper compares only
            // the value with Auto, so the key is left out just as for an unset property.
            set
            {
                SetValue(ValueDisplayModeProperty, value);
            }
        }

        /// <summary>
        /// Brush properties carry no widget default attribute; null from the registration is their
        /// unset state both here and in ToJsonHelper.
        /// </summary>
        public Brush ShapeBackground
        {
            get
            {
                return (Brush)GetValue(ShapeBackgroundProperty);
            }
            set
            {
                SetValue(ShapeBackgroundProperty, value);
            }
        }

        public Brush ShapeOutline
        {
            get
            {
                return (Brush)GetValue(ShapeOutlineProperty);
            }
            set
            {
                SetValue(ShapeOutlineProperty, value);
            }
        }

        /// <summary>
        /// The NaN widget default matches the registered double.NaN, which stands for "not set" in
        /// both directions of the JSON mapping.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double ShapeThickness
        {
            get
            {
                return (double)GetValue(ShapeThicknessProperty);
            }
            // Setting NaN keeps a local value but restores the unset meaning for JSON, so the key
            // is dropped on the next write.
            set
            {
                SetValue(ShapeThicknessProperty, value);
            }
        }

        /// <summary>
        /// The widget default is given as the text "null", while the registered default is a null
        /// reference.
        /// </summary>
        [WidgetDefaultString("null")]
        public string OverlayText
        {
            get
            {
                return (string)GetValue(OverlayTextProperty);
            }
            // Setting null makes ToJsonHelper drop the overlayText key; FromJsonProps has no input
            // that does this.
            set
            {
                SetValue(OverlayTextProperty, value);
            }
        }

        /// <summary>
        /// The "auto" widget default matches OverlayTextLocation.Auto, which ToJsonHelper leaves
        /// out.
        /// </summary>
        [WidgetDefaultString("auto")]
        public OverlayTextLocation OverlayTextLocation
        {
            // The property has the same name as its enum type; under the C# rule for that case,
            // OverlayTextLocation.Auto in this class still resolves to the enum member.
            get
            {
                return (OverlayTextLocation)GetValue(OverlayTextLocationProperty);
            }
            set
            {
                SetValue(OverlayTextLocationProperty, value);
            }
        }

        /// <summary>
        /// The NaN widget defaults on the number properties match their NaN registrations, so both
        /// descriptions agree on what unset means.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double OverlayTextHorizontalMargin
        {
            get
            {
                return (double)GetValue(OverlayTextHorizontalMarginProperty);
            }
            set
            {
                SetValue(OverlayTextHorizontalMarginProperty, value);
            }
        }

        /// <summary>
        /// Vertical counterpart of the horizontal margin, with the same NaN default.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double OverlayTextVerticalMargin
        {
            get
            {
                return (double)GetValue(OverlayTextVerticalMarginProperty);
            }
            set
            {
                SetValue(OverlayTextVerticalMarginProperty, value);
            }
        }

        /// <summary>
        /// Padding has the same NaN default and is stored separately from margin.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double OverlayTextHorizontalPadding
        {
            get
            {
                return (double)GetValue(OverlayTextHorizontalPaddingProperty);
            }
            set
            {
                SetValue(OverlayTextHorizontalPaddingProperty, value);
            }
        }

        [WidgetDefaultNumber(Double.NaN)]
        public double OverlayTextVerticalPadding
        {
            get
            {
                return (double)GetValue(OverlayTextVerticalPaddingProperty);
            }
            set
            {
                SetValue(OverlayTextVerticalPaddingProperty, value);
            }
        }

        /// <summary>
        /// Angle of the label, NaN until set.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double OverlayTextAngle
        {
            get
            {
                return (double)GetValue(OverlayTextAngleProperty);
            }
            set
            {
                SetValue(OverlayTextAngleProperty, value);
            }
        }

        /// <summary>
        /// Colour of the label text; null means unset and is left out of JSON.
        /// </summary>
        public Brush OverlayTextColor
        {
            get
            {
                return (Brush)GetValue(OverlayTextColorProperty);
            }
            set
            {
                SetValue(OverlayTextColorProperty, value);
            }
        }

        /// <summary>
        /// Shift amount for the text colour, NaN until set.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double OverlayTextColorShift
        {
            get
            {
                return (double)GetValue(OverlayTextColorShiftProperty);
            }
            set
            {
                SetValue(OverlayTextColorShiftProperty, value);
            }
        }

        /// <summary>
        /// The "auto" widget default matches the AnnotationAppearanceMode.Auto registration; the
        /// background and border modes below follow the same pairing.
        /// </summary>
        [WidgetDefaultString("auto")]
        public AnnotationAppearanceMode OverlayTextColorMode
        {
            get
            {
                return (AnnotationAppearanceMode)GetValue(OverlayTextColorModeProperty);
            }
            set
            {
                SetValue(OverlayTextColorModeProperty, value);
            }
        }

        /// <summary>
        /// Background brush of the label, null until set.
        /// </summary>
        public Brush OverlayTextBackground
        {
            get
            {
                return (Brush)GetValue(OverlayTextBackgroundProperty);
            }
            set
            {
                SetValue(OverlayTextBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Shift amount for the label background, NaN until set.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double OverlayTextBackgroundShift
        {
            get
            {
                return (double)GetValue(OverlayTextBackgroundShiftProperty);
            }
            set
            {
                SetValue(OverlayTextBackgroundShiftProperty, value);
            }
        }

        [WidgetDefaultString("auto")]
        public AnnotationAppearanceMode OverlayTextBackgroundMode
        {
            get
            {
                return (AnnotationAppearanceMode)GetValue(OverlayTextBackgroundModeProperty);
            }
            set
            {
                SetValue(OverlayTextBackgroundModeProperty, value);
            }
        }

        /// <summary>
        /// Border brush of the label, null until set.
        /// </summary>
        public Brush OverlayTextBorderColor
        {
            get
            {
                return (Brush)GetValue(OverlayTextBorderColorProperty);
            }
            set
            {
                SetValue(OverlayTextBorderColorProperty, value);
            }
        }

        /// <summary>
        /// Corner radius of the label border, NaN until set.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double OverlayTextBorderRadius
        {
            get
            {
                return (double)GetValue(OverlayTextBorderRadiusProperty);
            }
            set
            {
                SetValue(OverlayTextBorderRadiusProperty, value);
            }
        }

        /// <summary>
        /// Border thickness of the label, separate from ShapeThickness, which belongs to the shape
        /// itself.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double OverlayTextBorderThickness
        {
            get
            {
                return (double)GetValue(OverlayTextBorderThicknessProperty);
            }
            set
            {
                SetValue(OverlayTextBorderThicknessProperty, value);
            }
        }

        /// <summary>
        /// Shift amount for the border colour, NaN until set.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double OverlayTextBorderShift
        {
            get
            {
                return (double)GetValue(OverlayTextBorderShiftProperty);
            }
            set
            {
                SetValue(OverlayTextBorderShiftProperty, value);
            }
        }

        [WidgetDefaultString("auto")]
        public AnnotationAppearanceMode OverlayTextBorderMode
        {
            get
            {
                return (AnnotationAppearanceMode)GetValue(OverlayTextBorderModeProperty);
            }
            set
            {
                SetValue(OverlayTextBorderModeProperty, value);
            }
        }

        /// <summary>
        /// The label is visible by default. Only false is written to JSON.
        /// </summary>
        [WidgetDefaultBoolean(true)]
        public bool OverlayTextVisible
        {
            get
            {
                return (bool)GetValue(OverlayTextVisibleProperty);
            }
            set
            {
                SetValue(OverlayTextVisibleProperty, value);
            }
        }

        /// <summary>
        /// The five font properties take their defaults from the shared Defaults values for data
        /// annotation overlays. They are independent of OverlayTextStyle.
        /// </summary>
        public FontFamily OverlayTextFontFamily
        {
            get
            {
                return (FontFamily)GetValue(OverlayTextFontFamilyProperty);
            }
            set
            {
                SetValue(OverlayTextFontFamilyProperty, value);
            }
        }

        /// <summary>
        /// No NaN rule here: the default is a real size from Defaults, and this class never writes
        /// it to JSON.
        /// </summary>
        public double OverlayTextFontSize
        {
            get
            {
                return (double)GetValue(OverlayTextFontSizeProperty);
            }
            set
            {
                SetValue(OverlayTextFontSizeProperty, value);
            }
        }

        /// <summary>
        /// FontStretch is a struct, so this property can never be null.
        /// </summary>
        public FontStretch OverlayTextFontStretch
        {
            get
            {
                return (FontStretch)GetValue(OverlayTextFontStretchProperty);
            }
            set
            {
                SetValue(OverlayTextFontStretchProperty, value);
            }
        }

        /// <summary>
        /// FontStyle is a struct, so there is always a value, the Defaults one until set.
        /// </summary>
        public FontStyle OverlayTextFontStyle
        {
            get
            {
                return (FontStyle)GetValue(OverlayTextFontStyleProperty);
            }
            set
            {
                SetValue(OverlayTextFontStyleProperty, value);
            }
        }

        /// <summary>
        /// FontWeight is a struct, with its default taken from Defaults.
        /// </summary>
        public FontWeight OverlayTextFontWeight
        {
            get
            {
                return (FontWeight)GetValue(OverlayTextFontWeightProperty);
            }
            set
            {
                SetValue(OverlayTextFontWeightProperty, value);
            }
        }

        /// <summary>
        /// A plain field, not a dependency property. Assigning it raises no property-changed
        /// notification and does not take part in binding or styling.
        /// </summary>
        internal FontInfo OverlayTextStyle
        {
            // Returns whatever was last assigned, or null if nothing was.
            get
            {
                return this._OverlayTextStyle;
            }
            // Replaces the reference with no check and no notification; a null here makes
            // ToJsonHelper leave overlayTextStyle out.
            set
            {
                this._OverlayTextStyle = value;
            }
        }
        /// <summary>
        /// Null until assigned, either by FromJsonProps from a nested object or through the
        /// internal setter.
        /// </summary>
        private FontInfo _OverlayTextStyle;

        /// <summary>
        /// Each registration forwards changes to RaisePropertyChanged with the old and new values.
        /// WPF invokes the callback only when the effective value actually changes, so assigning
        /// the same value again raises nothing.
        /// </summary>
        public static readonly DependencyProperty ValueDisplayModeProperty = DependencyProperty.Register(ValueDisplayModePropertyName, typeof(DataAnnotationDisplayMode), typeof(UserShapeAnnotation), new PropertyMetadata(DataAnnotationDisplayMode.Auto, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(ValueDisplayModePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// The property name must match the name passed to Register. WPF allows each name only once
        /// per owner type, so a duplicate name fails when the type is initialised.
        /// </summary>
        public static readonly DependencyProperty ShapeBackgroundProperty = DependencyProperty.Register(ShapeBackgroundPropertyName, typeof(Brush), typeof(UserShapeAnnotation), new PropertyMetadata(null, (sender, e) =>
        {
            (sender as UserShapeAnnotation).RaisePropertyChanged(ShapeBackgroundPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Same forwarding as the background registration; null is the default that ToJsonHelper
        /// checks for.
        /// </summary>
        public static readonly DependencyProperty ShapeOutlineProperty = DependencyProperty.Register(ShapeOutlinePropertyName, typeof(Brush), typeof(UserShapeAnnotation), new PropertyMetadata(null, (sender, e) =>
        {
            (sender as UserShapeAnnotation).RaisePropertyChanged(ShapeOutlinePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// double.NaN as the metadata default lets ToJsonHelper tell an unset value apart from an
        /// explicit 0.
        /// </summary>
        public static readonly DependencyProperty ShapeThicknessProperty = DependencyProperty.Register(ShapeThicknessPropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(ShapeThicknessPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// A null default means no overlay text. FromJsonProps can set it but never clears it back
        /// to null.
        /// </summary>
        public static readonly DependencyProperty OverlayTextProperty = DependencyProperty.Register(OverlayTextPropertyName, typeof(string), typeof(UserShapeAnnotation), new PropertyMetadata(null, (sender, e) =>
        {
            (sender as UserShapeAnnotation).RaisePropertyChanged(OverlayTextPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Auto here is the value ToJsonHelper compares against, so changing this default without
        /// changing that comparison would write or drop the wrong key.
        /// </summary>
        public static readonly DependencyProperty OverlayTextLocationProperty = DependencyProperty.Register(OverlayTextLocationPropertyName, typeof(OverlayTextLocation), typeof(UserShapeAnnotation), new PropertyMetadata(OverlayTextLocation.Auto, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextLocationPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// NaN default; the margin, padding and angle registrations that follow keep the same
        /// value, which ToJsonHelper tests with double.IsNaN.
        /// </summary>
        public static readonly DependencyProperty OverlayTextHorizontalMarginProperty = DependencyProperty.Register(OverlayTextHorizontalMarginPropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextHorizontalMarginPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty OverlayTextVerticalMarginProperty = DependencyProperty.Register(OverlayTextVerticalMarginPropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextVerticalMarginPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty OverlayTextHorizontalPaddingProperty = DependencyProperty.Register(OverlayTextHorizontalPaddingPropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextHorizontalPaddingPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty OverlayTextVerticalPaddingProperty = DependencyProperty.Register(OverlayTextVerticalPaddingPropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextVerticalPaddingPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty OverlayTextAngleProperty = DependencyProperty.Register(OverlayTextAnglePropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextAnglePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Null default, matching the null check in ToJsonHelper for overlayTextColor.
        /// </summary>
        public static readonly DependencyProperty OverlayTextColorProperty = DependencyProperty.Register(OverlayTextColorPropertyName, typeof(Brush), typeof(UserShapeAnnotation), new PropertyMetadata(null, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextColorPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// NaN default for the colour shift, matching the IsNaN check in ToJsonHelper.
        /// </summary>
        public static readonly DependencyProperty OverlayTextColorShiftProperty = DependencyProperty.Register(OverlayTextColorShiftPropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextColorShiftPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Auto default, matching the comparison in ToJsonHelper; the background and border modes
        /// below register the same default.
        /// </summary>
        public static readonly DependencyProperty OverlayTextColorModeProperty = DependencyProperty.Register(OverlayTextColorModePropertyName, typeof(AnnotationAppearanceMode), typeof(UserShapeAnnotation), new PropertyMetadata(AnnotationAppearanceMode.Auto, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextColorModePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Null default for the label background brush.
        /// </summary>
        public static readonly DependencyProperty OverlayTextBackgroundProperty = DependencyProperty.Register(OverlayTextBackgroundPropertyName, typeof(Brush), typeof(UserShapeAnnotation), new PropertyMetadata(null, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextBackgroundPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty OverlayTextBackgroundShiftProperty = DependencyProperty.Register(OverlayTextBackgroundShiftPropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextBackgroundShiftPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty OverlayTextBackgroundModeProperty = DependencyProperty.Register(OverlayTextBackgroundModePropertyName, typeof(AnnotationAppearanceMode), typeof(UserShapeAnnotation), new PropertyMetadata(AnnotationAppearanceMode.Auto, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextBackgroundModePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Null default for the label border brush.
        /// </summary>
        public static readonly DependencyProperty OverlayTextBorderColorProperty = DependencyProperty.Register(OverlayTextBorderColorPropertyName, typeof(Brush), typeof(UserShapeAnnotation), new PropertyMetadata(null, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextBorderColorPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// NaN default for the border radius; the thickness and shift below use NaN too.
        /// </summary>
        public static readonly DependencyProperty OverlayTextBorderRadiusProperty = DependencyProperty.Register(OverlayTextBorderRadiusPropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextBorderRadiusPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty OverlayTextBorderThicknessProperty = DependencyProperty.Register(OverlayTextBorderThicknessPropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextBorderThicknessPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty OverlayTextBorderShiftProperty = DependencyProperty.Register(OverlayTextBorderShiftPropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextBorderShiftPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Auto default for the border mode, compared against in ToJsonHelper.
        /// </summary>
        public static readonly DependencyProperty OverlayTextBorderModeProperty = DependencyProperty.Register(OverlayTextBorderModePropertyName, typeof(AnnotationAppearanceMode), typeof(UserShapeAnnotation), new PropertyMetadata(AnnotationAppearanceMode.Auto, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextBorderModePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// A default of true means a fresh annotation shows its label when text is present, and the
        /// JSON carries the key only when the label is hidden.
        /// </summary>
        public static readonly DependencyProperty OverlayTextVisibleProperty = DependencyProperty.Register(OverlayTextVisiblePropertyName, typeof(bool), typeof(UserShapeAnnotation), new PropertyMetadata(true, (sender, e) =>
        {
            ((UserShapeAnnotation)sender).RaisePropertyChanged(OverlayTextVisiblePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// The default comes from Defaults when the type is initialised. All instances share that
        /// default until a local value is set.
        /// </summary>
        public static readonly DependencyProperty OverlayTextFontFamilyProperty = DependencyProperty.Register(OverlayTextFontFamilyPropertyName, typeof(FontFamily), typeof(UserShapeAnnotation), new PropertyMetadata(Defaults.DataAnnotationOverlayFontFamily, (s, e) =>
        {
            ((UserShapeAnnotation)s).RaisePropertyChanged(OverlayTextFontFamilyPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// The default from Defaults must be a double, because WPF rejects a default whose type
        /// does not match the registered type when the property is registered.
        /// </summary>
        public static readonly DependencyProperty OverlayTextFontSizeProperty = DependencyProperty.Register(OverlayTextFontSizePropertyName, typeof(double), typeof(UserShapeAnnotation), new PropertyMetadata(Defaults.DataAnnotationOverlayFontSize, (s, e) =>
        {
            ((UserShapeAnnotation)s).RaisePropertyChanged(OverlayTextFontSizePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Default stretch from Defaults, typed as FontStretch to match the registration.
        /// </summary>
        public static readonly DependencyProperty OverlayTextFontStretchProperty = DependencyProperty.Register(OverlayTextFontStretchPropertyName, typeof(FontStretch), typeof(UserShapeAnnotation), new PropertyMetadata(Defaults.DataAnnotationOverlayFontStretch, (s, e) =>
        {
            ((UserShapeAnnotation)s).RaisePropertyChanged(OverlayTextFontStretchPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Default style from Defaults, typed as FontStyle to match the registration.
        /// </summary>
        public static readonly DependencyProperty OverlayTextFontStyleProperty = DependencyProperty.Register(OverlayTextFontStylePropertyName, typeof(FontStyle), typeof(UserShapeAnnotation), new PropertyMetadata(Defaults.DataAnnotationOverlayFontStyle, (s, e) =>
        {
            ((UserShapeAnnotation)s).RaisePropertyChanged(OverlayTextFontStylePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Default weight from Defaults, typed as FontWeight to match the registration.
        /// </summary>
        public static readonly DependencyProperty OverlayTextFontWeightProperty = DependencyProperty.Register(OverlayTextFontWeightPropertyName, typeof(FontWeight), typeof(UserShapeAnnotation), new PropertyMetadata(Defaults.DataAnnotationOverlayFontWeight, (s, e) =>
        {
            ((UserShapeAnnotation)s).RaisePropertyChanged(OverlayTextFontWeightPropertyName, e.OldValue, e.NewValue);
        }));
    }
}
