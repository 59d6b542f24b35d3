/*
 * Holds the shared, bindable settings of a chart user annotation (label text and colors, badge
 * look, visibility, free-form data) and converts them to and from a JsonDictionaryObject. Each
 * setting is a dependency property whose change callback goes through RaisePropertyChanged, which
 * first calls the overridable PropertyUpdatedOverride (by default setting CheckDirty) and then
 * raises PropertyChanged. ToJsonHelper writes the target type, the identifier and only those
 * settings that are non-null, not NaN or unlike a fixed comparison value. FromJsonHelper reads the
 * type back, creates the matching subclass and lets FromJsonProps copy every key that is present.
 * FontInfoToJson and JsonToFontInfo do the same round trip for font settings.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Description;
using Synetors;

namespace Synetors.Controls.Charts
{
/// <summary>
/// Abstract base of the user annotations; FromJsonHelper can build the axis, strip, slice and point
/// subclasses from JSON. Deriving from Freezable makes it a DependencyObject, so the settings below
/// can be dependency properties, and each concrete subclass must supply Freezable's
/// CreateInstanceCore.
/// </summary>
[System.Runtime.CompilerServices.Widget]
[System.Runtime.CompilerServices.TSEmitModuleDefinitions]
[System.Runtime.CompilerServices.JsonAPIMarshalByValue]
public abstract class UserBaseAnnotation : Freezable, INotifyPropertyChanged
{
    private static int _idCounter = 0;

    /// <summary>
    /// Protected, so instances come only from subclasses; every setting starts at the default given
    /// in its property metadata.
    /// </summary>
    protected UserBaseAnnotation()
    {
    }

    #region functions

    /// <summary>
    /// Gives "Normal" for a missing weight and otherwise FontWeight.ToString, which yields a name
    /// such as "Bold" that ParseFontWeight can read back.
    /// </summary>
    private string ExtractFontWeight(FontWeight? fontWeight)
    {
        if (!fontWeight.HasValue)
        {
            return "Normal";
        }

        return fontWeight.Value.ToString();
    }

    /// <summary>
    /// Builds a JSON object with one entry per font member that is set, so an empty FontInfo gives
    /// an empty object. The keys are the same ones JsonToFontInfo looks for, including the
    /// capitalized "FontStretch" key.
    /// </summary>
    internal JsonDictionaryObject FontInfoToJson(FontInfo fontInfo)
    {
        JsonDictionaryObject jFontInfo = new JsonDictionaryObject();
        if (fontInfo.FontFamily != null)
        {
            // The family is stored as its string form, which JsonToFontInfo later hands back to
            // the FontFamily constructor.
            jFontInfo["fontFamily"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = fontInfo.FontFamily.ToString() };
        }

        // Both checks are needed: the nullable may be empty, and a NaN size is left out because
        // JSON has no NaN number.
        if (fontInfo.FontSize.HasValue && !double.IsNaN(fontInfo.FontSize.Value))
        {
            jFontInfo["fontSize"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.Number, Value = fontInfo.FontSize.Value };
        }

        if (fontInfo.FontWeight.HasValue)
        {
            jFontInfo["fontWeight"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = ExtractFontWeight(fontInfo.FontWeight) };
        }

        if (fontInfo.FontStyle.HasValue)
        {
            // ToString on the nullable returns the style name, for example "Italic", because
            // HasValue was checked first.
            jFontInfo["fontStyle"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = fontInfo.FontStyle.ToString() };
        }

        if (fontInfo.FontStretch.HasValue)
        {
            jFontInfo["FontStretch"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = fontInfo.FontStretch.ToString() };
        }

        return jFontInfo;
    }

    /// <summary>
    /// Knows only Normal, Bold and ExtraBold, each with an upper- or lowercase first letter. Any
    /// other text falls back to Normal: "bold" gives FontWeights.Bold, while "Light" or "BOLD" give
    /// FontWeights.Normal.
    /// </summary>
    private FontWeight ParseFontWeight(string fontWeight)
    {
        if (fontWeight == "Normal" || fontWeight == "normal")
        {
            return FontWeights.Normal;
        }

        if (fontWeight == "Bold" || fontWeight == "bold")
        {
            return FontWeights.Bold;
        }

        if (fontWeight == "ExtraBold" || fontWeight == "extraBold")
        {
            return FontWeights.ExtraBold;
        }

        return FontWeights.Normal;
    }

    /// <summary>
    /// Starts from an empty FontInfo and sets a member only when HasString or HasNumber reports its
    /// key. A missing key leaves that member unset rather than failing, so an empty object gives an
    /// empty FontInfo.
    /// </summary>
    internal FontInfo JsonToFontInfo(JsonDictionaryObject jFontInfo)
    {
        FontInfo fontInfo = new FontInfo();
        if (jFontInfo.HasString("fontFamily"))
        {
            fontInfo.FontFamily = new FontFamily(jFontInfo.GetString("fontFamily"));
        }

        if (jFontInfo.HasNumber("fontSize"))
        {
            fontInfo.FontSize = jFontInfo.GetNumber("fontSize");
        }

        if (jFontInfo.HasString("fontWeight"))
        {
            string fontWeight = jFontInfo.GetString("fontWeight");
            fontInfo.FontWeight = ParseFontWeight(fontWeight);
        }

        if (jFontInfo.HasString("fontStyle"))
        {
            string fontStyle = jFontInfo.GetString("fontStyle");
            // Only "Italic" or "italic" map to Italic; any other style text, such as "Oblique",
            // becomes Normal.
            if (fontStyle == "Italic" || fontStyle == "italic")
            {
                fontInfo.FontStyle = FontStyles.Italic;
            }
            else
            {
                fontInfo.FontStyle = FontStyles.Normal;
            }
        }

        if (jFontInfo.HasString("FontStretch"))
        {
            string fontStretch = jFontInfo.GetString("FontStretch");
            // Only "Condensed" or "condensed" map to Condensed; any other stretch text, such as
            // "Expanded", becomes Normal.
            if (fontStretch == "Condensed" || fontStretch == "condensed")
            {
                fontInfo.FontStretch = FontStretches.Condensed;
            }
            else
            {
                fontInfo.FontStretch = FontStretches.Normal;
            }
        }

        return fontInfo;
    }
    #endregion

    /// <summary>
    /// Virtual hook with an empty body, so it has no effect on a subclass that does not override
    /// it.
    /// </summary>
    virtual internal void EnsureMatcher(SeriesViewer target) { }

    /// <summary>
    /// The kind of target. ToJsonHelper writes its name as the "type" key, and FromJsonHelper
    /// parses that name back to pick the subclass to create.
    /// </summary>
    internal UserAnnotationTarget DataTarget { get; set; }

    #region regular properties
    private String _identifier;
    /// <summary>
    /// Lazily assigned: the first read on an instance without an id creates a new GUID string and
    /// keeps it, so later reads return the same value. The internal setter lets FromJsonProps
    /// restore a saved id. Setting it to null makes the next read generate a fresh GUID. It is a
    /// plain property, so changing it raises no PropertyChanged.
    /// </summary>
    public String Identifier
    {
        get
        {
            if (_identifier == null)
            {
                _identifier = Guid.NewGuid().ToString();
            }

            return _identifier;
        }

        internal set
        {
            _identifier = value;
        }
    }

    /// <summary>
    /// Serializes the shared settings and is virtual so subclasses can add their own keys. The type
    /// and identifier are always written, and reading Identifier here may create it. Other settings
    /// are written only when they are non-null, not NaN or unlike a fixed value, which keeps the
    /// output small. FromJsonProps sets no value for an omitted key, so the reading instance keeps
    /// its own default.
    /// </summary>
    virtual internal JsonDictionaryObject ToJsonHelper()
    {
        JsonDictionaryObject jAnnotation = new JsonDictionaryObject();
        // The enum name, for example "Point", is what FromJsonHelper parses (ignoring case) to
        // create a UserPointAnnotation.
        jAnnotation["type"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = DataTarget.ToString() };
        jAnnotation["identifier"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = Identifier };
        if (Label != null)
        {
            jAnnotation["label"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = Label };
        }

        if (AnnotationData != null)
        {
            jAnnotation["annotationData"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = AnnotationData };
        }

        // IsVisible defaults to true, so only false is written; badgeVisible below follows the
        // same rule.
        if (!IsVisible)
        {
            jAnnotation["isVisible"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.Boolean, Value = false };
        }

        if (LabelColor != null)
        {
            // Brushes become text through CSSColorUtil.BrushToString; FromJsonProps turns the text
            // back with CSSColorUtil.StringToBrush.
            jAnnotation["labelColor"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(LabelColor) };
        }

        if (LabelBackground != null)
        {
            jAnnotation["labelBackground"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(LabelBackground) };
        }

        if (LabelBorderColor != null)
        {
            jAnnotation["labelBorderColor"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(LabelBorderColor) };
        }

        // NaN is this property's default and means "unset", so only a real number is written; a
        // thickness of 2 gives "labelBorderThickness": 2.
        if (!double.IsNaN(LabelBorderThickness))
        {
            jAnnotation["labelBorderThickness"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.Number, Value = LabelBorderThickness };
        }

        // Written only when the value is not exactly 3: a radius of 6 is written and a radius of 3
        // is omitted.
        if (LabelBorderRadius != 3d)
        {
            jAnnotation["labelBorderRadius"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.Number, Value = LabelBorderRadius };
        }

        if (!double.IsNaN(LabelPadding))
        {
            jAnnotation["labelPadding"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.Number, Value = LabelPadding };
        }

        if (!BadgeVisible)
        {
            jAnnotation["badgeVisible"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.Boolean, Value = false };
        }

        if (BadgeBackground != null)
        {
            jAnnotation["badgeBackground"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(BadgeBackground) };
        }

        if (BadgeOutline != null)
        {
            jAnnotation["badgeOutline"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(BadgeOutline) };
        }

        // The fixed values 0, 15, 8 and 5 in these four checks equal the defaults registered for
        // BadgeThickness, BadgeSize, BadgeCornerRadius and BadgeMargin, so only changed values
        // reach the JSON.
        if (BadgeThickness != 0d)
        {
            jAnnotation["badgeThickness"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.Number, Value = BadgeThickness };
        }

        if (BadgeSize != 15d)
        {
            jAnnotation["badgeSize"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.Number, Value = BadgeSize };
        }

        if (BadgeCornerRadius != 8d)
        {
            jAnnotation["badgeCornerRadius"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.Number, Value = BadgeCornerRadius };
        }

        if (BadgeMargin != 5d)
        {
            jAnnotation["badgeMargin"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.Number, Value = BadgeMargin };
        }

        if (BadgeImagePath != null)
        {
            jAnnotation["badgeImagePath"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = BadgeImagePath };
        }

        return jAnnotation;
    }

    /// <summary>
    /// Copies each key that is present onto this instance through the public setters. A changed
    /// value therefore goes through RaisePropertyChanged, which marks CheckDirty and notifies
    /// listeners. Absent keys leave current values untouched. Virtual so subclasses can read extra
    /// keys; FromJsonHelper calls it right after creating the instance.
    /// </summary>
    virtual internal void FromJsonProps(JsonDictionaryObject jAnnotation)
    {
        if (jAnnotation.HasString("identifier"))
        {
            // Restores the saved id, so the loaded annotation keeps its identity instead of
            // getting a new GUID on first read.
            Identifier = jAnnotation.GetString("identifier");
        }

        if (jAnnotation.HasString("label"))
        {
            Label = jAnnotation.GetString("label");
        }

        if (jAnnotation.HasString("annotationData"))
        {
            AnnotationData = jAnnotation.GetString("annotationData");
        }

        if (jAnnotation.HasBoolean("isVisible"))
        {
            IsVisible = jAnnotation.GetBoolean("isVisible");
        }

        if (jAnnotation.HasString("labelColor"))
        {
            // The text from the JSON is passed to CSSColorUtil.StringToBrush, and the brush it
            // returns replaces the current LabelColor.
            LabelColor = CSSColorUtil.StringToBrush(jAnnotation.GetString("labelColor"));
        }

        if (jAnnotation.HasString("labelBackground"))
        {
            LabelBackground = CSSColorUtil.StringToBrush(jAnnotation.GetString("labelBackground"));
        }

        if (jAnnotation.HasString("labelBorderColor"))
        {
            LabelBorderColor = CSSColorUtil.StringToBrush(jAnnotation.GetString("labelBorderColor"));
        }

        if (jAnnotation.HasNumber("labelBorderThickness"))
        {
            LabelBorderThickness = jAnnotation.GetNumber("labelBorderThickness");
        }

        if (jAnnotation.HasNumber("labelBorderRadius"))
        {
            LabelBorderRadius = jAnnotation.GetNumber("labelBorderRadius");
        }

        if (jAnnotation.HasNumber("labelPadding"))
        {
            LabelPadding = jAnnotation.GetNumber("labelPadding");
        }

        if (jAnnotation.HasBoolean("badgeVisible"))
        {
            BadgeVisible = jAnnotation.GetBoolean("badgeVisible");
        }

        if (jAnnotation.HasString("badgeBackground"))
        {
            BadgeBackground = CSSColorUtil.StringToBrush(jAnnotation.GetString("badgeBackground"));
        }

        if (jAnnotation.HasString("badgeOutline"))
        {
            BadgeOutline = CSSColorUtil.StringToBrush(jAnnotation.GetString("badgeOutline"));
        }

        if (jAnnotation.HasNumber("badgeThickness"))
        {
            BadgeThickness = jAnnotation.GetNumber("badgeThickness");
        }

        if (jAnnotation.HasNumber("badgeSize"))
        {
            BadgeSize = jAnnotation.GetNumber("badgeSize");
        }

        if (jAnnotation.HasNumber("badgeCornerRadius"))
        {
            BadgeCornerRadius = jAnnotation.GetNumber("badgeCornerRadius");
        }

        if (jAnnotation.HasNumber("badgeMargin"))
        {
            BadgeMargin = jAnnotation.GetNumber("badgeMargin");
        }

        if (jAnnotation.HasString("badgeImagePath"))
        {
            BadgeImagePath = jAnnotation.GetString("badgeImagePath");
        }
    }

    /// <summary>
    /// Factory that reads "type", parses it case-insensitively into UserAnnotationTarget, creates
    /// the matching subclass and fills it through FromJsonProps. For example,
    /// {"type":"strip","label":"A"} gives a UserStripAnnotation with Label "A", while
    /// {"type":"circle"} gives null. It also returns null when the key is missing or the parsed
    /// value is none of Axis, Strip, Slice or Point.
    /// </summary>
    static internal UserBaseAnnotation FromJsonHelper(JsonDictionaryObject jAnnotation)
    {
        if (!jAnnotation.HasString("type"))
        {
            return null;
        }

        string type = jAnnotation.GetString("type");
        // Guards against a null value for the key before it is parsed.
        if (type == null)
        {
            return null;
        }

        // The initial value is only a placeholder, because TryParse always assigns its out
        // parameter.
        UserAnnotationTarget target = UserAnnotationTarget.Strip;
        // TryParse also accepts numeric text; a number that names no listed target matches no
        // branch below and ends in null.
        if (!Enum.TryParse(type, true, out target))
        {
            return null;
        }

        UserBaseAnnotation obj = null;
        if (target == UserAnnotationTarget.Axis)
        {
            obj = new UserAxisAnnotation();
        }
        else if (target == UserAnnotationTarget.Strip)
        {
            obj = new UserStripAnnotation();
        }
        else if (target == UserAnnotationTarget.Slice)
        {
            obj = new UserSliceAnnotation();
        }
        else if (target == UserAnnotationTarget.Point)
        {
            obj = new UserPointAnnotation();
        }

        if (obj == null)
        {
            return null;
        }

        // Properties are applied only after the subclass exists, so overrides of FromJsonProps can
        // read their own keys too.
        obj.FromJsonProps(jAnnotation);
        return obj;
    }

    /// <summary>
    /// Each property below is registered with a callback that passes the old and new values, under
    /// its name constant, to RaisePropertyChanged. WPF calls such callbacks only when the effective
    /// value changes, so setting the same value again raises nothing.
    /// </summary>
    public static readonly DependencyProperty LabelProperty =
                    DependencyProperty.Register("Label", typeof(string), typeof(UserBaseAnnotation), new PropertyMetadata(null, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(LabelPropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultString("null")]
    public string Label
    {
        get
        {
            return (string)GetValue(LabelProperty);
        }

        set
        {
            SetValue(LabelProperty, value);
        }
    }

    public static readonly DependencyProperty AnnotationDataProperty =
                    DependencyProperty.Register("AnnotationData", typeof(string), typeof(UserBaseAnnotation), new PropertyMetadata(null, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(AnnotationDataPropertyName, e.OldValue, e.NewValue);
                    }));

    public string AnnotationData
    {
        get
        {
            return (string)GetValue(AnnotationDataProperty);
        }

        set
        {
            SetValue(AnnotationDataProperty, value);
        }
    }

    /// <summary>
    /// Defaults to true; ToJsonHelper writes the key only when the value is false.
    /// </summary>
    public static readonly DependencyProperty IsVisibleProperty =
                    DependencyProperty.Register("IsVisible", typeof(bool), typeof(UserBaseAnnotation), new PropertyMetadata(true, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(IsVisiblePropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultBoolean(true)]
    public bool IsVisible
    {
        get
        {
            return (bool)GetValue(IsVisibleProperty);
        }

        set
        {
            SetValue(IsVisibleProperty, value);
        }
    }

    public static readonly DependencyProperty LabelColorProperty =
                    DependencyProperty.Register("LabelColor", typeof(Brush), typeof(UserBaseAnnotation), new PropertyMetadata(null, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(LabelColorPropertyName, e.OldValue, e.NewValue);
                    }));

    public Brush LabelColor
    {
        get
        {
            return (Brush)GetValue(LabelColorProperty);
        }

        set
        {
            SetValue(LabelColorProperty, value);
        }
    }

    public static readonly DependencyProperty LabelBackgroundProperty =
                    DependencyProperty.Register("LabelBackground", typeof(Brush), typeof(UserBaseAnnotation), new PropertyMetadata(null, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(LabelBackgroundPropertyName, e.OldValue, e.NewValue);
                    }));

    public Brush LabelBackground
    {
        get
        {
            return (Brush)GetValue(LabelBackgroundProperty);
        }

        set
        {
            SetValue(LabelBackgroundProperty, value);
        }
    }

    public static readonly DependencyProperty LabelBorderColorProperty =
                    DependencyProperty.Register("LabelBorderColor", typeof(Brush), typeof(UserBaseAnnotation), new PropertyMetadata(null, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(LabelBorderColorPropertyName, e.OldValue, e.NewValue);
                    }));

    public Brush LabelBorderColor
    {
        get
        {
            return (Brush)GetValue(LabelBorderColorProperty);
        }

        set
        {
            SetValue(LabelBorderColorProperty, value);
        }
    }

    /// <summary>
    /// NaN is the default and stands for "not set"; ToJsonHelper skips NaN.
    /// </summary>
    public static readonly DependencyProperty LabelBorderThicknessProperty =
                    DependencyProperty.Register("LabelBorderThickness", typeof(double), typeof(UserBaseAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(LabelBorderThicknessPropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultNumber(double.NaN)]
    public double LabelBorderThickness
    {
        get
        {
            return (double)GetValue(LabelBorderThicknessProperty);
        }

        set
        {
            SetValue(LabelBorderThicknessProperty, value);
        }
    }

    /// <summary>
    /// The default is computed once, when this static field is initialized, from
    /// DeviceUtils.ToPixelUnits(3d).
    /// </summary>
    public static readonly DependencyProperty LabelBorderRadiusProperty =
                    DependencyProperty.Register("LabelBorderRadius", typeof(double), typeof(UserBaseAnnotation), new PropertyMetadata(DeviceUtils.ToPixelUnits(3d), (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(LabelBorderRadiusPropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultNumber(3d)]
    public double LabelBorderRadius
    {
        get
        {
            return (double)GetValue(LabelBorderRadiusProperty);
        }

        set
        {
            SetValue(LabelBorderRadiusProperty, value);
        }
    }

    /// <summary>
    /// NaN is the default and stands for "not set"; ToJsonHelper skips NaN.
    /// </summary>
    public static readonly DependencyProperty LabelPaddingProperty =
                    DependencyProperty.Register("LabelPadding", typeof(double), typeof(UserBaseAnnotation), new PropertyMetadata(double.NaN, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(LabelPaddingPropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultNumber(double.NaN)]
    public double LabelPadding
    {
        get
        {
            return (double)GetValue(LabelPaddingProperty);
        }

        set
        {
            SetValue(LabelPaddingProperty, value);
        }
    }

    /// <summary>
    /// Defaults to true; ToJsonHelper writes the key only when the value is false.
    /// </summary>
    public static readonly DependencyProperty BadgeVisibleProperty =
                    DependencyProperty.Register("BadgeVisible", typeof(bool), typeof(UserBaseAnnotation), new PropertyMetadata(true, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(BadgeVisiblePropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultBoolean(true)]
    public bool BadgeVisible
    {
        get
        {
            return (bool)GetValue(BadgeVisibleProperty);
        }

        set
        {
            SetValue(BadgeVisibleProperty, value);
        }
    }

    public static readonly DependencyProperty BadgeBackgroundProperty =
                    DependencyProperty.Register("BadgeBackground", typeof(Brush), typeof(UserBaseAnnotation), new PropertyMetadata(null, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(BadgeBackgroundPropertyName, e.OldValue, e.NewValue);
                    }));

    public Brush BadgeBackground
    {
        get
        {
            return (Brush)GetValue(BadgeBackgroundProperty);
        }

        set
        {
            SetValue(BadgeBackgroundProperty, value);
        }
    }

    public static readonly DependencyProperty BadgeOutlineProperty =
                    DependencyProperty.Register("BadgeOutline", typeof(Brush), typeof(UserBaseAnnotation), new PropertyMetadata(null, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(BadgeOutlinePropertyName, e.OldValue, e.NewValue);
                    }));

    public Brush BadgeOutline
    {
        get
        {
            return (Brush)GetValue(BadgeOutlineProperty);
        }

        set
        {
            SetValue(BadgeOutlineProperty, value);
        }
    }

    /// <summary>
    /// Default 0, the same value ToJsonHelper compares against before writing.
    /// </summary>
    public static readonly DependencyProperty BadgeThicknessProperty =
                    DependencyProperty.Register("BadgeThickness", typeof(double), typeof(UserBaseAnnotation), new PropertyMetadata(0d, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(BadgeThicknessPropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultNumber(0d)]
    public double BadgeThickness
    {
        get
        {
            return (double)GetValue(BadgeThicknessProperty);
        }

        set
        {
            SetValue(BadgeThicknessProperty, value);
        }
    }

    /// <summary>
    /// The registered default of 15 is the value ToJsonHelper compares against.
    /// </summary>
    public static readonly DependencyProperty BadgeSizeProperty =
                    DependencyProperty.Register("BadgeSize", typeof(double), typeof(UserBaseAnnotation), new PropertyMetadata(15d, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(BadgeSizePropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultNumber(16d)]
    public double BadgeSize
    {
        get
        {
            return (double)GetValue(BadgeSizeProperty);
        }

        set
        {
            SetValue(BadgeSizeProperty, value);
        }
    }

    /// <summary>
    /// Default 8, the same value ToJsonHelper compares against.
    /// </summary>
    public static readonly DependencyProperty BadgeCornerRadiusProperty =
                    DependencyProperty.Register("BadgeCornerRadius", typeof(double), typeof(UserBaseAnnotation), new PropertyMetadata(8d, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(BadgeCornerRadiusPropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultNumber(8d)]
    public double BadgeCornerRadius
    {
        get
        {
            return (double)GetValue(BadgeCornerRadiusProperty);
        }

        set
        {
            SetValue(BadgeCornerRadiusProperty, value);
        }
    }

    /// <summary>
    /// Default 5, the same value ToJsonHelper compares against.
    /// </summary>
    public static readonly DependencyProperty BadgeMarginProperty =
                    DependencyProperty.Register("BadgeMargin", typeof(double), typeof(UserBaseAnnotation), new PropertyMetadata(5d, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(BadgeMarginPropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultNumber(5d)]
    public double BadgeMargin
    {
        get
        {
            return (double)GetValue(BadgeMarginProperty);
        }

        set
        {
            SetValue(BadgeMarginProperty, value);
        }
    }

    public static readonly DependencyProperty BadgeImagePathProperty =
                    DependencyProperty.Register("BadgeImagePath", typeof(string), typeof(UserBaseAnnotation), new PropertyMetadata(null, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(BadgeImagePathPropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultString("null")]
    public string BadgeImagePath
    {
        get
        {
            return (string)GetValue(BadgeImagePathProperty);
        }

        set
        {
            SetValue(BadgeImagePathProperty, value);
        }
    }

    /// <summary>
    /// Defaults to true and raises change notifications in the same way as the other settings.
    /// </summary>
    public static readonly DependencyProperty IsPillShapedProperty =
                    DependencyProperty.Register("IsPillShaped", typeof(bool), typeof(UserBaseAnnotation), new PropertyMetadata(true, (sender, e) =>
                    {
                        (sender as UserBaseAnnotation).RaisePropertyChanged(IsPillShapedPropertyName, e.OldValue, e.NewValue);
                    }));

    [System.Runtime.CompilerServices.WidgetDefaultBoolean(true)]
    public bool IsPillShaped
    {
        get
        {
            return (bool)GetValue(IsPillShapedProperty);
        }

        set
        {
            SetValue(IsPillShapedProperty, value);
        }
    }

    /// <summary>
    /// These names go to RaisePropertyChanged and then to PropertyChanged. Each matches the name
    /// its dependency property was registered with, so listeners see the CLR property name.
    /// </summary>
    internal const string LabelPropertyName = "Label";
    internal const string AnnotationDataPropertyName = "AnnotationData";
    internal const string IsVisiblePropertyName = "IsVisible";
    internal const string LabelColorPropertyName = "LabelColor";
    internal const string LabelBackgroundPropertyName = "LabelBackground";
    internal const string LabelBorderColorPropertyName = "LabelBorderColor";
    internal const string LabelBorderThicknessPropertyName = "LabelBorderThickness";
    internal const string LabelBorderRadiusPropertyName = "LabelBorderRadius";
    internal const string LabelPaddingPropertyName = "LabelPadding";
    internal const string BadgeVisiblePropertyName = "BadgeVisible";
    internal const string BadgeBackgroundPropertyName = "BadgeBackground";
    internal const string BadgeOutlinePropertyName = "BadgeOutline";
    internal const string BadgeThicknessPropertyName = "BadgeThickness";
    internal const string BadgeSizePropertyName = "BadgeSize";
    internal const string BadgeCornerRadiusPropertyName = "BadgeCornerRadius";
    internal const string BadgeMarginPropertyName = "BadgeMargin";
    internal const string BadgeImagePathPropertyName = "BadgeImagePath";
    internal const string IsPillShapedPropertyName = "IsPillShaped";
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Order matters: PropertyUpdatedOverride runs before listeners, so subclass state and
    /// CheckDirty are already updated when PropertyChanged handlers run. Listeners receive only the
    /// name; the old and new values reach only the override.
    /// </summary>
    internal void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
    {
        PropertyUpdatedOverride(propertyName, oldValue, newValue);

        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Set to true by the base PropertyUpdatedOverride on any setting change; no code in this class
    /// sets it back to false.
    /// </summary>
    internal bool CheckDirty { get; set; }

    /// <summary>
    /// An override that does not call the base implementation leaves CheckDirty unset for that
    /// change.
    /// </summary>
    virtual protected void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
    {
        CheckDirty = true;
    }
    #endregion

    /// <summary>
    /// Copies a subset of settings into a new summary object: the label background becomes
    /// MainColor and the badge background becomes BadgeColor. Reading Identifier here creates the
    /// id if none exists yet.
    /// </summary>
    internal UserAnnotationInformation GetUserAnnotationInformation()
    {
        return new UserAnnotationInformation()
        {
            AnnotationId = this.Identifier,
            BadgeColor = this.BadgeBackground,
            Label = this.Label,
            MainColor = this.LabelBackground,
            AnnotationData = this.AnnotationData
        };
    }
}
}
