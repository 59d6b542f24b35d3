/*
 * Holds the settings shared by shape annotations: value display mode, shape fill, outline and
 * thickness, and a large block of overlay-text settings for text, placement, margins, padding,
 * angle, colors, border and font. Each property is a plain backing field with a setter that writes
 * the field and then calls MarkDirty with the property's C# name. The ClientName attribute carries
 * the camelCase name. The class is abstract; the slice and strip descriptions derive from it and
 * override its Type string. UserShapeAnnotationDescriptionMetadata uses the same C# property names
 * as its dictionary keys, mapping each to a value type.
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Windows;
    using Synetors;
    using System;
    [DontObfuscate, DontHide]
    public abstract class UserShapeAnnotationDescription : UserAxisAnnotationDescription
    {
        /// <summary>
        /// Returns the same name used as the key in UserShapeAnnotationDescriptionMetadata.Register
        /// and as __marshalByValueAlias below. UserSliceAnnotationDescription and
        /// UserStripAnnotationDescription override it with their own names.
        /// </summary>
        public override string Type{ get { return "UserShapeAnnotation"; } }
        /// <summary>
        /// Like every backing field here, it starts at the language default: null for strings, 0
        /// for doubles, false for the bool. It changes only through its setter, so a property that
        /// is never assigned is never passed to MarkDirty.
        /// </summary>
        private string _valueDisplayMode;
        /// <summary>
        /// The metadata lists seven allowed names for this string, Auto through Hidden. The setter
        /// does not check the value against them, so any string, including null, is stored and
        /// marked.
        /// </summary>
        [ClientName("valueDisplayMode")]
        public string ValueDisplayMode
        {
            get
            {
                return this._valueDisplayMode;
            }
            set
            {
                this._valueDisplayMode = value;
                // MarkDirty runs after the field is written, so a getter called from inside it
                // already returns the new value. It receives the C# property name, the same string
                // used as the metadata key, not the camelCase client name. It runs on every
                // assignment, even when the new value equals the old one.
                MarkDirty("ValueDisplayMode");
            }
        }
        /// <summary>
        /// This property is typed Brush in the metadata but held as a string here. The same is true
        /// of ShapeOutline, OverlayTextColor, OverlayTextBackground and OverlayTextBorderColor.
        /// </summary>
        private string _shapeBackground;
        [ClientName("shapeBackground")]
        public string ShapeBackground
        {
            get
            {
                return this._shapeBackground;
            }
            set
            {
                this._shapeBackground = value;
                MarkDirty("ShapeBackground");
            }
        }
        private string _shapeOutline;
        [ClientName("shapeOutline")]
        public string ShapeOutline
        {
            get
            {
                return this._shapeOutline;
            }
            set
            {
                this._shapeOutline = value;
                MarkDirty("ShapeOutline");
            }
        }
        /// <summary>
        /// Declared as Number:double in the metadata. No range is enforced, so negative values and
        /// NaN are stored and marked as given.
        /// </summary>
        private double _shapeThickness;
        [ClientName("shapeThickness")]
        public double ShapeThickness
        {
            get
            {
                return this._shapeThickness;
            }
            set
            {
                this._shapeThickness = value;
                MarkDirty("ShapeThickness");
            }
        }
        private string _overlayText;
        [ClientName("overlayText")]
        public string OverlayText
        {
            get
            {
                return this._overlayText;
            }
            set
            {
                this._overlayText = value;
                MarkDirty("OverlayText");
            }
        }
        /// <summary>
        /// The metadata lists 19 names for this string: Auto, nine Inside placements, eight Outside
        /// placements and Hidden. The Outside set has no middle-center entry.
        /// </summary>
        private string _overlayTextLocation;
        [ClientName("overlayTextLocation")]
        public string OverlayTextLocation
        {
            get
            {
                return this._overlayTextLocation;
            }
            set
            {
                this._overlayTextLocation = value;
                MarkDirty("OverlayTextLocation");
            }
        }
        /// <summary>
        /// Horizontal and vertical margin and padding are four independent doubles, each marked
        /// under its own name. Setting one axis therefore leaves the other's value and dirty state
        /// untouched.
        /// </summary>
        private double _overlayTextHorizontalMargin;
        [ClientName("overlayTextHorizontalMargin")]
        public double OverlayTextHorizontalMargin
        {
            get
            {
                return this._overlayTextHorizontalMargin;
            }
            set
            {
                this._overlayTextHorizontalMargin = value;
                MarkDirty("OverlayTextHorizontalMargin");
            }
        }
        private double _overlayTextVerticalMargin;
        [ClientName("overlayTextVerticalMargin")]
        public double OverlayTextVerticalMargin
        {
            get
            {
                return this._overlayTextVerticalMargin;
            }
            set
            {
                this._overlayTextVerticalMargin = value;
                MarkDirty("OverlayTextVerticalMargin");
            }
        }
        private double _overlayTextHorizontalPadding;
        [ClientName("overlayTextHorizontalPadding")]
        public double OverlayTextHorizontalPadding
        {
            get
            {
                return this._overlayTextHorizontalPadding;
            }
            set
            {
                this._overlayTextHorizontalPadding = value;
                MarkDirty("OverlayTextHorizontalPadding");
            }
        }
        private double _overlayTextVerticalPadding;
        [ClientName("overlayTextVerticalPadding")]
        public double OverlayTextVerticalPadding
        {
            get
            {
                return this._overlayTextVerticalPadding;
            }
            set
            {
                this._overlayTextVerticalPadding = value;
                MarkDirty("OverlayTextVerticalPadding");
            }
        }
        /// <summary>
        /// Stored as given, with no wrapping or unit conversion here; setting 450 stores and marks
        /// 450.
        /// </summary>
        private double _overlayTextAngle;
        [ClientName("overlayTextAngle")]
        public double OverlayTextAngle
        {
            get
            {
                return this._overlayTextAngle;
            }
            set
            {
                this._overlayTextAngle = value;
                MarkDirty("OverlayTextAngle");
            }
        }
        /// <summary>
        /// OverlayTextColor, OverlayTextColorShift and OverlayTextColorMode form one of three
        /// parallel triples; the background and border groups below follow the same pattern. Each
        /// Mode string has the same five allowed names in the metadata: Auto, BrightnessShift,
        /// SaturationShift, DashPattern and OpacityShift.
        /// </summary>
        private string _overlayTextColor;
        [ClientName("overlayTextColor")]
        public string OverlayTextColor
        {
            get
            {
                return this._overlayTextColor;
            }
            set
            {
                this._overlayTextColor = value;
                MarkDirty("OverlayTextColor");
            }
        }
        private double _overlayTextColorShift;
        [ClientName("overlayTextColorShift")]
        public double OverlayTextColorShift
        {
            get
            {
                return this._overlayTextColorShift;
            }
            set
            {
                this._overlayTextColorShift = value;
                MarkDirty("OverlayTextColorShift");
            }
        }
        private string _overlayTextColorMode;
        [ClientName("overlayTextColorMode")]
        public string OverlayTextColorMode
        {
            get
            {
                return this._overlayTextColorMode;
            }
            set
            {
                this._overlayTextColorMode = value;
                MarkDirty("OverlayTextColorMode");
            }
        }
        private string _overlayTextBackground;
        [ClientName("overlayTextBackground")]
        public string OverlayTextBackground
        {
            get
            {
                return this._overlayTextBackground;
            }
            set
            {
                this._overlayTextBackground = value;
                MarkDirty("OverlayTextBackground");
            }
        }
        private double _overlayTextBackgroundShift;
        [ClientName("overlayTextBackgroundShift")]
        public double OverlayTextBackgroundShift
        {
            get
            {
                return this._overlayTextBackgroundShift;
            }
            set
            {
                this._overlayTextBackgroundShift = value;
                MarkDirty("OverlayTextBackgroundShift");
            }
        }
        private string _overlayTextBackgroundMode;
        [ClientName("overlayTextBackgroundMode")]
        public string OverlayTextBackgroundMode
        {
            get
            {
                return this._overlayTextBackgroundMode;
            }
            set
            {
                this._overlayTextBackgroundMode = value;
                MarkDirty("OverlayTextBackgroundMode");
            }
        }
        private string _overlayTextBorderColor;
        [ClientName("overlayTextBorderColor")]
        public string OverlayTextBorderColor
        {
            get
            {
                return this._overlayTextBorderColor;
            }
            set
            {
                this._overlayTextBorderColor = value;
                MarkDirty("OverlayTextBorderColor");
            }
        }
        /// <summary>
        /// Only the border group has radius and thickness settings in addition to its shift and
        /// mode. Both are plain doubles with no range check.
        /// </summary>
        private double _overlayTextBorderRadius;
        [ClientName("overlayTextBorderRadius")]
        public double OverlayTextBorderRadius
        {
            get
            {
                return this._overlayTextBorderRadius;
            }
            set
            {
                this._overlayTextBorderRadius = value;
                MarkDirty("OverlayTextBorderRadius");
            }
        }
        private double _overlayTextBorderThickness;
        [ClientName("overlayTextBorderThickness")]
        public double OverlayTextBorderThickness
        {
            get
            {
                return this._overlayTextBorderThickness;
            }
            set
            {
                this._overlayTextBorderThickness = value;
                MarkDirty("OverlayTextBorderThickness");
            }
        }
        private double _overlayTextBorderShift;
        [ClientName("overlayTextBorderShift")]
        public double OverlayTextBorderShift
        {
            get
            {
                return this._overlayTextBorderShift;
            }
            set
            {
                this._overlayTextBorderShift = value;
                MarkDirty("OverlayTextBorderShift");
            }
        }
        private string _overlayTextBorderMode;
        [ClientName("overlayTextBorderMode")]
        public string OverlayTextBorderMode
        {
            get
            {
                return this._overlayTextBorderMode;
            }
            set
            {
                this._overlayTextBorderMode = value;
                MarkDirty("OverlayTextBorderMode");
            }
        }
        /// <summary>
        /// Starts false as the bool default. Until it is assigned, MarkDirty is never called for
        /// it.
        /// </summary>
        private bool _overlayTextVisible;
        [ClientName("overlayTextVisible")]
        public bool OverlayTextVisible
        {
            get
            {
                return this._overlayTextVisible;
            }
            set
            {
                this._overlayTextVisible = value;
                MarkDirty("OverlayTextVisible");
            }
        }
        private string _overlayTextFontFamily;
        /// <summary>
        /// The four font properties are the only ones in this class that carry NativeProperty
        /// alongside ClientName. Their metadata entries are also the only ones with a parenthesized
        /// mapping list before the type.
        /// </summary>
        [ClientName("overlayTextFontFamily"), NativeProperty]
        public string OverlayTextFontFamily
        {
            get
            {
                return this._overlayTextFontFamily;
            }
            set
            {
                this._overlayTextFontFamily = value;
                MarkDirty("OverlayTextFontFamily");
            }
        }
        /// <summary>
        /// A double, while family, style and weight are strings; its metadata type is
        /// Number:double.
        /// </summary>
        private double _overlayTextFontSize;
        [ClientName("overlayTextFontSize"), NativeProperty]
        public double OverlayTextFontSize
        {
            get
            {
                return this._overlayTextFontSize;
            }
            set
            {
                this._overlayTextFontSize = value;
                MarkDirty("OverlayTextFontSize");
            }
        }
        private string _overlayTextFontStyle;
        [ClientName("overlayTextFontStyle"), NativeProperty]
        public string OverlayTextFontStyle
        {
            get
            {
                return this._overlayTextFontStyle;
            }
            set
            {
                this._overlayTextFontStyle = value;
                MarkDirty("OverlayTextFontStyle");
            }
        }
        private string _overlayTextFontWeight;
        [ClientName("overlayTextFontWeight"), NativeProperty]
        public string OverlayTextFontWeight
        {
            get
            {
                return this._overlayTextFontWeight;
            }
            set
            {
                this._overlayTextFontWeight = value;
                MarkDirty("OverlayTextFontWeight");
            }
        }
        /// <summary>
        /// One half of a static pair whose alias repeats the Type string. Each derived description
        /// declares its own pair with its own name.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "UserShapeAnnotation";
    }
}
#pragma warning restore 1591
