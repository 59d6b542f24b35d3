/*
 * Holds the settable state of a DataGridFilterDialog as a flat set of values: on/off switches,
 * scaling and size numbers, color and font strings for the column options area, a row height, and
 * string references. Every settable property follows one pattern. Its getter returns a private
 * field, and its setter writes that field and then calls MarkDirty with the C# property name, so
 * values can be set in any order and each write is reported separately. The ClientName attribute
 * on each property carries the camelCase name, while MarkDirty receives the PascalCase one.
 * Nothing here validates or converts a value, and unset fields keep their CLR defaults of false, 0
 * or null.
 */
using System;

namespace Synetors.Controls.Description
{
    /// <summary>The description for DataGridFilterDialog.</summary>
    [global::System.Runtime.CompilerServices.DontHide]
    [global::System.Runtime.CompilerServices.DontObfuscate]
    public class DataGridFilterDialogDescription : Description
    {
        /// <summary>
        /// Backs IsAnimationEnabled and stays false until set. The setter does not compare old and
        /// new values, so setting false again still calls MarkDirty.
        /// </summary>
        private Boolean _isAnimationEnabled;
        /// <summary>
        /// Backs PixelScalingRatio and is kept separate from ActualPixelScalingRatio. Both are
        /// plain doubles with no range check, so 0, negative values and NaN are stored as given.
        /// </summary>
        private Double _pixelScalingRatio;
        /// <summary>
        /// Backs ActualPixelScalingRatio. Writing PixelScalingRatio never updates this field, so
        /// each one must be set on its own.
        /// </summary>
        private Double _actualPixelScalingRatio;
        /// <summary>
        /// Backs IconColor. Colors in this class are raw strings that are stored and reported
        /// without parsing, so any text is accepted and null is stored as is.
        /// </summary>
        private String _iconColor;
        /// <summary>
        /// Backs ViewSize, a double with no bounds. Its default is also 0, so an unset size and an
        /// explicit 0 look the same to anyone reading this object.
        /// </summary>
        private Double _viewSize;
        /// <summary>
        /// Starts the column options group: this field and the ones after it, up to the row height,
        /// back properties with the ColumnOptions prefix. The color fields among them are all
        /// uninterpreted strings.
        /// </summary>
        private String _columnOptionsBackground;
        /// <summary>
        /// Backs ColumnOptionsScrollbarBackground. The scrollbar has three separate colors, this
        /// one plus hover and active, and this class returns null for any of them left unset rather
        /// than falling back to another.
        /// </summary>
        private String _columnOptionsScrollbarBackground;
        /// <summary>
        /// Backs ColumnOptionsScrollbarHoverBackground, the second of the three scrollbar colors.
        /// </summary>
        private String _columnOptionsScrollbarHoverBackground;
        /// <summary>
        /// Backs ColumnOptionsScrollbarActiveBackground, the third scrollbar color.
        /// </summary>
        private String _columnOptionsScrollbarActiveBackground;
        /// <summary>
        /// Backs ColumnOptionsTextColor, which is separate from the group header text color further
        /// down.
        /// </summary>
        private String _columnOptionsTextColor;
        /// <summary>
        /// Declared with the lowercase string alias, which is the same type as String. This field
        /// and the next three back properties that also carry the NativeProperty attribute, which
        /// the color properties lack.
        /// </summary>
        private string _columnOptionsFontFamily;
        /// <summary>
        /// Backs ColumnOptionsFontSize. A double defaults to 0, so an unset size reads as 0 rather
        /// than as missing.
        /// </summary>
        private double _columnOptionsFontSize;
        /// <summary>
        /// Backs ColumnOptionsFontStyle as free text; no list of allowed styles is enforced here.
        /// </summary>
        private string _columnOptionsFontStyle;
        /// <summary>
        /// Backs ColumnOptionsFontWeight, which is also free text with no check.
        /// </summary>
        private string _columnOptionsFontWeight;
        /// <summary>
        /// Backs ColumnOptionsHoverBackgroundColor, which is distinct from the scrollbar hover
        /// background above.
        /// </summary>
        private String _columnOptionsHoverBackgroundColor;
        /// <summary>
        /// Backs ColumnOptionsToolTipBackgroundColor. It pairs with the tooltip text color in the
        /// next field, and each one is set and marked dirty on its own.
        /// </summary>
        private String _columnOptionsToolTipBackgroundColor;
        /// <summary>
        /// Backs ColumnOptionsToolTipTextColor, the second half of the tooltip pair.
        /// </summary>
        private String _columnOptionsToolTipTextColor;
        /// <summary>
        /// Backs ColumnOptionsHighlightColor, another uninterpreted color string.
        /// </summary>
        private String _columnOptionsHighlightColor;
        /// <summary>
        /// Backs ColumnOptionsSeparatorColor, stored like the other color strings.
        /// </summary>
        private String _columnOptionsSeparatorColor;
        /// <summary>
        /// Starts the group header set: a background, a text color and four font fields. They
        /// mirror the column options font fields but are stored separately, so changing one set
        /// leaves the other untouched.
        /// </summary>
        private String _columnOptionsGroupHeaderBackground;
        /// <summary>
        /// Backs ColumnOptionsGroupHeaderTextColor.
        /// </summary>
        private String _columnOptionsGroupHeaderTextColor;
        /// <summary>
        /// Backs ColumnOptionsGroupHeaderFontFamily; like the other font fields, its property
        /// carries NativeProperty.
        /// </summary>
        private string _columnOptionsGroupHeaderFontFamily;
        /// <summary>
        /// Backs ColumnOptionsGroupHeaderFontSize. The extra space in the declaration has no
        /// effect, and the default is 0.
        /// </summary>
        private double  _columnOptionsGroupHeaderFontSize;
        /// <summary>
        /// Backs ColumnOptionsGroupHeaderFontStyle as free text.
        /// </summary>
        private string _columnOptionsGroupHeaderFontStyle;
        /// <summary>
        /// Backs ColumnOptionsGroupHeaderFontWeight as free text.
        /// </summary>
        private string _columnOptionsGroupHeaderFontWeight;
        /// <summary>
        /// Backs ColumnOptionsAccentColor, another color string.
        /// </summary>
        private String _columnOptionsAccentColor;
        /// <summary>
        /// Backs ColumnOptionsRowHeight, the only Int32 in the group, so fractional heights cannot
        /// be stored. Zero and negative values are accepted as given.
        /// </summary>
        private Int32 _columnOptionsRowHeight;
        /// <summary>
        /// Backs CommandCompletedRef. The Ref fields hold references as strings, and this one and
        /// InvalidateActionsRef lack the NativeProperty attribute that the four Ref properties
        /// below carry.
        /// </summary>
        private String _commandCompletedRef;
        /// <summary>
        /// Backs InvalidateActionsRef, which is stored and reported like any other string.
        /// </summary>
        private String _invalidateActionsRef;
        /// <summary>
        /// Named without the Ref suffix, yet it backs DialogOpeningRef, and the setter reports
        /// "DialogOpeningRef". Renaming this field changes nothing that MarkDirty sees.
        /// </summary>
        private string _dialogOpening;
        /// <summary>
        /// Backs FilterChangingRef, with the same naming split as the field above.
        /// </summary>
        private string _filterChanging;
        /// <summary>
        /// Backs FilterChangedRef. FilterChangingRef and this field are separate strings, so
        /// setting one leaves the other as it was.
        /// </summary>
        private string _filterChanged;
        /// <summary>
        /// Backs RenderCompletedRef, again named without the Ref suffix.
        /// </summary>
        private string _renderCompleted;

        /// <summary>
        /// Returns the fixed name "DataGridFilterDialog" whatever the other values are. It is
        /// virtual and has no setter, so only a derived class that overrides it can change the
        /// reported name.
        /// </summary>
        public virtual String Type { get { return "DataGridFilterDialog"; } }

        /// <summary>The isAnimationEnabled.</summary>
        [global::System.Runtime.CompilerServices.ClientName("isAnimationEnabled")]
        public Boolean IsAnimationEnabled { get { return _isAnimationEnabled; } set { _isAnimationEnabled = value; MarkDirty("IsAnimationEnabled"); } }

        /// <summary>The pixelScalingRatio.</summary>
        [global::System.Runtime.CompilerServices.ClientName("pixelScalingRatio")]
        public Double PixelScalingRatio { get { return _pixelScalingRatio; } set { _pixelScalingRatio = value; MarkDirty("PixelScalingRatio"); } }

        /// <summary>The actualPixelScalingRatio.</summary>
        [global::System.Runtime.CompilerServices.ClientName("actualPixelScalingRatio")]
        public Double ActualPixelScalingRatio { get { return _actualPixelScalingRatio; } set { _actualPixelScalingRatio = value; MarkDirty("ActualPixelScalingRatio"); } }

        /// <summary>The iconColor.</summary>
        [global::System.Runtime.CompilerServices.ClientName("iconColor")]
        public String IconColor { get { return _iconColor; } set { _iconColor = value; MarkDirty("IconColor"); } }

        /// <summary>The viewSize.</summary>
        [global::System.Runtime.CompilerServices.ClientName("viewSize")]
        public Double ViewSize { get { return _viewSize; } set { _viewSize = value; MarkDirty("ViewSize"); } }

        /// <summary>The columnOptionsBackground.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsBackground")]
        public String ColumnOptionsBackground { get { return _columnOptionsBackground; } set { _columnOptionsBackground = value; MarkDirty("ColumnOptionsBackground"); } }

        /// <summary>The columnOptionsScrollbarBackground.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsScrollbarBackground")]
        public String ColumnOptionsScrollbarBackground { get { return _columnOptionsScrollbarBackground; } set { _columnOptionsScrollbarBackground = value; MarkDirty("ColumnOptionsScrollbarBackground"); } }

        /// <summary>The columnOptionsScrollbarHoverBackground.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsScrollbarHoverBackground")]
        public String ColumnOptionsScrollbarHoverBackground { get { return _columnOptionsScrollbarHoverBackground; } set { _columnOptionsScrollbarHoverBackground = value; MarkDirty("ColumnOptionsScrollbarHoverBackground"); } }

        /// <summary>The columnOptionsScrollbarActiveBackground.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsScrollbarActiveBackground")]
        public String ColumnOptionsScrollbarActiveBackground { get { return _columnOptionsScrollbarActiveBackground; } set { _columnOptionsScrollbarActiveBackground = value; MarkDirty("ColumnOptionsScrollbarActiveBackground"); } }

        /// <summary>The columnOptionsTextColor.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsTextColor")]
        public String ColumnOptionsTextColor { get { return _columnOptionsTextColor; } set { _columnOptionsTextColor = value; MarkDirty("ColumnOptionsTextColor"); } }

        /// <summary>The columnOptionsFontFamily.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsFontFamily")]
        public string ColumnOptionsFontFamily { get { return _columnOptionsFontFamily; } set { _columnOptionsFontFamily = value; MarkDirty("ColumnOptionsFontFamily"); } }

        /// <summary>The columnOptionsFontSize.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsFontSize")]
        public double ColumnOptionsFontSize { get { return _columnOptionsFontSize; } set { _columnOptionsFontSize = value; MarkDirty("ColumnOptionsFontSize"); } }

        /// <summary>The columnOptionsFontStyle.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsFontStyle")]
        public string ColumnOptionsFontStyle { get { return _columnOptionsFontStyle; } set { _columnOptionsFontStyle = value; MarkDirty("ColumnOptionsFontStyle"); } }

        /// <summary>The columnOptionsFontWeight.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsFontWeight")]
        public string ColumnOptionsFontWeight { get { return _columnOptionsFontWeight; } set { _columnOptionsFontWeight = value; MarkDirty("ColumnOptionsFontWeight"); } }

        /// <summary>The columnOptionsHoverBackgroundColor.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsHoverBackgroundColor")]
        public String ColumnOptionsHoverBackgroundColor { get { return _columnOptionsHoverBackgroundColor; } set { _columnOptionsHoverBackgroundColor = value; MarkDirty("ColumnOptionsHoverBackgroundColor"); } }

        /// <summary>The columnOptionsToolTipBackgroundColor.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsToolTipBackgroundColor")]
        public String ColumnOptionsToolTipBackgroundColor { get { return _columnOptionsToolTipBackgroundColor; } set { _columnOptionsToolTipBackgroundColor = value; MarkDirty("ColumnOptionsToolTipBackgroundColor"); } }

        /// <summary>The columnOptionsToolTipTextColor.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsToolTipTextColor")]
        public String ColumnOptionsToolTipTextColor { get { return _columnOptionsToolTipTextColor; } set { _columnOptionsToolTipTextColor = value; MarkDirty("ColumnOptionsToolTipTextColor"); } }

        /// <summary>The columnOptionsHighlightColor.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsHighlightColor")]
        public String ColumnOptionsHighlightColor { get { return _columnOptionsHighlightColor; } set { _columnOptionsHighlightColor = value; MarkDirty("ColumnOptionsHighlightColor"); } }

        /// <summary>The columnOptionsSeparatorColor.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsSeparatorColor")]
        public String ColumnOptionsSeparatorColor { get { return _columnOptionsSeparatorColor; } set { _columnOptionsSeparatorColor = value; MarkDirty("ColumnOptionsSeparatorColor"); } }

        /// <summary>The columnOptionsGroupHeaderBackground.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsGroupHeaderBackground")]
        public String ColumnOptionsGroupHeaderBackground { get { return _columnOptionsGroupHeaderBackground; } set { _columnOptionsGroupHeaderBackground = value; MarkDirty("ColumnOptionsGroupHeaderBackground"); } }

        /// <summary>The columnOptionsGroupHeaderTextColor.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsGroupHeaderTextColor")]
        public String ColumnOptionsGroupHeaderTextColor { get { return _columnOptionsGroupHeaderTextColor; } set { _columnOptionsGroupHeaderTextColor = value; MarkDirty("ColumnOptionsGroupHeaderTextColor"); } }

        /// <summary>The columnOptionsGroupHeaderFontFamily.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsGroupHeaderFontFamily")]
        public string ColumnOptionsGroupHeaderFontFamily { get { return _columnOptionsGroupHeaderFontFamily; } set { _columnOptionsGroupHeaderFontFamily = value; MarkDirty("ColumnOptionsGroupHeaderFontFamily"); } }

        /// <summary>The columnOptionsGroupHeaderFontSize.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsGroupHeaderFontSize")]
        public double  ColumnOptionsGroupHeaderFontSize { get { return _columnOptionsGroupHeaderFontSize; } set { _columnOptionsGroupHeaderFontSize = value; MarkDirty("ColumnOptionsGroupHeaderFontSize"); } }

        /// <summary>The columnOptionsGroupHeaderFontStyle.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsGroupHeaderFontStyle")]
        public string ColumnOptionsGroupHeaderFontStyle { get { return _columnOptionsGroupHeaderFontStyle; } set { _columnOptionsGroupHeaderFontStyle = value; MarkDirty("ColumnOptionsGroupHeaderFontStyle"); } }

        /// <summary>The columnOptionsGroupHeaderFontWeight.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsGroupHeaderFontWeight")]
        public string ColumnOptionsGroupHeaderFontWeight { get { return _columnOptionsGroupHeaderFontWeight; } set { _columnOptionsGroupHeaderFontWeight = value; MarkDirty("ColumnOptionsGroupHeaderFontWeight"); } }

        /// <summary>The columnOptionsAccentColor.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsAccentColor")]
        public String ColumnOptionsAccentColor { get { return _columnOptionsAccentColor; } set { _columnOptionsAccentColor = value; MarkDirty("ColumnOptionsAccentColor"); } }

        /// <summary>The columnOptionsRowHeight.</summary>
        [global::System.Runtime.CompilerServices.ClientName("columnOptionsRowHeight")]
        public Int32 ColumnOptionsRowHeight { get { return _columnOptionsRowHeight; } set { _columnOptionsRowHeight = value; MarkDirty("ColumnOptionsRowHeight"); } }

        /// <summary>The commandCompletedRef.</summary>
        [global::System.Runtime.CompilerServices.ClientName("commandCompletedRef")]
        public String CommandCompletedRef { get { return _commandCompletedRef; } set { _commandCompletedRef = value; MarkDirty("CommandCompletedRef"); } }

        /// <summary>The invalidateActionsRef.</summary>
        [global::System.Runtime.CompilerServices.ClientName("invalidateActionsRef")]
        public String InvalidateActionsRef { get { return _invalidateActionsRef; } set { _invalidateActionsRef = value; MarkDirty("InvalidateActionsRef"); } }

        /// <summary>The dialogOpeningRef.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("dialogOpeningRef")]
        public string DialogOpeningRef { get { return _dialogOpening; } set { _dialogOpening = value; MarkDirty("DialogOpeningRef"); } }

        /// <summary>The filterChangingRef.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("filterChangingRef")]
        public string FilterChangingRef { get { return _filterChanging; } set { _filterChanging = value; MarkDirty("FilterChangingRef"); } }

        /// <summary>The filterChangedRef.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("filterChangedRef")]
        public string FilterChangedRef { get { return _filterChanged; } set { _filterChanged = value; MarkDirty("FilterChangedRef"); } }

        /// <summary>The renderCompletedRef.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty]
        [global::System.Runtime.CompilerServices.ClientName("renderCompletedRef")]
        public string RenderCompletedRef { get { return _renderCompleted; } set { _renderCompleted = value; MarkDirty("RenderCompletedRef"); } }
}
}
