/*
 * Mirrors a RadialBaseChart's angle-axis and value-axis settings as WPF dependency properties on
 * an abstract control, and keeps the two sides in step in both directions. When a caller writes
 * one of the public properties, its change callback (registered in the static constructor) passes
 * the new value to XamDomainChart.SetInnerProperty. It passes along a delegate that stores the
 * value on the matching Implementation property. In the other direction, the inner chart's change
 * notifications arrive at OnImplementation_PropertyChanged, which copies the named value (or all
 * 90 values, for a null or empty name) back with SetCurrentValue. It then calls the base handler
 * and raises OnPropertyChanged for recognised names. The four scale conversion methods forward
 * straight to the inner chart.
 */
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Abstract, so it is only used through a derived chart. It declares no instance fields of its
    /// own: every radial-axis setting lives in the dependency property store, and Implementation is
    /// the one place values are sent to and read back from.
    /// </summary>
    public abstract class XamRadialBaseChart : XamDomainChart
    {
        /// <summary>
        /// Write key for the read-only ActualAngleAxisLabelForeground property. Only code holding
        /// this private key can change the value, and in this class that happens when the inner
        /// chart reports a new brush.
        /// </summary>
        private static readonly DependencyPropertyKey ActualAngleAxisLabelForegroundPropertyKey;
        /// <summary>
        /// Public identifier taken from the key in the static constructor. Reads, bindings and
        /// GetValue use it, but WPF refuses a write made through it.
        /// </summary>
        public static readonly DependencyProperty ActualAngleAxisLabelForegroundProperty;
        /// <summary>
        /// Private write key for ActualValueAxisLabelForeground, so the value can only be set from
        /// inside this class.
        /// </summary>
        private static readonly DependencyPropertyKey ActualValueAxisLabelForegroundPropertyKey;
        /// <summary>
        /// Read identifier derived from ActualValueAxisLabelForegroundPropertyKey once the key has
        /// been registered.
        /// </summary>
        public static readonly DependencyProperty ActualValueAxisLabelForegroundProperty;
        /// <summary>
        /// From here on the identifiers are ordinary read-write properties. Each gets a change
        /// callback in the static constructor that forwards the new value to the same-named
        /// property of Implementation.
        /// </summary>
        public static readonly DependencyProperty AngleAxisExtentProperty;
        public static readonly DependencyProperty AngleAxisInvertedProperty;
        public static readonly DependencyProperty AngleAxisLabelProperty;
        public static readonly DependencyProperty AngleAxisLabelAngleProperty;
        public static readonly DependencyProperty AngleAxisLabelFontFamilyProperty;
        public static readonly DependencyProperty AngleAxisLabelFontSizeProperty;
        public static readonly DependencyProperty AngleAxisLabelFontStretchProperty;
        public static readonly DependencyProperty AngleAxisLabelFontStyleProperty;
        public static readonly DependencyProperty AngleAxisLabelFontWeightProperty;
        public static readonly DependencyProperty AngleAxisLabelForegroundProperty;
        public static readonly DependencyProperty AngleAxisLabelFormatProperty;
        public static readonly DependencyProperty AngleAxisLabelFormatSpecifiersProperty;
        public static readonly DependencyProperty AngleAxisLabelHorizontalAlignmentProperty;
        public static readonly DependencyProperty AngleAxisLabelLocationProperty;
        public static readonly DependencyProperty AngleAxisLabelMarginProperty;
        public static readonly DependencyProperty AngleAxisLabelOpacityProperty;
        public static readonly DependencyProperty AngleAxisLabelPaddingProperty;
        public static readonly DependencyProperty AngleAxisLabelTextDecorationsProperty;
        public static readonly DependencyProperty AngleAxisLabelTextWrappingProperty;
        public static readonly DependencyProperty AngleAxisLabelVerticalAlignmentProperty;
        public static readonly DependencyProperty AngleAxisLabelVisibilityProperty;
        public static readonly DependencyProperty AngleAxisMajorStrokeProperty;
        public static readonly DependencyProperty AngleAxisMajorStrokeThicknessProperty;
        public static readonly DependencyProperty AngleAxisMaximumExtentProperty;
        public static readonly DependencyProperty AngleAxisMaximumExtentPercentageProperty;
        public static readonly DependencyProperty AngleAxisMinorStrokeProperty;
        public static readonly DependencyProperty AngleAxisMinorStrokeThicknessProperty;
        public static readonly DependencyProperty AngleAxisStripProperty;
        public static readonly DependencyProperty AngleAxisStrokeProperty;
        public static readonly DependencyProperty AngleAxisStrokeThicknessProperty;
        public static readonly DependencyProperty AngleAxisTickLengthProperty;
        public static readonly DependencyProperty AngleAxisTickStrokeProperty;
        public static readonly DependencyProperty AngleAxisTickStrokeThicknessProperty;
        public static readonly DependencyProperty AngleAxisTitleProperty;
        public static readonly DependencyProperty AngleAxisTitleAlignmentProperty;
        public static readonly DependencyProperty AngleAxisTitleAngleProperty;
        public static readonly DependencyProperty AngleAxisTitleFontFamilyProperty;
        public static readonly DependencyProperty AngleAxisTitleFontSizeProperty;
        public static readonly DependencyProperty AngleAxisTitleFontStretchProperty;
        public static readonly DependencyProperty AngleAxisTitleFontStyleProperty;
        public static readonly DependencyProperty AngleAxisTitleFontWeightProperty;
        public static readonly DependencyProperty AngleAxisTitleForegroundProperty;
        public static readonly DependencyProperty AngleAxisTitleMarginProperty;
        public static readonly DependencyProperty AngleAxisTitleOpacityProperty;
        /// <summary>
        /// The value-axis identifiers repeat the 44 angle-axis names one for one. Each is
        /// registered separately, and a few start from a different default or use a different enum
        /// type than its angle-axis twin.
        /// </summary>
        public static readonly DependencyProperty ValueAxisExtentProperty;
        public static readonly DependencyProperty ValueAxisInvertedProperty;
        public static readonly DependencyProperty ValueAxisLabelProperty;
        public static readonly DependencyProperty ValueAxisLabelAngleProperty;
        public static readonly DependencyProperty ValueAxisLabelFontFamilyProperty;
        public static readonly DependencyProperty ValueAxisLabelFontSizeProperty;
        public static readonly DependencyProperty ValueAxisLabelFontStretchProperty;
        public static readonly DependencyProperty ValueAxisLabelFontStyleProperty;
        public static readonly DependencyProperty ValueAxisLabelFontWeightProperty;
        public static readonly DependencyProperty ValueAxisLabelForegroundProperty;
        public static readonly DependencyProperty ValueAxisLabelFormatProperty;
        public static readonly DependencyProperty ValueAxisLabelFormatSpecifiersProperty;
        public static readonly DependencyProperty ValueAxisLabelHorizontalAlignmentProperty;
        public static readonly DependencyProperty ValueAxisLabelLocationProperty;
        public static readonly DependencyProperty ValueAxisLabelMarginProperty;
        public static readonly DependencyProperty ValueAxisLabelOpacityProperty;
        public static readonly DependencyProperty ValueAxisLabelPaddingProperty;
        public static readonly DependencyProperty ValueAxisLabelTextDecorationsProperty;
        public static readonly DependencyProperty ValueAxisLabelTextWrappingProperty;
        public static readonly DependencyProperty ValueAxisLabelVerticalAlignmentProperty;
        public static readonly DependencyProperty ValueAxisLabelVisibilityProperty;
        public static readonly DependencyProperty ValueAxisMajorStrokeProperty;
        public static readonly DependencyProperty ValueAxisMajorStrokeThicknessProperty;
        public static readonly DependencyProperty ValueAxisMaximumExtentProperty;
        public static readonly DependencyProperty ValueAxisMaximumExtentPercentageProperty;
        public static readonly DependencyProperty ValueAxisMinorStrokeProperty;
        public static readonly DependencyProperty ValueAxisMinorStrokeThicknessProperty;
        public static readonly DependencyProperty ValueAxisStripProperty;
        public static readonly DependencyProperty ValueAxisStrokeProperty;
        public static readonly DependencyProperty ValueAxisStrokeThicknessProperty;
        public static readonly DependencyProperty ValueAxisTickLengthProperty;
        public static readonly DependencyProperty ValueAxisTickStrokeProperty;
        public static readonly DependencyProperty ValueAxisTickStrokeThicknessProperty;
        public static readonly DependencyProperty ValueAxisTitleProperty;
        public static readonly DependencyProperty ValueAxisTitleAlignmentProperty;
        public static readonly DependencyProperty ValueAxisTitleAngleProperty;
        public static readonly DependencyProperty ValueAxisTitleFontFamilyProperty;
        public static readonly DependencyProperty ValueAxisTitleFontSizeProperty;
        public static readonly DependencyProperty ValueAxisTitleFontStretchProperty;
        public static readonly DependencyProperty ValueAxisTitleFontStyleProperty;
        public static readonly DependencyProperty ValueAxisTitleFontWeightProperty;
        public static readonly DependencyProperty ValueAxisTitleForegroundProperty;
        public static readonly DependencyProperty ValueAxisTitleMarginProperty;
        public static readonly DependencyProperty ValueAxisTitleOpacityProperty;

        /// <summary>
        /// Internal, so assemblies without internal access cannot derive from this public abstract
        /// class. The parameter type means only a RadialBaseChart, or a subclass, can be handed to
        /// the base constructor.
        /// </summary>
        internal XamRadialBaseChart(RadialBaseChart impl)
            : base(impl) { }

        #region Properties
        /// <summary>
        /// Label brush for the angle axis as last reported by the inner chart. It starts null, as
        /// registered with its key. Only OnImplementation_PropertyChanged refreshes it, on the
        /// "ActualAngleAxisLabelForeground" notification or on a full refresh.
        /// </summary>
        public Brush ActualAngleAxisLabelForeground
        {
            get
            {
                return (Brush)GetValue(XamRadialBaseChart.ActualAngleAxisLabelForegroundProperty);
            }
            // Writes through the key, the only route WPF allows for a read-only property. Outside
            // code sees a get-only property.
            private set
            {
                SetValue(XamRadialBaseChart.ActualAngleAxisLabelForegroundPropertyKey, value);
            }
        }
        /// <summary>
        /// Value-axis counterpart of ActualAngleAxisLabelForeground, filled from
        /// Implementation.ActualValueAxisLabelForeground. There is no public way to set it, so a
        /// binding can only read from it.
        /// </summary>
        public Brush ActualValueAxisLabelForeground
        {
            get
            {
                return (Brush)GetValue(XamRadialBaseChart.ActualValueAxisLabelForegroundProperty);
            }
            // SetValue with the plain identifier would be rejected for a read-only property, so
            // the write goes through ActualValueAxisLabelForegroundPropertyKey.
            private set
            {
                SetValue(XamRadialBaseChart.ActualValueAxisLabelForegroundPropertyKey, value);
            }
        }
        /// <summary>
        /// Reads and writes the dependency property store, not Implementation. A set reaches the
        /// inner chart only through the callback registered for AngleAxisExtentProperty, which
        /// starts at 50.0. WPF skips that callback when the value does not change, so setting 50.0
        /// on a fresh chart forwards nothing.
        /// </summary>
        public double AngleAxisExtent
        {
            get
            {
                return (double)GetValue(AngleAxisExtentProperty);
            }
            // Assigning here sets a local value, which replaces any binding on the property. The
            // refresh path uses SetCurrentValue for that reason, so values echoed from the inner
            // chart do not disturb a caller's binding.
            set
            {
                SetValue(AngleAxisExtentProperty, value);
            }
        }
        /// <summary>
        /// The store only accepts bool for this property, so the unboxing cast in the getter cannot
        /// fail. A new chart reports false until the inner chart or a caller changes it.
        /// </summary>
        public bool AngleAxisInverted
        {
            get
            {
                return (bool)GetValue(AngleAxisInvertedProperty);
            }
            set
            {
                SetValue(AngleAxisInvertedProperty, value);
            }
        }
        /// <summary>
        /// Typed object, so any value is stored and forwarded to Implementation.AngleAxisLabel
        /// unchanged, including null, which is the starting value. The cast to object in the getter
        /// has no effect.
        /// </summary>
        public object AngleAxisLabel
        {
            get
            {
                return (object)GetValue(AngleAxisLabelProperty);
            }
            set
            {
                SetValue(AngleAxisLabelProperty, value);
            }
        }
        /// <summary>
        /// Starts at 0.0. A change here is copied to Implementation.AngleAxisLabelAngle, and any
        /// later value the inner chart reports under this name overwrites it via SetCurrentValue.
        /// </summary>
        public double AngleAxisLabelAngle
        {
            get
            {
                return (double)GetValue(AngleAxisLabelAngleProperty);
            }
            set
            {
                SetValue(AngleAxisLabelAngleProperty, value);
            }
        }
        /// <summary>
        /// Null by default. Because the callback runs only on an actual change, the null default
        /// itself is never sent to the inner chart.
        /// </summary>
        public FontFamily AngleAxisLabelFontFamily
        {
            get
            {
                return (FontFamily)GetValue(AngleAxisLabelFontFamilyProperty);
            }
            set
            {
                SetValue(AngleAxisLabelFontFamilyProperty, value);
            }
        }
        /// <summary>
        /// Registered with 0.0. Nothing in this class checks the range, so any double, including
        /// zero or a negative number, is handed on to Implementation.AngleAxisLabelFontSize.
        /// </summary>
        public double AngleAxisLabelFontSize
        {
            get
            {
                return (double)GetValue(AngleAxisLabelFontSizeProperty);
            }
            set
            {
                SetValue(AngleAxisLabelFontSizeProperty, value);
            }
        }
        /// <summary>
        /// The struct is boxed into the store and unboxed on read, so the getter hands back a copy.
        /// The stretch seen by Implementation only changes when a new value is assigned here.
        /// </summary>
        public FontStretch AngleAxisLabelFontStretch
        {
            get
            {
                return (FontStretch)GetValue(AngleAxisLabelFontStretchProperty);
            }
            set
            {
                SetValue(AngleAxisLabelFontStretchProperty, value);
            }
        }
        /// <summary>
        /// Same boxing round trip as the stretch property: default(FontStyle) until assigned, then
        /// forwarded to Implementation.AngleAxisLabelFontStyle by the change callback.
        /// </summary>
        public FontStyle AngleAxisLabelFontStyle
        {
            get
            {
                return (FontStyle)GetValue(AngleAxisLabelFontStyleProperty);
            }
            set
            {
                SetValue(AngleAxisLabelFontStyleProperty, value);
            }
        }
        /// <summary>
        /// Holds a FontWeight struct. A value the inner chart reports back under
        /// "AngleAxisLabelFontWeight" replaces the one set here without removing a binding on it.
        /// </summary>
        public FontWeight AngleAxisLabelFontWeight
        {
            get
            {
                return (FontWeight)GetValue(AngleAxisLabelFontWeightProperty);
            }
            set
            {
                SetValue(AngleAxisLabelFontWeightProperty, value);
            }
        }
        /// <summary>
        /// The brush a caller requests for angle labels. It is synchronised under its own name,
        /// separately from ActualAngleAxisLabelForeground, so setting this one does not by itself
        /// refresh the Actual property in this class.
        /// </summary>
        public Brush AngleAxisLabelForeground
        {
            get
            {
                return (Brush)GetValue(AngleAxisLabelForegroundProperty);
            }
            set
            {
                SetValue(AngleAxisLabelForegroundProperty, value);
            }
        }
        /// <summary>
        /// Passed through to Implementation.AngleAxisLabelFormat as is. It starts null, and no
        /// parsing or checking of the string happens in this class.
        /// </summary>
        public string AngleAxisLabelFormat
        {
            get
            {
                return (string)GetValue(AngleAxisLabelFormatProperty);
            }
            set
            {
                SetValue(AngleAxisLabelFormatProperty, value);
            }
        }
        /// <summary>
        /// The array is stored by reference. Changing an element in place leaves the same array in
        /// the store, so WPF sees no change and nothing is forwarded; assign a new array to push
        /// updated specifiers to Implementation.AngleAxisLabelFormatSpecifiers.
        /// </summary>
        [System.Runtime.CompilerServices.JsonAPITreatAsCollection("FormatSpecifier")]
        public object[] AngleAxisLabelFormatSpecifiers
        {
            get
            {
                return (object[])GetValue(AngleAxisLabelFormatSpecifiersProperty);
            }
            set
            {
                SetValue(AngleAxisLabelFormatSpecifiersProperty, value);
            }
        }
        /// <summary>
        /// Starts at HorizontalAlignment.Center, while the value-axis counterpart starts at Right.
        /// Each is forwarded on its own.
        /// </summary>
        public HorizontalAlignment AngleAxisLabelHorizontalAlignment
        {
            get
            {
                return (HorizontalAlignment)GetValue(AngleAxisLabelHorizontalAlignmentProperty);
            }
            set
            {
                SetValue(AngleAxisLabelHorizontalAlignmentProperty, value);
            }
        }
        /// <summary>
        /// Enum of type AngleAxisLabelLocation, starting at Auto. The property and its enum type
        /// share a name, and C# resolves each use by context, so the registration can still name
        /// the type and its Auto member.
        /// </summary>
        public AngleAxisLabelLocation AngleAxisLabelLocation
        {
            get
            {
                return (AngleAxisLabelLocation)GetValue(AngleAxisLabelLocationProperty);
            }
            set
            {
                SetValue(AngleAxisLabelLocationProperty, value);
            }
        }
        /// <summary>
        /// A Thickness struct starting at default(Thickness), which is zero on every side. The
        /// getter returns a copy, so changing a side needs a whole new Thickness assigned.
        /// </summary>
        public Thickness AngleAxisLabelMargin
        {
            get
            {
                return (Thickness)GetValue(AngleAxisLabelMarginProperty);
            }
            set
            {
                SetValue(AngleAxisLabelMarginProperty, value);
            }
        }
        /// <summary>
        /// Starts at 1.0. Neither the wrapper nor the callback clamps the value, so any double is
        /// forwarded to Implementation.AngleAxisLabelOpacity.
        /// </summary>
        public double AngleAxisLabelOpacity
        {
            get
            {
                return (double)GetValue(AngleAxisLabelOpacityProperty);
            }
            set
            {
                SetValue(AngleAxisLabelOpacityProperty, value);
            }
        }
        /// <summary>
        /// Like the margin, a Thickness that starts at zero on all sides and is forwarded whole to
        /// Implementation.AngleAxisLabelPadding.
        /// </summary>
        public Thickness AngleAxisLabelPadding
        {
            get
            {
                return (Thickness)GetValue(AngleAxisLabelPaddingProperty);
            }
            set
            {
                SetValue(AngleAxisLabelPaddingProperty, value);
            }
        }
        /// <summary>
        /// Reference-typed and null until set. Whatever collection is assigned is handed to the
        /// inner chart by the change callback.
        /// </summary>
        public TextDecorationCollection AngleAxisLabelTextDecorations
        {
            get
            {
                return (TextDecorationCollection)GetValue(AngleAxisLabelTextDecorationsProperty);
            }
            set
            {
                SetValue(AngleAxisLabelTextDecorationsProperty, value);
            }
        }
        /// <summary>
        /// Defaults to TextWrapping.WrapWithOverflow rather than the enum's zero member. The value
        /// axis uses the same default.
        /// </summary>
        public TextWrapping AngleAxisLabelTextWrapping
        {
            get
            {
                return (TextWrapping)GetValue(AngleAxisLabelTextWrappingProperty);
            }
            set
            {
                SetValue(AngleAxisLabelTextWrappingProperty, value);
            }
        }
        /// <summary>
        /// Starts at VerticalAlignment.Top, while the value axis starts at Center for the same
        /// setting, so the two axes differ out of the box.
        /// </summary>
        public VerticalAlignment AngleAxisLabelVerticalAlignment
        {
            get
            {
                return (VerticalAlignment)GetValue(AngleAxisLabelVerticalAlignmentProperty);
            }
            set
            {
                SetValue(AngleAxisLabelVerticalAlignmentProperty, value);
            }
        }
        /// <summary>
        /// Starts as Visibility.Visible. The full three-state enum is passed through, so Hidden and
        /// Collapsed reach Implementation as distinct values.
        /// </summary>
        public Visibility AngleAxisLabelVisibility
        {
            get
            {
                return (Visibility)GetValue(AngleAxisLabelVisibilityProperty);
            }
            set
            {
                SetValue(AngleAxisLabelVisibilityProperty, value);
            }
        }
        /// <summary>
        /// Null brush by default. The callback only fires on a change, so the default null is not
        /// pushed into Implementation.AngleAxisMajorStroke.
        /// </summary>
        public Brush AngleAxisMajorStroke
        {
            get
            {
                return (Brush)GetValue(AngleAxisMajorStrokeProperty);
            }
            set
            {
                SetValue(AngleAxisMajorStrokeProperty, value);
            }
        }
        /// <summary>
        /// Starts at 1.0, like every stroke thickness on both axes. The double cast in the getter
        /// matches the registered type.
        /// </summary>
        public double AngleAxisMajorStrokeThickness
        {
            get
            {
                return (double)GetValue(AngleAxisMajorStrokeThicknessProperty);
            }
            set
            {
                SetValue(AngleAxisMajorStrokeThicknessProperty, value);
            }
        }
        /// <summary>
        /// Starts as NaN. WPF compares old and new values with Equals, and Double.Equals treats NaN
        /// as equal to NaN, so assigning NaN to a property already holding NaN is no change and
        /// sends nothing to Implementation.
        /// </summary>
        public double AngleAxisMaximumExtent
        {
            get
            {
                return (double)GetValue(AngleAxisMaximumExtentProperty);
            }
            set
            {
                SetValue(AngleAxisMaximumExtentProperty, value);
            }
        }
        /// <summary>
        /// Also NaN at start. It is stored and forwarded separately from AngleAxisMaximumExtent,
        /// and nothing here relates or checks the two values against each other.
        /// </summary>
        public double AngleAxisMaximumExtentPercentage
        {
            get
            {
                return (double)GetValue(AngleAxisMaximumExtentPercentageProperty);
            }
            set
            {
                SetValue(AngleAxisMaximumExtentPercentageProperty, value);
            }
        }
        /// <summary>
        /// Brush for the minor lines, null at start and sent to Implementation.AngleAxisMinorStroke
        /// only when it changes.
        /// </summary>
        public Brush AngleAxisMinorStroke
        {
            get
            {
                return (Brush)GetValue(AngleAxisMinorStrokeProperty);
            }
            set
            {
                SetValue(AngleAxisMinorStrokeProperty, value);
            }
        }
        /// <summary>
        /// Paired with AngleAxisMinorStroke but synchronised on its own name, so the brush and the
        /// thickness can arrive from the inner chart in separate notifications.
        /// </summary>
        public double AngleAxisMinorStrokeThickness
        {
            get
            {
                return (double)GetValue(AngleAxisMinorStrokeThicknessProperty);
            }
            set
            {
                SetValue(AngleAxisMinorStrokeThicknessProperty, value);
            }
        }
        /// <summary>
        /// Null at start. A new brush assigned here travels through SetInnerProperty to
        /// Implementation.AngleAxisStrip.
        /// </summary>
        public Brush AngleAxisStrip
        {
            get
            {
                return (Brush)GetValue(AngleAxisStripProperty);
            }
            set
            {
                SetValue(AngleAxisStripProperty, value);
            }
        }
        /// <summary>
        /// Axis line brush, null until set. When the inner chart reports a different brush under
        /// "AngleAxisStroke", it overwrites this one through the refresh path.
        /// </summary>
        public Brush AngleAxisStroke
        {
            get
            {
                return (Brush)GetValue(AngleAxisStrokeProperty);
            }
            set
            {
                SetValue(AngleAxisStrokeProperty, value);
            }
        }
        /// <summary>
        /// Starts at 1.0 and accepts any double. The change callback unboxes it straight into
        /// Implementation.AngleAxisStrokeThickness.
        /// </summary>
        public double AngleAxisStrokeThickness
        {
            get
            {
                return (double)GetValue(AngleAxisStrokeThicknessProperty);
            }
            set
            {
                SetValue(AngleAxisStrokeThicknessProperty, value);
            }
        }
        /// <summary>
        /// Starts at 8.0, while ValueAxisTickLength starts at 0.0, so only the angle axis has a
        /// non-zero tick length without configuration.
        /// </summary>
        public double AngleAxisTickLength
        {
            get
            {
                return (double)GetValue(AngleAxisTickLengthProperty);
            }
            set
            {
                SetValue(AngleAxisTickLengthProperty, value);
            }
        }
        /// <summary>
        /// Tick brush, null at start. It is independent of AngleAxisStroke here, and nothing in
        /// this class copies one into the other.
        /// </summary>
        public Brush AngleAxisTickStroke
        {
            get
            {
                return (Brush)GetValue(AngleAxisTickStrokeProperty);
            }
            set
            {
                SetValue(AngleAxisTickStrokeProperty, value);
            }
        }
        /// <summary>
        /// Thickness for the tick strokes. It starts at 1.0, and changes go through the same
        /// SetInnerProperty route as every other setting.
        /// </summary>
        public double AngleAxisTickStrokeThickness
        {
            get
            {
                return (double)GetValue(AngleAxisTickStrokeThicknessProperty);
            }
            set
            {
                SetValue(AngleAxisTickStrokeThicknessProperty, value);
            }
        }
        /// <summary>
        /// String title, null at start. An empty string is a different value from null, so
        /// switching between them counts as a change and is forwarded.
        /// </summary>
        public string AngleAxisTitle
        {
            get
            {
                return (string)GetValue(AngleAxisTitleProperty);
            }
            set
            {
                SetValue(AngleAxisTitleProperty, value);
            }
        }
        /// <summary>
        /// Typed HorizontalAlignment, whereas ValueAxisTitleAlignment is a VerticalAlignment. The
        /// getter, the registration and the callback cast must all agree on the type, or the
        /// unboxing throws.
        /// </summary>
        public HorizontalAlignment AngleAxisTitleAlignment
        {
            get
            {
                return (HorizontalAlignment)GetValue(AngleAxisTitleAlignmentProperty);
            }
            set
            {
                SetValue(AngleAxisTitleAlignmentProperty, value);
            }
        }
        /// <summary>
        /// Starts at 0.0, unlike ValueAxisTitleAngle, which starts at -90.0.
        /// </summary>
        public double AngleAxisTitleAngle
        {
            get
            {
                return (double)GetValue(AngleAxisTitleAngleProperty);
            }
            set
            {
                SetValue(AngleAxisTitleAngleProperty, value);
            }
        }
        /// <summary>
        /// Title font family, null until assigned. It is kept apart from AngleAxisLabelFontFamily,
        /// so labels and title can use different families.
        /// </summary>
        public FontFamily AngleAxisTitleFontFamily
        {
            get
            {
                return (FontFamily)GetValue(AngleAxisTitleFontFamilyProperty);
            }
            set
            {
                SetValue(AngleAxisTitleFontFamilyProperty, value);
            }
        }
        /// <summary>
        /// Starts at 0.0, like the label font size. Any double passes through to
        /// Implementation.AngleAxisTitleFontSize unchecked.
        /// </summary>
        public double AngleAxisTitleFontSize
        {
            get
            {
                return (double)GetValue(AngleAxisTitleFontSizeProperty);
            }
            set
            {
                SetValue(AngleAxisTitleFontSizeProperty, value);
            }
        }
        /// <summary>
        /// FontStretch for the title, registered with default(FontStretch) and boxed like the other
        /// struct-typed settings.
        /// </summary>
        public FontStretch AngleAxisTitleFontStretch
        {
            get
            {
                return (FontStretch)GetValue(AngleAxisTitleFontStretchProperty);
            }
            set
            {
                SetValue(AngleAxisTitleFontStretchProperty, value);
            }
        }
        /// <summary>
        /// Title font style, default(FontStyle) at start and mirrored back from the inner chart
        /// under "AngleAxisTitleFontStyle".
        /// </summary>
        public FontStyle AngleAxisTitleFontStyle
        {
            get
            {
                return (FontStyle)GetValue(AngleAxisTitleFontStyleProperty);
            }
            set
            {
                SetValue(AngleAxisTitleFontStyleProperty, value);
            }
        }
        /// <summary>
        /// Title font weight. A new struct value must be assigned for a change to be noticed and
        /// forwarded.
        /// </summary>
        public FontWeight AngleAxisTitleFontWeight
        {
            get
            {
                return (FontWeight)GetValue(AngleAxisTitleFontWeightProperty);
            }
            set
            {
                SetValue(AngleAxisTitleFontWeightProperty, value);
            }
        }
        /// <summary>
        /// Title brush, null at start. Unlike the label brush, it has no read-only Actual
        /// counterpart in this class.
        /// </summary>
        public Brush AngleAxisTitleForeground
        {
            get
            {
                return (Brush)GetValue(AngleAxisTitleForegroundProperty);
            }
            set
            {
                SetValue(AngleAxisTitleForegroundProperty, value);
            }
        }
        /// <summary>
        /// Zero-thickness margin at start. The refresh path writes back whatever Thickness the
        /// inner chart reports for "AngleAxisTitleMargin".
        /// </summary>
        public Thickness AngleAxisTitleMargin
        {
            get
            {
                return (Thickness)GetValue(AngleAxisTitleMarginProperty);
            }
            set
            {
                SetValue(AngleAxisTitleMarginProperty, value);
            }
        }
        /// <summary>
        /// Starts at 1.0 and is not clamped. It is the last angle-axis setting in every list in
        /// this class.
        /// </summary>
        public double AngleAxisTitleOpacity
        {
            get
            {
                return (double)GetValue(AngleAxisTitleOpacityProperty);
            }
            set
            {
                SetValue(AngleAxisTitleOpacityProperty, value);
            }
        }
        /// <summary>
        /// Casts the base class's _implementation to RadialBaseChart on each access. Every
        /// forwarding path in this class reads through it: the change callbacks, the refresh in
        /// OnImplementation_PropertyChanged and the scale methods. If _implementation held another
        /// type, each of those paths would throw InvalidCastException.
        /// </summary>
        internal RadialBaseChart Implementation
        {
            get
            {
                return (RadialBaseChart)this._implementation;
            }
        }
        /// <summary>
        /// Value-axis twin of AngleAxisExtent with the same 50.0 starting value. The two extents
        /// are stored and forwarded separately.
        /// </summary>
        public double ValueAxisExtent
        {
            get
            {
                return (double)GetValue(ValueAxisExtentProperty);
            }
            set
            {
                SetValue(ValueAxisExtentProperty, value);
            }
        }
        /// <summary>
        /// Starts false. The flag is forwarded to Implementation.ValueAxisInverted and never
        /// combined with AngleAxisInverted here.
        /// </summary>
        public bool ValueAxisInverted
        {
            get
            {
                return (bool)GetValue(ValueAxisInvertedProperty);
            }
            set
            {
                SetValue(ValueAxisInvertedProperty, value);
            }
        }
        /// <summary>
        /// Object-typed like AngleAxisLabel, so null or any value is stored and forwarded without
        /// conversion.
        /// </summary>
        public object ValueAxisLabel
        {
            get
            {
                return (object)GetValue(ValueAxisLabelProperty);
            }
            set
            {
                SetValue(ValueAxisLabelProperty, value);
            }
        }
        /// <summary>
        /// Label angle for the value axis. It starts at 0.0, and the inner chart can overwrite it
        /// through the "ValueAxisLabelAngle" notification.
        /// </summary>
        public double ValueAxisLabelAngle
        {
            get
            {
                return (double)GetValue(ValueAxisLabelAngleProperty);
            }
            set
            {
                SetValue(ValueAxisLabelAngleProperty, value);
            }
        }
        /// <summary>
        /// Null until set. A FontFamily assigned here reaches
        /// Implementation.ValueAxisLabelFontFamily only through the change callback.
        /// </summary>
        public FontFamily ValueAxisLabelFontFamily
        {
            get
            {
                return (FontFamily)GetValue(ValueAxisLabelFontFamilyProperty);
            }
            set
            {
                SetValue(ValueAxisLabelFontFamilyProperty, value);
            }
        }
        /// <summary>
        /// Registered with 0.0. No range check is made in this class before the value goes to the
        /// inner chart.
        /// </summary>
        public double ValueAxisLabelFontSize
        {
            get
            {
                return (double)GetValue(ValueAxisLabelFontSizeProperty);
            }
            set
            {
                SetValue(ValueAxisLabelFontSizeProperty, value);
            }
        }
        /// <summary>
        /// Boxed FontStretch, default(FontStretch) at start. The getter returns a copy of the
        /// stored struct.
        /// </summary>
        public FontStretch ValueAxisLabelFontStretch
        {
            get
            {
                return (FontStretch)GetValue(ValueAxisLabelFontStretchProperty);
            }
            set
            {
                SetValue(ValueAxisLabelFontStretchProperty, value);
            }
        }
        /// <summary>
        /// FontStyle for value-axis labels, default(FontStyle) at start and forwarded unchanged.
        /// </summary>
        public FontStyle ValueAxisLabelFontStyle
        {
            get
            {
                return (FontStyle)GetValue(ValueAxisLabelFontStyleProperty);
            }
            set
            {
                SetValue(ValueAxisLabelFontStyleProperty, value);
            }
        }
        /// <summary>
        /// FontWeight for value-axis labels. The refresh path may replace it with whatever the
        /// inner chart reports.
        /// </summary>
        public FontWeight ValueAxisLabelFontWeight
        {
            get
            {
                return (FontWeight)GetValue(ValueAxisLabelFontWeightProperty);
            }
            set
            {
                SetValue(ValueAxisLabelFontWeightProperty, value);
            }
        }
        /// <summary>
        /// Requested label brush, null at start. ActualValueAxisLabelForeground is synchronised
        /// separately and is not updated by setting this.
        /// </summary>
        public Brush ValueAxisLabelForeground
        {
            get
            {
                return (Brush)GetValue(ValueAxisLabelForegroundProperty);
            }
            set
            {
                SetValue(ValueAxisLabelForegroundProperty, value);
            }
        }
        /// <summary>
        /// Format string handed to Implementation.ValueAxisLabelFormat as is. It starts null.
        /// </summary>
        public string ValueAxisLabelFormat
        {
            get
            {
                return (string)GetValue(ValueAxisLabelFormatProperty);
            }
            set
            {
                SetValue(ValueAxisLabelFormatProperty, value);
            }
        }
        /// <summary>
        /// Stored by reference like the angle-axis specifiers, so editing the array in place is not
        /// detected; only assigning a new array is forwarded.
        /// </summary>
        [System.Runtime.CompilerServices.JsonAPITreatAsCollection("FormatSpecifier")]
        public object[] ValueAxisLabelFormatSpecifiers
        {
            get
            {
                return (object[])GetValue(ValueAxisLabelFormatSpecifiersProperty);
            }
            set
            {
                SetValue(ValueAxisLabelFormatSpecifiersProperty, value);
            }
        }
        /// <summary>
        /// Starts at HorizontalAlignment.Right, while the angle-axis label starts at Center.
        /// </summary>
        public HorizontalAlignment ValueAxisLabelHorizontalAlignment
        {
            get
            {
                return (HorizontalAlignment)GetValue(ValueAxisLabelHorizontalAlignmentProperty);
            }
            set
            {
                SetValue(ValueAxisLabelHorizontalAlignmentProperty, value);
            }
        }
        /// <summary>
        /// Typed ValueAxisLabelLocation, starting at Auto. As on the angle axis, the property
        /// shares its name with its enum type.
        /// </summary>
        public ValueAxisLabelLocation ValueAxisLabelLocation
        {
            get
            {
                return (ValueAxisLabelLocation)GetValue(ValueAxisLabelLocationProperty);
            }
            set
            {
                SetValue(ValueAxisLabelLocationProperty, value);
            }
        }
        /// <summary>
        /// Thickness margin, zero on all sides at start. A new struct must be assigned to change
        /// it.
        /// </summary>
        public Thickness ValueAxisLabelMargin
        {
            get
            {
                return (Thickness)GetValue(ValueAxisLabelMarginProperty);
            }
            set
            {
                SetValue(ValueAxisLabelMarginProperty, value);
            }
        }
        /// <summary>
        /// Starts at 1.0. The value is forwarded without clamping to a range.
        /// </summary>
        public double ValueAxisLabelOpacity
        {
            get
            {
                return (double)GetValue(ValueAxisLabelOpacityProperty);
            }
            set
            {
                SetValue(ValueAxisLabelOpacityProperty, value);
            }
        }
        /// <summary>
        /// Label padding as a Thickness starting at zero. It is forwarded whole to
        /// Implementation.ValueAxisLabelPadding.
        /// </summary>
        public Thickness ValueAxisLabelPadding
        {
            get
            {
                return (Thickness)GetValue(ValueAxisLabelPaddingProperty);
            }
            set
            {
                SetValue(ValueAxisLabelPaddingProperty, value);
            }
        }
        /// <summary>
        /// Null at start. The assigned collection object itself is what the callback passes to the
        /// inner chart.
        /// </summary>
        public TextDecorationCollection ValueAxisLabelTextDecorations
        {
            get
            {
                return (TextDecorationCollection)GetValue(ValueAxisLabelTextDecorationsProperty);
            }
            set
            {
                SetValue(ValueAxisLabelTextDecorationsProperty, value);
            }
        }
        /// <summary>
        /// Starts at WrapWithOverflow, matching the angle axis.
        /// </summary>
        public TextWrapping ValueAxisLabelTextWrapping
        {
            get
            {
                return (TextWrapping)GetValue(ValueAxisLabelTextWrappingProperty);
            }
            set
            {
                SetValue(ValueAxisLabelTextWrappingProperty, value);
            }
        }
        /// <summary>
        /// Starts at VerticalAlignment.Center, unlike the Top used for angle-axis labels.
        /// </summary>
        public VerticalAlignment ValueAxisLabelVerticalAlignment
        {
            get
            {
                return (VerticalAlignment)GetValue(ValueAxisLabelVerticalAlignmentProperty);
            }
            set
            {
                SetValue(ValueAxisLabelVerticalAlignmentProperty, value);
            }
        }
        /// <summary>
        /// Visible at start. All three Visibility states pass through unchanged.
        /// </summary>
        public Visibility ValueAxisLabelVisibility
        {
            get
            {
                return (Visibility)GetValue(ValueAxisLabelVisibilityProperty);
            }
            set
            {
                SetValue(ValueAxisLabelVisibilityProperty, value);
            }
        }
        /// <summary>
        /// Major-line brush, null until set. The null default is never forwarded because no change
        /// occurs.
        /// </summary>
        public Brush ValueAxisMajorStroke
        {
            get
            {
                return (Brush)GetValue(ValueAxisMajorStrokeProperty);
            }
            set
            {
                SetValue(ValueAxisMajorStrokeProperty, value);
            }
        }
        /// <summary>
        /// Starts at 1.0. It is unboxed as double in both the getter and the callback.
        /// </summary>
        public double ValueAxisMajorStrokeThickness
        {
            get
            {
                return (double)GetValue(ValueAxisMajorStrokeThicknessProperty);
            }
            set
            {
                SetValue(ValueAxisMajorStrokeThicknessProperty, value);
            }
        }
        /// <summary>
        /// NaN at start. Reassigning NaN is not a change, because Double.Equals treats NaN as equal
        /// to itself.
        /// </summary>
        public double ValueAxisMaximumExtent
        {
            get
            {
                return (double)GetValue(ValueAxisMaximumExtentProperty);
            }
            set
            {
                SetValue(ValueAxisMaximumExtentProperty, value);
            }
        }
        /// <summary>
        /// NaN at start and independent of ValueAxisMaximumExtent. Nothing in this class checks the
        /// two against each other.
        /// </summary>
        public double ValueAxisMaximumExtentPercentage
        {
            get
            {
                return (double)GetValue(ValueAxisMaximumExtentPercentageProperty);
            }
            set
            {
                SetValue(ValueAxisMaximumExtentPercentageProperty, value);
            }
        }
        /// <summary>
        /// Minor-line brush, null until set, and forwarded only when it changes.
        /// </summary>
        public Brush ValueAxisMinorStroke
        {
            get
            {
                return (Brush)GetValue(ValueAxisMinorStrokeProperty);
            }
            set
            {
                SetValue(ValueAxisMinorStrokeProperty, value);
            }
        }
        /// <summary>
        /// Minor stroke thickness, starting at 1.0. It is synchronised on its own name rather than
        /// with ValueAxisMinorStroke.
        /// </summary>
        public double ValueAxisMinorStrokeThickness
        {
            get
            {
                return (double)GetValue(ValueAxisMinorStrokeThicknessProperty);
            }
            set
            {
                SetValue(ValueAxisMinorStrokeThicknessProperty, value);
            }
        }
        /// <summary>
        /// Strip brush, null at start. It is sent to Implementation.ValueAxisStrip through
        /// SetInnerProperty.
        /// </summary>
        public Brush ValueAxisStrip
        {
            get
            {
                return (Brush)GetValue(ValueAxisStripProperty);
            }
            set
            {
                SetValue(ValueAxisStripProperty, value);
            }
        }
        /// <summary>
        /// Axis line brush, null until set. It can be overwritten by a "ValueAxisStroke"
        /// notification from the inner chart.
        /// </summary>
        public Brush ValueAxisStroke
        {
            get
            {
                return (Brush)GetValue(ValueAxisStrokeProperty);
            }
            set
            {
                SetValue(ValueAxisStrokeProperty, value);
            }
        }
        /// <summary>
        /// Starts at 1.0. Any double is accepted and forwarded.
        /// </summary>
        public double ValueAxisStrokeThickness
        {
            get
            {
                return (double)GetValue(ValueAxisStrokeThicknessProperty);
            }
            set
            {
                SetValue(ValueAxisStrokeThicknessProperty, value);
            }
        }
        /// <summary>
        /// Starts at 0.0, unlike AngleAxisTickLength's 8.0, so value-axis ticks have zero length
        /// until configured.
        /// </summary>
        public double ValueAxisTickLength
        {
            get
            {
                return (double)GetValue(ValueAxisTickLengthProperty);
            }
            set
            {
                SetValue(ValueAxisTickLengthProperty, value);
            }
        }
        /// <summary>
        /// Tick brush, null at start and forwarded independently of ValueAxisStroke.
        /// </summary>
        public Brush ValueAxisTickStroke
        {
            get
            {
                return (Brush)GetValue(ValueAxisTickStrokeProperty);
            }
            set
            {
                SetValue(ValueAxisTickStrokeProperty, value);
            }
        }
        /// <summary>
        /// Tick stroke thickness, starting at 1.0.
        /// </summary>
        public double ValueAxisTickStrokeThickness
        {
            get
            {
                return (double)GetValue(ValueAxisTickStrokeThicknessProperty);
            }
            set
            {
                SetValue(ValueAxisTickStrokeThicknessProperty, value);
            }
        }
        /// <summary>
        /// Title string, null at start. A null-to-empty change counts as a change and is forwarded.
        /// </summary>
        public string ValueAxisTitle
        {
            get
            {
                return (string)GetValue(ValueAxisTitleProperty);
            }
            set
            {
                SetValue(ValueAxisTitleProperty, value);
            }
        }
        /// <summary>
        /// Typed VerticalAlignment, where the angle-axis title alignment is HorizontalAlignment.
        /// The getter cast and the registration must keep using VerticalAlignment.
        /// </summary>
        public VerticalAlignment ValueAxisTitleAlignment
        {
            get
            {
                return (VerticalAlignment)GetValue(ValueAxisTitleAlignmentProperty);
            }
            set
            {
                SetValue(ValueAxisTitleAlignmentProperty, value);
            }
        }
        /// <summary>
        /// Starts at -90.0, the only non-zero title angle default in this class. The angle-axis
        /// title starts at 0.0.
        /// </summary>
        public double ValueAxisTitleAngle
        {
            get
            {
                return (double)GetValue(ValueAxisTitleAngleProperty);
            }
            set
            {
                SetValue(ValueAxisTitleAngleProperty, value);
            }
        }
        /// <summary>
        /// Title font family, null until set, and kept apart from the value-axis label family.
        /// </summary>
        public FontFamily ValueAxisTitleFontFamily
        {
            get
            {
                return (FontFamily)GetValue(ValueAxisTitleFontFamilyProperty);
            }
            set
            {
                SetValue(ValueAxisTitleFontFamilyProperty, value);
            }
        }
        /// <summary>
        /// Starts at 0.0 and is passed through without a range check.
        /// </summary>
        public double ValueAxisTitleFontSize
        {
            get
            {
                return (double)GetValue(ValueAxisTitleFontSizeProperty);
            }
            set
            {
                SetValue(ValueAxisTitleFontSizeProperty, value);
            }
        }
        /// <summary>
        /// Boxed FontStretch for the title, default(FontStretch) at start.
        /// </summary>
        public FontStretch ValueAxisTitleFontStretch
        {
            get
            {
                return (FontStretch)GetValue(ValueAxisTitleFontStretchProperty);
            }
            set
            {
                SetValue(ValueAxisTitleFontStretchProperty, value);
            }
        }
        /// <summary>
        /// FontStyle for the title, default(FontStyle) at start.
        /// </summary>
        public FontStyle ValueAxisTitleFontStyle
        {
            get
            {
                return (FontStyle)GetValue(ValueAxisTitleFontStyleProperty);
            }
            set
            {
                SetValue(ValueAxisTitleFontStyleProperty, value);
            }
        }
        /// <summary>
        /// FontWeight for the title. It is mirrored back from the inner chart under
        /// "ValueAxisTitleFontWeight".
        /// </summary>
        public FontWeight ValueAxisTitleFontWeight
        {
            get
            {
                return (FontWeight)GetValue(ValueAxisTitleFontWeightProperty);
            }
            set
            {
                SetValue(ValueAxisTitleFontWeightProperty, value);
            }
        }
        /// <summary>
        /// Title brush, null at start. It has no read-only Actual counterpart here.
        /// </summary>
        public Brush ValueAxisTitleForeground
        {
            get
            {
                return (Brush)GetValue(ValueAxisTitleForegroundProperty);
            }
            set
            {
                SetValue(ValueAxisTitleForegroundProperty, value);
            }
        }
        /// <summary>
        /// Title margin, zero on all sides at start.
        /// </summary>
        public Thickness ValueAxisTitleMargin
        {
            get
            {
                return (Thickness)GetValue(ValueAxisTitleMarginProperty);
            }
            set
            {
                SetValue(ValueAxisTitleMarginProperty, value);
            }
        }
        /// <summary>
        /// Starts at 1.0, unclamped. It is the last entry in each list in this class, so a new
        /// setting would be added after it in every list.
        /// </summary>
        public double ValueAxisTitleOpacity
        {
            get
            {
                return (double)GetValue(ValueAxisTitleOpacityProperty);
            }
            set
            {
                SetValue(ValueAxisTitleOpacityProperty, value);
            }
        }

        #endregion // Properties
        #region Methods
        /// <summary>
        /// Forwards straight to Implementation.GetScaledAngle without checks or caching. Its range
        /// handling, and its result for NaN or out-of-range input, are whatever the inner chart
        /// does.
        /// </summary>
        public double GetScaledAngle(double unscaledValue)
        {
            return this.Implementation.GetScaledAngle(unscaledValue);
        }
        /// <summary>
        /// Delegates to Implementation.GetScaledValue. No dependency property of this class is read
        /// or written on the way.
        /// </summary>
        public double GetScaledValue(double unscaledValue)
        {
            return this.Implementation.GetScaledValue(unscaledValue);
        }
        /// <summary>
        /// Passes the scaled angle to Implementation.GetUnscaledAngle and returns the result
        /// unchanged. Whether it undoes GetScaledAngle exactly depends on the inner chart.
        /// </summary>
        public double GetUnscaledAngle(double scaledValue)
        {
            return this.Implementation.GetUnscaledAngle(scaledValue);
        }
        /// <summary>
        /// Thin forwarder to Implementation.GetUnscaledValue. It reads the inner chart's current
        /// state at the moment of the call, not the values mirrored in this control.
        /// </summary>
        public double GetUnscaledValue(double scaledValue)
        {
            return this.Implementation.GetUnscaledValue(scaledValue);
        }
        #endregion // Methods

        /// <summary>
        /// Receives the name of a RadialBaseChart property that changed, or null or empty for all
        /// of them, and works in three steps. It first copies the inner value into the matching
        /// dependency property, then calls the base handler, then raises OnPropertyChanged for
        /// recognised names. For example, a "ValueAxisTickLength" notification from an inner chart
        /// now holding 4.0 sets ValueAxisTickLength to 4.0, calls the base, then raises
        /// OnPropertyChanged("ValueAxisTickLength").
        /// </summary>
        internal override void OnImplementation_PropertyChanged(string propertyName)
        {
            // A null or empty name identifies no single property, so all 90 mirrored values are
            // re-read. This is the only path that refreshes them all at once.
            if (string.IsNullOrEmpty(propertyName))
            {
                // The two read-only properties go through their keys with SetValue.
                // SetCurrentValue, like SetValue with the plain identifier, refuses to write a
                // read-only property.
                this.SetValue(XamRadialBaseChart.ActualAngleAxisLabelForegroundPropertyKey, this.Implementation.ActualAngleAxisLabelForeground);
                this.SetValue(XamRadialBaseChart.ActualValueAxisLabelForegroundPropertyKey, this.Implementation.ActualValueAxisLabelForeground);
                // SetCurrentValue changes the effective value without replacing its source, so a
                // binding or style setter on this control stays in force. SetValue here would
                // replace such a binding with a plain local value.
                this.SetCurrentValue(AngleAxisExtentProperty, this.Implementation.AngleAxisExtent);
                // Each write here can run the registered change callback, which hands the value
                // back toward Implementation. WPF skips the callback when the value is unchanged,
                // so echoing back a value both sides already share adds no extra round trip.
                this.SetCurrentValue(AngleAxisInvertedProperty, this.Implementation.AngleAxisInverted);
                this.SetCurrentValue(AngleAxisLabelProperty, this.Implementation.AngleAxisLabel);
                this.SetCurrentValue(AngleAxisLabelAngleProperty, this.Implementation.AngleAxisLabelAngle);
                this.SetCurrentValue(AngleAxisLabelFontFamilyProperty, this.Implementation.AngleAxisLabelFontFamily);
                this.SetCurrentValue(AngleAxisLabelFontSizeProperty, this.Implementation.AngleAxisLabelFontSize);
                this.SetCurrentValue(AngleAxisLabelFontStretchProperty, this.Implementation.AngleAxisLabelFontStretch);
                this.SetCurrentValue(AngleAxisLabelFontStyleProperty, this.Implementation.AngleAxisLabelFontStyle);
                this.SetCurrentValue(AngleAxisLabelFontWeightProperty, this.Implementation.AngleAxisLabelFontWeight);
                this.SetCurrentValue(AngleAxisLabelForegroundProperty, this.Implementation.AngleAxisLabelForeground);
                this.SetCurrentValue(AngleAxisLabelFormatProperty, this.Implementation.AngleAxisLabelFormat);
                this.SetCurrentValue(AngleAxisLabelFormatSpecifiersProperty, this.Implementation.AngleAxisLabelFormatSpecifiers);
                this.SetCurrentValue(AngleAxisLabelHorizontalAlignmentProperty, this.Implementation.AngleAxisLabelHorizontalAlignment);
                this.SetCurrentValue(AngleAxisLabelLocationProperty, this.Implementation.AngleAxisLabelLocation);
                this.SetCurrentValue(AngleAxisLabelMarginProperty, this.Implementation.AngleAxisLabelMargin);
                this.SetCurrentValue(AngleAxisLabelOpacityProperty, this.Implementation.AngleAxisLabelOpacity);
                this.SetCurrentValue(AngleAxisLabelPaddingProperty, this.Implementation.AngleAxisLabelPadding);
                this.SetCurrentValue(AngleAxisLabelTextDecorationsProperty, this.Implementation.AngleAxisLabelTextDecorations);
                this.SetCurrentValue(AngleAxisLabelTextWrappingProperty, this.Implementation.AngleAxisLabelTextWrapping);
                this.SetCurrentValue(AngleAxisLabelVerticalAlignmentProperty, this.Implementation.AngleAxisLabelVerticalAlignment);
                this.SetCurrentValue(AngleAxisLabelVisibilityProperty, this.Implementation.AngleAxisLabelVisibility);
                this.SetCurrentValue(AngleAxisMajorStrokeProperty, this.Implementation.AngleAxisMajorStroke);
                this.SetCurrentValue(AngleAxisMajorStrokeThicknessProperty, this.Implementation.AngleAxisMajorStrokeThickness);
                // The two maximum-extent values are often NaN. NaN equals NaN under Double.Equals,
                // so a NaN echoed from the inner chart leaves the control untouched.
                this.SetCurrentValue(AngleAxisMaximumExtentProperty, this.Implementation.AngleAxisMaximumExtent);
                this.SetCurrentValue(AngleAxisMaximumExtentPercentageProperty, this.Implementation.AngleAxisMaximumExtentPercentage);
                this.SetCurrentValue(AngleAxisMinorStrokeProperty, this.Implementation.AngleAxisMinorStroke);
                this.SetCurrentValue(AngleAxisMinorStrokeThicknessProperty, this.Implementation.AngleAxisMinorStrokeThickness);
                this.SetCurrentValue(AngleAxisStripProperty, this.Implementation.AngleAxisStrip);
                this.SetCurrentValue(AngleAxisStrokeProperty, this.Implementation.AngleAxisStroke);
                this.SetCurrentValue(AngleAxisStrokeThicknessProperty, this.Implementation.AngleAxisStrokeThickness);
                this.SetCurrentValue(AngleAxisTickLengthProperty, this.Implementation.AngleAxisTickLength);
                this.SetCurrentValue(AngleAxisTickStrokeProperty, this.Implementation.AngleAxisTickStroke);
                this.SetCurrentValue(AngleAxisTickStrokeThicknessProperty, this.Implementation.AngleAxisTickStrokeThickness);
                this.SetCurrentValue(AngleAxisTitleProperty, this.Implementation.AngleAxisTitle);
                this.SetCurrentValue(AngleAxisTitleAlignmentProperty, this.Implementation.AngleAxisTitleAlignment);
                this.SetCurrentValue(AngleAxisTitleAngleProperty, this.Implementation.AngleAxisTitleAngle);
                this.SetCurrentValue(AngleAxisTitleFontFamilyProperty, this.Implementation.AngleAxisTitleFontFamily);
                this.SetCurrentValue(AngleAxisTitleFontSizeProperty, this.Implementation.AngleAxisTitleFontSize);
                this.SetCurrentValue(AngleAxisTitleFontStretchProperty, this.Implementation.AngleAxisTitleFontStretch);
                this.SetCurrentValue(AngleAxisTitleFontStyleProperty, this.Implementation.AngleAxisTitleFontStyle);
                this.SetCurrentValue(AngleAxisTitleFontWeightProperty, this.Implementation.AngleAxisTitleFontWeight);
                this.SetCurrentValue(AngleAxisTitleForegroundProperty, this.Implementation.AngleAxisTitleForeground);
                this.SetCurrentValue(AngleAxisTitleMarginProperty, this.Implementation.AngleAxisTitleMargin);
                this.SetCurrentValue(AngleAxisTitleOpacityProperty, this.Implementation.AngleAxisTitleOpacity);
                // The value-axis block mirrors the angle-axis block above in the same order. A new
                // setting needs a line here, a case in each of the two switches below, a field, a
                // wrapper and a registration.
                this.SetCurrentValue(ValueAxisExtentProperty, this.Implementation.ValueAxisExtent);
                this.SetCurrentValue(ValueAxisInvertedProperty, this.Implementation.ValueAxisInverted);
                this.SetCurrentValue(ValueAxisLabelProperty, this.Implementation.ValueAxisLabel);
                this.SetCurrentValue(ValueAxisLabelAngleProperty, this.Implementation.ValueAxisLabelAngle);
                this.SetCurrentValue(ValueAxisLabelFontFamilyProperty, this.Implementation.ValueAxisLabelFontFamily);
                this.SetCurrentValue(ValueAxisLabelFontSizeProperty, this.Implementation.ValueAxisLabelFontSize);
                this.SetCurrentValue(ValueAxisLabelFontStretchProperty, this.Implementation.ValueAxisLabelFontStretch);
                this.SetCurrentValue(ValueAxisLabelFontStyleProperty, this.Implementation.ValueAxisLabelFontStyle);
                this.SetCurrentValue(ValueAxisLabelFontWeightProperty, this.Implementation.ValueAxisLabelFontWeight);
                this.SetCurrentValue(ValueAxisLabelForegroundProperty, this.Implementation.ValueAxisLabelForeground);
                this.SetCurrentValue(ValueAxisLabelFormatProperty, this.Implementation.ValueAxisLabelFormat);
                this.SetCurrentValue(ValueAxisLabelFormatSpecifiersProperty, this.Implementation.ValueAxisLabelFormatSpecifiers);
                this.SetCurrentValue(ValueAxisLabelHorizontalAlignmentProperty, this.Implementation.ValueAxisLabelHorizontalAlignment);
                this.SetCurrentValue(ValueAxisLabelLocationProperty, this.Implementation.ValueAxisLabelLocation);
                this.SetCurrentValue(ValueAxisLabelMarginProperty, this.Implementation.ValueAxisLabelMargin);
                this.SetCurrentValue(ValueAxisLabelOpacityProperty, this.Implementation.ValueAxisLabelOpacity);
                this.SetCurrentValue(ValueAxisLabelPaddingProperty, this.Implementation.ValueAxisLabelPadding);
                this.SetCurrentValue(ValueAxisLabelTextDecorationsProperty, this.Implementation.ValueAxisLabelTextDecorations);
                this.SetCurrentValue(ValueAxisLabelTextWrappingProperty, this.Implementation.ValueAxisLabelTextWrapping);
                this.SetCurrentValue(ValueAxisLabelVerticalAlignmentProperty, this.Implementation.ValueAxisLabelVerticalAlignment);
                this.SetCurrentValue(ValueAxisLabelVisibilityProperty, this.Implementation.ValueAxisLabelVisibility);
                this.SetCurrentValue(ValueAxisMajorStrokeProperty, this.Implementation.ValueAxisMajorStroke);
                this.SetCurrentValue(ValueAxisMajorStrokeThicknessProperty, this.Implementation.ValueAxisMajorStrokeThickness);
                this.SetCurrentValue(ValueAxisMaximumExtentProperty, this.Implementation.ValueAxisMaximumExtent);
                this.SetCurrentValue(ValueAxisMaximumExtentPercentageProperty, this.Implementation.ValueAxisMaximumExtentPercentage);
                this.SetCurrentValue(ValueAxisMinorStrokeProperty, this.Implementation.ValueAxisMinorStroke);
                this.SetCurrentValue(ValueAxisMinorStrokeThicknessProperty, this.Implementation.ValueAxisMinorStrokeThickness);
                this.SetCurrentValue(ValueAxisStripProperty, this.Implementation.ValueAxisStrip);
                this.SetCurrentValue(ValueAxisStrokeProperty, this.Implementation.ValueAxisStroke);
                this.SetCurrentValue(ValueAxisStrokeThicknessProperty, this.Implementation.ValueAxisStrokeThickness);
                this.SetCurrentValue(ValueAxisTickLengthProperty, this.Implementation.ValueAxisTickLength);
                this.SetCurrentValue(ValueAxisTickStrokeProperty, this.Implementation.ValueAxisTickStroke);
                this.SetCurrentValue(ValueAxisTickStrokeThicknessProperty, this.Implementation.ValueAxisTickStrokeThickness);
                this.SetCurrentValue(ValueAxisTitleProperty, this.Implementation.ValueAxisTitle);
                this.SetCurrentValue(ValueAxisTitleAlignmentProperty, this.Implementation.ValueAxisTitleAlignment);
                this.SetCurrentValue(ValueAxisTitleAngleProperty, this.Implementation.ValueAxisTitleAngle);
                this.SetCurrentValue(ValueAxisTitleFontFamilyProperty, this.Implementation.ValueAxisTitleFontFamily);
                this.SetCurrentValue(ValueAxisTitleFontSizeProperty, this.Implementation.ValueAxisTitleFontSize);
                this.SetCurrentValue(ValueAxisTitleFontStretchProperty, this.Implementation.ValueAxisTitleFontStretch);
                this.SetCurrentValue(ValueAxisTitleFontStyleProperty, this.Implementation.ValueAxisTitleFontStyle);
                this.SetCurrentValue(ValueAxisTitleFontWeightProperty, this.Implementation.ValueAxisTitleFontWeight);
                this.SetCurrentValue(ValueAxisTitleForegroundProperty, this.Implementation.ValueAxisTitleForeground);
                this.SetCurrentValue(ValueAxisTitleMarginProperty, this.Implementation.ValueAxisTitleMargin);
                // After this line every mirrored property holds the inner chart's value, even
                // where that value came from a binding on this control moments earlier.
                this.SetCurrentValue(ValueAxisTitleOpacityProperty, this.Implementation.ValueAxisTitleOpacity);
            }
            else
            {
                // A specific name updates just that one property. An unknown name changes nothing
                // here and is still passed to the base handler below.
                switch (propertyName)
                {
                    // Case labels must match the inner chart's notification strings exactly,
                    // including letter case. With no default branch, a misspelled or renamed
                    // property would stop being mirrored and no error would be raised.
                    case "ActualAngleAxisLabelForeground":
                        this.SetValue(XamRadialBaseChart.ActualAngleAxisLabelForegroundPropertyKey, this.Implementation.ActualAngleAxisLabelForeground);
                        break;
                    case "ActualValueAxisLabelForeground":
                        this.SetValue(XamRadialBaseChart.ActualValueAxisLabelForegroundPropertyKey, this.Implementation.ActualValueAxisLabelForeground);
                        break;
                    // From here each case copies exactly one value with SetCurrentValue. Its
                    // pattern matches the full-refresh block, so the two paths give the same
                    // result for the same name.
                    case "AngleAxisExtent":
                        this.SetCurrentValue(AngleAxisExtentProperty, this.Implementation.AngleAxisExtent);
                        break;
                    case "AngleAxisInverted":
                        this.SetCurrentValue(AngleAxisInvertedProperty, this.Implementation.AngleAxisInverted);
                        break;
                    case "AngleAxisLabel":
                        this.SetCurrentValue(AngleAxisLabelProperty, this.Implementation.AngleAxisLabel);
                        break;
                    case "AngleAxisLabelAngle":
                        this.SetCurrentValue(AngleAxisLabelAngleProperty, this.Implementation.AngleAxisLabelAngle);
                        break;
                    case "AngleAxisLabelFontFamily":
                        this.SetCurrentValue(AngleAxisLabelFontFamilyProperty, this.Implementation.AngleAxisLabelFontFamily);
                        break;
                    case "AngleAxisLabelFontSize":
                        this.SetCurrentValue(AngleAxisLabelFontSizeProperty, this.Implementation.AngleAxisLabelFontSize);
                        break;
                    case "AngleAxisLabelFontStretch":
                        this.SetCurrentValue(AngleAxisLabelFontStretchProperty, this.Implementation.AngleAxisLabelFontStretch);
                        break;
                    case "AngleAxisLabelFontStyle":
                        this.SetCurrentValue(AngleAxisLabelFontStyleProperty, this.Implementation.AngleAxisLabelFontStyle);
                        break;
                    case "AngleAxisLabelFontWeight":
                        this.SetCurrentValue(AngleAxisLabelFontWeightProperty, this.Implementation.AngleAxisLabelFontWeight);
                        break;
                    // Only the requested brush is copied here. The Actual brush is refreshed only
                    // by its own "ActualAngleAxisLabelForeground" case.
                    case "AngleAxisLabelForeground":
                        this.SetCurrentValue(AngleAxisLabelForegroundProperty, this.Implementation.AngleAxisLabelForeground);
                        break;
                    case "AngleAxisLabelFormat":
                        this.SetCurrentValue(AngleAxisLabelFormatProperty, this.Implementation.AngleAxisLabelFormat);
                        break;
                    // The array reference from the inner chart is copied as is. If it is the same
                    // array already stored, WPF sees no change and the callback does not run.
                    case "AngleAxisLabelFormatSpecifiers":
                        this.SetCurrentValue(AngleAxisLabelFormatSpecifiersProperty, this.Implementation.AngleAxisLabelFormatSpecifiers);
                        break;
                    case "AngleAxisLabelHorizontalAlignment":
                        this.SetCurrentValue(AngleAxisLabelHorizontalAlignmentProperty, this.Implementation.AngleAxisLabelHorizontalAlignment);
                        break;
                    case "AngleAxisLabelLocation":
                        this.SetCurrentValue(AngleAxisLabelLocationProperty, this.Implementation.AngleAxisLabelLocation);
                        break;
                    case "AngleAxisLabelMargin":
                        this.SetCurrentValue(AngleAxisLabelMarginProperty, this.Implementation.AngleAxisLabelMargin);
                        break;
                    case "AngleAxisLabelOpacity":
                        this.SetCurrentValue(AngleAxisLabelOpacityProperty, this.Implementation.AngleAxisLabelOpacity);
                        break;
                    case "AngleAxisLabelPadding":
                        this.SetCurrentValue(AngleAxisLabelPaddingProperty, this.Implementation.AngleAxisLabelPadding);
                        break;
                    case "AngleAxisLabelTextDecorations":
                        this.SetCurrentValue(AngleAxisLabelTextDecorationsProperty, this.Implementation.AngleAxisLabelTextDecorations);
                        break;
                    case "AngleAxisLabelTextWrapping":
                        this.SetCurrentValue(AngleAxisLabelTextWrappingProperty, this.Implementation.AngleAxisLabelTextWrapping);
                        break;
                    case "AngleAxisLabelVerticalAlignment":
                        this.SetCurrentValue(AngleAxisLabelVerticalAlignmentProperty, this.Implementation.AngleAxisLabelVerticalAlignment);
                        break;
                    case "AngleAxisLabelVisibility":
                        this.SetCurrentValue(AngleAxisLabelVisibilityProperty, this.Implementation.AngleAxisLabelVisibility);
                        break;
                    case "AngleAxisMajorStroke":
                        this.SetCurrentValue(AngleAxisMajorStrokeProperty, this.Implementation.AngleAxisMajorStroke);
                        break;
                    case "AngleAxisMajorStrokeThickness":
                        this.SetCurrentValue(AngleAxisMajorStrokeThicknessProperty, this.Implementation.AngleAxisMajorStrokeThickness);
                        break;
                    case "AngleAxisMaximumExtent":
                        this.SetCurrentValue(AngleAxisMaximumExtentProperty, this.Implementation.AngleAxisMaximumExtent);
                        break;
                    case "AngleAxisMaximumExtentPercentage":
                        this.SetCurrentValue(AngleAxisMaximumExtentPercentageProperty, this.Implementation.AngleAxisMaximumExtentPercentage);
                        break;
                    case "AngleAxisMinorStroke":
                        this.SetCurrentValue(AngleAxisMinorStrokeProperty, this.Implementation.AngleAxisMinorStroke);
                        break;
                    case "AngleAxisMinorStrokeThickness":
                        this.SetCurrentValue(AngleAxisMinorStrokeThicknessProperty, this.Implementation.AngleAxisMinorStrokeThickness);
                        break;
                    case "AngleAxisStrip":
                        this.SetCurrentValue(AngleAxisStripProperty, this.Implementation.AngleAxisStrip);
                        break;
                    case "AngleAxisStroke":
                        this.SetCurrentValue(AngleAxisStrokeProperty, this.Implementation.AngleAxisStroke);
                        break;
                    case "AngleAxisStrokeThickness":
                        this.SetCurrentValue(AngleAxisStrokeThicknessProperty, this.Implementation.AngleAxisStrokeThickness);
                        break;
                    case "AngleAxisTickLength":
                        this.SetCurrentValue(AngleAxisTickLengthProperty, this.Implementation.AngleAxisTickLength);
                        break;
                    case "AngleAxisTickStroke":
                        this.SetCurrentValue(AngleAxisTickStrokeProperty, this.Implementation.AngleAxisTickStroke);
                        break;
                    case "AngleAxisTickStrokeThickness":
                        this.SetCurrentValue(AngleAxisTickStrokeThicknessProperty, this.Implementation.AngleAxisTickStrokeThickness);
                        break;
                    case "AngleAxisTitle":
                        this.SetCurrentValue(AngleAxisTitleProperty, this.Implementation.AngleAxisTitle);
                        break;
                    case "AngleAxisTitleAlignment":
                        this.SetCurrentValue(AngleAxisTitleAlignmentProperty, this.Implementation.AngleAxisTitleAlignment);
                        break;
                    case "AngleAxisTitleAngle":
                        this.SetCurrentValue(AngleAxisTitleAngleProperty, this.Implementation.AngleAxisTitleAngle);
                        break;
                    case "AngleAxisTitleFontFamily":
                        this.SetCurrentValue(AngleAxisTitleFontFamilyProperty, this.Implementation.AngleAxisTitleFontFamily);
                        break;
                    case "AngleAxisTitleFontSize":
                        this.SetCurrentValue(AngleAxisTitleFontSizeProperty, this.Implementation.AngleAxisTitleFontSize);
                        break;
                    case "AngleAxisTitleFontStretch":
                        this.SetCurrentValue(AngleAxisTitleFontStretchProperty, this.Implementation.AngleAxisTitleFontStretch);
                        break;
                    case "AngleAxisTitleFontStyle":
                        this.SetCurrentValue(AngleAxisTitleFontStyleProperty, this.Implementation.AngleAxisTitleFontStyle);
                        break;
                    case "AngleAxisTitleFontWeight":
                        this.SetCurrentValue(AngleAxisTitleFontWeightProperty, this.Implementation.AngleAxisTitleFontWeight);
                        break;
                    case "AngleAxisTitleForeground":
                        this.SetCurrentValue(AngleAxisTitleForegroundProperty, this.Implementation.AngleAxisTitleForeground);
                        break;
                    case "AngleAxisTitleMargin":
                        this.SetCurrentValue(AngleAxisTitleMarginProperty, this.Implementation.AngleAxisTitleMargin);
                        break;
                    case "AngleAxisTitleOpacity":
                        this.SetCurrentValue(AngleAxisTitleOpacityProperty, this.Implementation.AngleAxisTitleOpacity);
                        break;
                    // Start of the value-axis cases, in the same order as the angle-axis ones so
                    // the two halves can be compared line for line.
                    case "ValueAxisExtent":
                        this.SetCurrentValue(ValueAxisExtentProperty, this.Implementation.ValueAxisExtent);
                        break;
                    case "ValueAxisInverted":
                        this.SetCurrentValue(ValueAxisInvertedProperty, this.Implementation.ValueAxisInverted);
                        break;
                    case "ValueAxisLabel":
                        this.SetCurrentValue(ValueAxisLabelProperty, this.Implementation.ValueAxisLabel);
                        break;
                    case "ValueAxisLabelAngle":
                        this.SetCurrentValue(ValueAxisLabelAngleProperty, this.Implementation.ValueAxisLabelAngle);
                        break;
                    case "ValueAxisLabelFontFamily":
                        this.SetCurrentValue(ValueAxisLabelFontFamilyProperty, this.Implementation.ValueAxisLabelFontFamily);
                        break;
                    case "ValueAxisLabelFontSize":
                        this.SetCurrentValue(ValueAxisLabelFontSizeProperty, this.Implementation.ValueAxisLabelFontSize);
                        break;
                    case "ValueAxisLabelFontStretch":
                        this.SetCurrentValue(ValueAxisLabelFontStretchProperty, this.Implementation.ValueAxisLabelFontStretch);
                        break;
                    case "ValueAxisLabelFontStyle":
                        this.SetCurrentValue(ValueAxisLabelFontStyleProperty, this.Implementation.ValueAxisLabelFontStyle);
                        break;
                    case "ValueAxisLabelFontWeight":
                        this.SetCurrentValue(ValueAxisLabelFontWeightProperty, this.Implementation.ValueAxisLabelFontWeight);
                        break;
                    case "ValueAxisLabelForeground":
                        this.SetCurrentValue(ValueAxisLabelForegroundProperty, this.Implementation.ValueAxisLabelForeground);
                        break;
                    case "ValueAxisLabelFormat":
                        this.SetCurrentValue(ValueAxisLabelFormatProperty, this.Implementation.ValueAxisLabelFormat);
                        break;
                    case "ValueAxisLabelFormatSpecifiers":
                        this.SetCurrentValue(ValueAxisLabelFormatSpecifiersProperty, this.Implementation.ValueAxisLabelFormatSpecifiers);
                        break;
                    case "ValueAxisLabelHorizontalAlignment":
                        this.SetCurrentValue(ValueAxisLabelHorizontalAlignmentProperty, this.Implementation.ValueAxisLabelHorizontalAlignment);
                        break;
                    case "ValueAxisLabelLocation":
                        this.SetCurrentValue(ValueAxisLabelLocationProperty, this.Implementation.ValueAxisLabelLocation);
                        break;
                    case "ValueAxisLabelMargin":
                        this.SetCurrentValue(ValueAxisLabelMarginProperty, this.Implementation.ValueAxisLabelMargin);
                        break;
                    case "ValueAxisLabelOpacity":
                        this.SetCurrentValue(ValueAxisLabelOpacityProperty, this.Implementation.ValueAxisLabelOpacity);
                        break;
                    case "ValueAxisLabelPadding":
                        this.SetCurrentValue(ValueAxisLabelPaddingProperty, this.Implementation.ValueAxisLabelPadding);
                        break;
                    case "ValueAxisLabelTextDecorations":
                        this.SetCurrentValue(ValueAxisLabelTextDecorationsProperty, this.Implementation.ValueAxisLabelTextDecorations);
                        break;
                    case "ValueAxisLabelTextWrapping":
                        this.SetCurrentValue(ValueAxisLabelTextWrappingProperty, this.Implementation.ValueAxisLabelTextWrapping);
                        break;
                    case "ValueAxisLabelVerticalAlignment":
                        this.SetCurrentValue(ValueAxisLabelVerticalAlignmentProperty, this.Implementation.ValueAxisLabelVerticalAlignment);
                        break;
                    case "ValueAxisLabelVisibility":
                        this.SetCurrentValue(ValueAxisLabelVisibilityProperty, this.Implementation.ValueAxisLabelVisibility);
                        break;
                    case "ValueAxisMajorStroke":
                        this.SetCurrentValue(ValueAxisMajorStrokeProperty, this.Implementation.ValueAxisMajorStroke);
                        break;
                    case "ValueAxisMajorStrokeThickness":
                        this.SetCurrentValue(ValueAxisMajorStrokeThicknessProperty, this.Implementation.ValueAxisMajorStrokeThickness);
                        break;
                    case "ValueAxisMaximumExtent":
                        this.SetCurrentValue(ValueAxisMaximumExtentProperty, this.Implementation.ValueAxisMaximumExtent);
                        break;
                    case "ValueAxisMaximumExtentPercentage":
                        this.SetCurrentValue(ValueAxisMaximumExtentPercentageProperty, this.Implementation.ValueAxisMaximumExtentPercentage);
                        break;
                    case "ValueAxisMinorStroke":
                        this.SetCurrentValue(ValueAxisMinorStrokeProperty, this.Implementation.ValueAxisMinorStroke);
                        break;
                    case "ValueAxisMinorStrokeThickness":
                        this.SetCurrentValue(ValueAxisMinorStrokeThicknessProperty, this.Implementation.ValueAxisMinorStrokeThickness);
                        break;
                    case "ValueAxisStrip":
                        this.SetCurrentValue(ValueAxisStripProperty, this.Implementation.ValueAxisStrip);
                        break;
                    case "ValueAxisStroke":
                        this.SetCurrentValue(ValueAxisStrokeProperty, this.Implementation.ValueAxisStroke);
                        break;
                    case "ValueAxisStrokeThickness":
                        this.SetCurrentValue(ValueAxisStrokeThicknessProperty, this.Implementation.ValueAxisStrokeThickness);
                        break;
                    case "ValueAxisTickLength":
                        this.SetCurrentValue(ValueAxisTickLengthProperty, this.Implementation.ValueAxisTickLength);
                        break;
                    case "ValueAxisTickStroke":
                        this.SetCurrentValue(ValueAxisTickStrokeProperty, this.Implementation.ValueAxisTickStroke);
                        break;
                    case "ValueAxisTickStrokeThickness":
                        this.SetCurrentValue(ValueAxisTickStrokeThicknessProperty, this.Implementation.ValueAxisTickStrokeThickness);
                        break;
                    case "ValueAxisTitle":
                        this.SetCurrentValue(ValueAxisTitleProperty, this.Implementation.ValueAxisTitle);
                        break;
                    case "ValueAxisTitleAlignment":
                        this.SetCurrentValue(ValueAxisTitleAlignmentProperty, this.Implementation.ValueAxisTitleAlignment);
                        break;
                    case "ValueAxisTitleAngle":
                        this.SetCurrentValue(ValueAxisTitleAngleProperty, this.Implementation.ValueAxisTitleAngle);
                        break;
                    case "ValueAxisTitleFontFamily":
                        this.SetCurrentValue(ValueAxisTitleFontFamilyProperty, this.Implementation.ValueAxisTitleFontFamily);
                        break;
                    case "ValueAxisTitleFontSize":
                        this.SetCurrentValue(ValueAxisTitleFontSizeProperty, this.Implementation.ValueAxisTitleFontSize);
                        break;
                    case "ValueAxisTitleFontStretch":
                        this.SetCurrentValue(ValueAxisTitleFontStretchProperty, this.Implementation.ValueAxisTitleFontStretch);
                        break;
                    case "ValueAxisTitleFontStyle":
                        this.SetCurrentValue(ValueAxisTitleFontStyleProperty, this.Implementation.ValueAxisTitleFontStyle);
                        break;
                    case "ValueAxisTitleFontWeight":
                        this.SetCurrentValue(ValueAxisTitleFontWeightProperty, this.Implementation.ValueAxisTitleFontWeight);
                        break;
                    case "ValueAxisTitleForeground":
                        this.SetCurrentValue(ValueAxisTitleForegroundProperty, this.Implementation.ValueAxisTitleForeground);
                        break;
                    case "ValueAxisTitleMargin":
                        this.SetCurrentValue(ValueAxisTitleMarginProperty, this.Implementation.ValueAxisTitleMargin);
                        break;
                    case "ValueAxisTitleOpacity":
                        this.SetCurrentValue(ValueAxisTitleOpacityProperty, this.Implementation.ValueAxisTitleOpacity);
                        break;
                }
            }
            // The base handler runs after this class has updated its own values, so anything it
            // reads sees the refreshed radial properties. It is called for every name, recognised
            // or not, including null and empty.
            base.OnImplementation_PropertyChanged(propertyName);
            // This second pass raises OnPropertyChanged only for the 90 names handled above. A
            // null name matches no case in a C# string switch, and neither does an empty one, so a
            // full refresh raises none of these per-name notifications from this class.
            switch(propertyName)
            {
                // This label list must stay in step with the case list in the first switch. A name
                // handled there but missing here would update the dependency property without
                // OnPropertyChanged being raised for it.
                case "ActualAngleAxisLabelForeground":
                case "ActualValueAxisLabelForeground":
                case "AngleAxisExtent":
                case "AngleAxisInverted":
                case "AngleAxisLabel":
                case "AngleAxisLabelAngle":
                case "AngleAxisLabelFontFamily":
                case "AngleAxisLabelFontSize":
                case "AngleAxisLabelFontStretch":
                case "AngleAxisLabelFontStyle":
                case "AngleAxisLabelFontWeight":
                case "AngleAxisLabelForeground":
                case "AngleAxisLabelFormat":
                case "AngleAxisLabelFormatSpecifiers":
                case "AngleAxisLabelHorizontalAlignment":
                case "AngleAxisLabelLocation":
                case "AngleAxisLabelMargin":
                case "AngleAxisLabelOpacity":
                case "AngleAxisLabelPadding":
                case "AngleAxisLabelTextDecorations":
                case "AngleAxisLabelTextWrapping":
                case "AngleAxisLabelVerticalAlignment":
                case "AngleAxisLabelVisibility":
                case "AngleAxisMajorStroke":
                case "AngleAxisMajorStrokeThickness":
                case "AngleAxisMaximumExtent":
                case "AngleAxisMaximumExtentPercentage":
                case "AngleAxisMinorStroke":
                case "AngleAxisMinorStrokeThickness":
                case "AngleAxisStrip":
                case "AngleAxisStroke":
                case "AngleAxisStrokeThickness":
                case "AngleAxisTickLength":
                case "AngleAxisTickStroke":
                case "AngleAxisTickStrokeThickness":
                case "AngleAxisTitle":
                case "AngleAxisTitleAlignment":
                case "AngleAxisTitleAngle":
                case "AngleAxisTitleFontFamily":
                case "AngleAxisTitleFontSize":
                case "AngleAxisTitleFontStretch":
                case "AngleAxisTitleFontStyle":
                case "AngleAxisTitleFontWeight":
                case "AngleAxisTitleForeground":
                case "AngleAxisTitleMargin":
                case "AngleAxisTitleOpacity":
                case "ValueAxisExtent":
                case "ValueAxisInverted":
                case "ValueAxisLabel":
                case "ValueAxisLabelAngle":
                case "ValueAxisLabelFontFamily":
                case "ValueAxisLabelFontSize":
                case "ValueAxisLabelFontStretch":
                case "ValueAxisLabelFontStyle":
                case "ValueAxisLabelFontWeight":
                case "ValueAxisLabelForeground":
                case "ValueAxisLabelFormat":
                case "ValueAxisLabelFormatSpecifiers":
                case "ValueAxisLabelHorizontalAlignment":
                case "ValueAxisLabelLocation":
                case "ValueAxisLabelMargin":
                case "ValueAxisLabelOpacity":
                case "ValueAxisLabelPadding":
                case "ValueAxisLabelTextDecorations":
                case "ValueAxisLabelTextWrapping":
                case "ValueAxisLabelVerticalAlignment":
                case "ValueAxisLabelVisibility":
                case "ValueAxisMajorStroke":
                case "ValueAxisMajorStrokeThickness":
                case "ValueAxisMaximumExtent":
                case "ValueAxisMaximumExtentPercentage":
                case "ValueAxisMinorStroke":
                case "ValueAxisMinorStrokeThickness":
                case "ValueAxisStrip":
                case "ValueAxisStroke":
                case "ValueAxisStrokeThickness":
                case "ValueAxisTickLength":
                case "ValueAxisTickStroke":
                case "ValueAxisTickStrokeThickness":
                case "ValueAxisTitle":
                case "ValueAxisTitleAlignment":
                case "ValueAxisTitleAngle":
                case "ValueAxisTitleFontFamily":
                case "ValueAxisTitleFontSize":
                case "ValueAxisTitleFontStretch":
                case "ValueAxisTitleFontStyle":
                case "ValueAxisTitleFontWeight":
                case "ValueAxisTitleForeground":
                case "ValueAxisTitleMargin":
                case "ValueAxisTitleOpacity":
                {
                    // Raised with the same name that arrived, after both the local value and the
                    // base handler are up to date.
                    this.OnPropertyChanged(propertyName);
                    break;
                }
            }
        }
        /// <summary>
        /// Runs once, before the type is first used, and assigns every static identifier declared
        /// above. Each read-only key is registered before the public identifier taken from it, and
        /// the DefaultStyleKey override comes last.
        /// </summary>
        static XamRadialBaseChart()
        {
            // Read-only registration returns a key. The two null arguments leave it with no
            // starting brush and no change callback, so nothing flows from this property back to
            // Implementation.
            XamRadialBaseChart.ActualAngleAxisLabelForegroundPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly("ActualAngleAxisLabelForeground", typeof(Brush), typeof(XamRadialBaseChart), null, null);
            // The public identifier comes from the key, so reads and bindings work while writes
            // still need the private key.
            XamRadialBaseChart.ActualAngleAxisLabelForegroundProperty = XamRadialBaseChart.ActualAngleAxisLabelForegroundPropertyKey.DependencyProperty;
            // Same read-only shape for the value-axis label brush: null start, no callback,
            // written only through the key.
            XamRadialBaseChart.ActualValueAxisLabelForegroundPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly("ActualValueAxisLabelForeground", typeof(Brush), typeof(XamRadialBaseChart), null, null);
            XamRadialBaseChart.ActualValueAxisLabelForegroundProperty = XamRadialBaseChart.ActualValueAxisLabelForegroundPropertyKey.DependencyProperty;
            // Each read-write registration takes a name, the value type, the owner, a starting
            // value (50.0 here) and a callback. The callback receives the control as d and hands
            // e.NewValue to XamDomainChart.SetInnerProperty with a setter delegate and the
            // property name. The delegate, not the callback, is what writes to Implementation.
            AngleAxisExtentProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisExtent", typeof(double), typeof(XamRadialBaseChart), 50.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                // Casting d to XamRadialBaseChart holds because the property is registered with
                // this type as owner, so WPF raises the callback only on instances of it or its
                // subclasses.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    // v is the boxed new value. Unboxing to double matches the registered type, so
                    // the cast cannot fail for any value WPF accepted into the store.
                    c.Implementation.AngleAxisExtent = (double)v; return; 
                }, "AngleAxisExtent");
            });
            // Registered as bool with false. The delegate unboxes v into
            // Implementation.AngleAxisInverted.
            AngleAxisInvertedProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisInverted", typeof(bool), typeof(XamRadialBaseChart), false, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    // The string passed after this delegate names the property for
                    // SetInnerProperty. It must match the property being set, or the name given
                    // alongside the value would be wrong.
                    c.Implementation.AngleAxisInverted = (bool)v; return; 
                }, "AngleAxisInverted");
            });
            // Object-typed with a null start. The (object) cast inside the delegate does nothing
            // and lets any value through.
            AngleAxisLabelProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabel", typeof(object), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabel = (object)v; return; 
                }, "AngleAxisLabel");
            });
            // Starting value 0.0. Each later change is unboxed as double and assigned to
            // Implementation.AngleAxisLabelAngle.
            AngleAxisLabelAngleProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelAngle", typeof(double), typeof(XamRadialBaseChart), 0.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelAngle = (double)v; return; 
                }, "AngleAxisLabelAngle");
            });
            // FontFamily registration with a null start. A null assigned later is passed to the
            // inner chart as null.
            AngleAxisLabelFontFamilyProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelFontFamily", typeof(FontFamily), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelFontFamily = (FontFamily)v; return; 
                }, "AngleAxisLabelFontFamily");
            });
            // Font size starts at 0.0. The delegate copies the double across without adjusting it.
            AngleAxisLabelFontSizeProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelFontSize", typeof(double), typeof(XamRadialBaseChart), 0.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelFontSize = (double)v; return; 
                }, "AngleAxisLabelFontSize");
            });
            // Starting value default(FontStretch). Struct registrations use default(T) because the
            // value must be a boxed instance of the registered type.
            AngleAxisLabelFontStretchProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelFontStretch", typeof(FontStretch), typeof(XamRadialBaseChart), default(FontStretch), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelFontStretch = (FontStretch)v; return; 
                }, "AngleAxisLabelFontStretch");
            });
            // FontStyle registered with default(FontStyle) and forwarded by the same delegate
            // shape.
            AngleAxisLabelFontStyleProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelFontStyle", typeof(FontStyle), typeof(XamRadialBaseChart), default(FontStyle), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelFontStyle = (FontStyle)v; return; 
                }, "AngleAxisLabelFontStyle");
            });
            // FontWeight registered with default(FontWeight). The cast inside the delegate must
            // stay FontWeight to match.
            AngleAxisLabelFontWeightProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelFontWeight", typeof(FontWeight), typeof(XamRadialBaseChart), default(FontWeight), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelFontWeight = (FontWeight)v; return; 
                }, "AngleAxisLabelFontWeight");
            });
            // Requested label brush with a null start. It is separate from the read-only Actual
            // registration above.
            AngleAxisLabelForegroundProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelForeground", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelForeground = (Brush)v; return; 
                }, "AngleAxisLabelForeground");
            });
            // String registration with a null start. The format text is not validated here before
            // Implementation.AngleAxisLabelFormat receives it.
            AngleAxisLabelFormatProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelFormat", typeof(string), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelFormat = (string)v; return; 
                }, "AngleAxisLabelFormat");
            });
            // Registered as object[] with a null start. Only replacing the whole array raises this
            // callback.
            AngleAxisLabelFormatSpecifiersProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelFormatSpecifiers", typeof(object[]), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelFormatSpecifiers = (object[])v; return; 
                }, "AngleAxisLabelFormatSpecifiers");
            });
            // Starting value HorizontalAlignment.Center. The value-axis version uses Right.
            AngleAxisLabelHorizontalAlignmentProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelHorizontalAlignment", typeof(HorizontalAlignment), typeof(XamRadialBaseChart), HorizontalAlignment.Center, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelHorizontalAlignment = (HorizontalAlignment)v; return; 
                }, "AngleAxisLabelHorizontalAlignment");
            });
            // Registered with the enum's Auto member as the starting location.
            AngleAxisLabelLocationProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelLocation", typeof(AngleAxisLabelLocation), typeof(XamRadialBaseChart), AngleAxisLabelLocation.Auto, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelLocation = (AngleAxisLabelLocation)v; return; 
                }, "AngleAxisLabelLocation");
            });
            // Thickness registration starting at default(Thickness), zero on all four sides.
            AngleAxisLabelMarginProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelMargin", typeof(Thickness), typeof(XamRadialBaseChart), default(Thickness), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelMargin = (Thickness)v; return; 
                }, "AngleAxisLabelMargin");
            });
            // Opacity starts at 1.0. The delegate assigns whatever double arrives, with no
            // clamping.
            AngleAxisLabelOpacityProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelOpacity", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelOpacity = (double)v; return; 
                }, "AngleAxisLabelOpacity");
            });
            // Padding, like the margin, starts at a zero Thickness.
            AngleAxisLabelPaddingProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelPadding", typeof(Thickness), typeof(XamRadialBaseChart), default(Thickness), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelPadding = (Thickness)v; return; 
                }, "AngleAxisLabelPadding");
            });
            // TextDecorationCollection registration with a null start.
            AngleAxisLabelTextDecorationsProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelTextDecorations", typeof(TextDecorationCollection), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelTextDecorations = (TextDecorationCollection)v; return; 
                }, "AngleAxisLabelTextDecorations");
            });
            // Starts at WrapWithOverflow. The delegate forwards the enum as is.
            AngleAxisLabelTextWrappingProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelTextWrapping", typeof(TextWrapping), typeof(XamRadialBaseChart), TextWrapping.WrapWithOverflow, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelTextWrapping = (TextWrapping)v; return; 
                }, "AngleAxisLabelTextWrapping");
            });
            // Starts at VerticalAlignment.Top. The value-axis label registration uses Center
            // instead.
            AngleAxisLabelVerticalAlignmentProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelVerticalAlignment", typeof(VerticalAlignment), typeof(XamRadialBaseChart), VerticalAlignment.Top, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelVerticalAlignment = (VerticalAlignment)v; return; 
                }, "AngleAxisLabelVerticalAlignment");
            });
            // Starts at Visibility.Visible, and every enum value is forwarded.
            AngleAxisLabelVisibilityProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisLabelVisibility", typeof(Visibility), typeof(XamRadialBaseChart), Visibility.Visible, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisLabelVisibility = (Visibility)v; return; 
                }, "AngleAxisLabelVisibility");
            });
            // Brush registration with a null start. The first real assignment is what reaches
            // Implementation.AngleAxisMajorStroke.
            AngleAxisMajorStrokeProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisMajorStroke", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisMajorStroke = (Brush)v; return; 
                }, "AngleAxisMajorStroke");
            });
            // Major stroke thickness starts at 1.0.
            AngleAxisMajorStrokeThicknessProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisMajorStrokeThickness", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisMajorStrokeThickness = (double)v; return; 
                }, "AngleAxisMajorStrokeThickness");
            });
            // Starts as double.NaN rather than a number, so an unset maximum extent reads back as
            // NaN from the getter.
            AngleAxisMaximumExtentProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisMaximumExtent", typeof(double), typeof(XamRadialBaseChart), double.NaN, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisMaximumExtent = (double)v; return; 
                }, "AngleAxisMaximumExtent");
            });
            // Percentage variant, also starting at NaN and forwarded on its own.
            AngleAxisMaximumExtentPercentageProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisMaximumExtentPercentage", typeof(double), typeof(XamRadialBaseChart), double.NaN, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisMaximumExtentPercentage = (double)v; return; 
                }, "AngleAxisMaximumExtentPercentage");
            });
            // Minor stroke brush, null start.
            AngleAxisMinorStrokeProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisMinorStroke", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisMinorStroke = (Brush)v; return; 
                }, "AngleAxisMinorStroke");
            });
            // Minor stroke thickness starts at 1.0.
            AngleAxisMinorStrokeThicknessProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisMinorStrokeThickness", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisMinorStrokeThickness = (double)v; return; 
                }, "AngleAxisMinorStrokeThickness");
            });
            // Strip brush, null start. It is forwarded to Implementation.AngleAxisStrip once
            // assigned.
            AngleAxisStripProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisStrip", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisStrip = (Brush)v; return; 
                }, "AngleAxisStrip");
            });
            // Axis stroke brush, null start.
            AngleAxisStrokeProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisStroke", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisStroke = (Brush)v; return; 
                }, "AngleAxisStroke");
            });
            // Axis stroke thickness starts at 1.0.
            AngleAxisStrokeThicknessProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisStrokeThickness", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisStrokeThickness = (double)v; return; 
                }, "AngleAxisStrokeThickness");
            });
            // Tick length starts at 8.0. The value-axis registration starts at 0.0.
            AngleAxisTickLengthProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTickLength", typeof(double), typeof(XamRadialBaseChart), 8.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTickLength = (double)v; return; 
                }, "AngleAxisTickLength");
            });
            // Tick brush, null start.
            AngleAxisTickStrokeProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTickStroke", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTickStroke = (Brush)v; return; 
                }, "AngleAxisTickStroke");
            });
            // Tick stroke thickness starts at 1.0.
            AngleAxisTickStrokeThicknessProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTickStrokeThickness", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTickStrokeThickness = (double)v; return; 
                }, "AngleAxisTickStrokeThickness");
            });
            // Title string, null start. The delegate casts v to string, and null passes the cast.
            AngleAxisTitleProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitle", typeof(string), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitle = (string)v; return; 
                }, "AngleAxisTitle");
            });
            // Registered as HorizontalAlignment with Center. The matching value-axis registration
            // uses VerticalAlignment, so the two cannot share code without a type change.
            AngleAxisTitleAlignmentProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitleAlignment", typeof(HorizontalAlignment), typeof(XamRadialBaseChart), HorizontalAlignment.Center, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitleAlignment = (HorizontalAlignment)v; return; 
                }, "AngleAxisTitleAlignment");
            });
            // Title angle starts at 0.0.
            AngleAxisTitleAngleProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitleAngle", typeof(double), typeof(XamRadialBaseChart), 0.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitleAngle = (double)v; return; 
                }, "AngleAxisTitleAngle");
            });
            // Title font family, null start.
            AngleAxisTitleFontFamilyProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitleFontFamily", typeof(FontFamily), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitleFontFamily = (FontFamily)v; return; 
                }, "AngleAxisTitleFontFamily");
            });
            // Title font size starts at 0.0.
            AngleAxisTitleFontSizeProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitleFontSize", typeof(double), typeof(XamRadialBaseChart), 0.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitleFontSize = (double)v; return; 
                }, "AngleAxisTitleFontSize");
            });
            // Title font stretch starts at default(FontStretch).
            AngleAxisTitleFontStretchProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitleFontStretch", typeof(FontStretch), typeof(XamRadialBaseChart), default(FontStretch), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitleFontStretch = (FontStretch)v; return; 
                }, "AngleAxisTitleFontStretch");
            });
            // Title font style starts at default(FontStyle).
            AngleAxisTitleFontStyleProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitleFontStyle", typeof(FontStyle), typeof(XamRadialBaseChart), default(FontStyle), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitleFontStyle = (FontStyle)v; return; 
                }, "AngleAxisTitleFontStyle");
            });
            // Title font weight starts at default(FontWeight).
            AngleAxisTitleFontWeightProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitleFontWeight", typeof(FontWeight), typeof(XamRadialBaseChart), default(FontWeight), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitleFontWeight = (FontWeight)v; return; 
                }, "AngleAxisTitleFontWeight");
            });
            // Title brush, null start.
            AngleAxisTitleForegroundProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitleForeground", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitleForeground = (Brush)v; return; 
                }, "AngleAxisTitleForeground");
            });
            // Title margin starts at a zero Thickness.
            AngleAxisTitleMarginProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitleMargin", typeof(Thickness), typeof(XamRadialBaseChart), default(Thickness), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitleMargin = (Thickness)v; return; 
                }, "AngleAxisTitleMargin");
            });
            // Title opacity starts at 1.0. This is the last angle-axis registration.
            AngleAxisTitleOpacityProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisTitleOpacity", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.AngleAxisTitleOpacity = (double)v; return; 
                }, "AngleAxisTitleOpacity");
            });
            // First value-axis registration, starting at 50.0 like the angle-axis extent. Each one
            // below mirrors its angle-axis twin except where a different starting value or type is
            // noted.
            ValueAxisExtentProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisExtent", typeof(double), typeof(XamRadialBaseChart), 50.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisExtent = (double)v; return; 
                }, "ValueAxisExtent");
            });
            // Starts false. It is forwarded to Implementation.ValueAxisInverted.
            ValueAxisInvertedProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisInverted", typeof(bool), typeof(XamRadialBaseChart), false, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisInverted = (bool)v; return; 
                }, "ValueAxisInverted");
            });
            // Object-typed label with a null start, forwarded without conversion.
            ValueAxisLabelProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabel", typeof(object), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabel = (object)v; return; 
                }, "ValueAxisLabel");
            });
            // Label angle starts at 0.0.
            ValueAxisLabelAngleProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelAngle", typeof(double), typeof(XamRadialBaseChart), 0.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelAngle = (double)v; return; 
                }, "ValueAxisLabelAngle");
            });
            // Label font family, null start.
            ValueAxisLabelFontFamilyProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelFontFamily", typeof(FontFamily), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelFontFamily = (FontFamily)v; return; 
                }, "ValueAxisLabelFontFamily");
            });
            // Label font size starts at 0.0.
            ValueAxisLabelFontSizeProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelFontSize", typeof(double), typeof(XamRadialBaseChart), 0.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelFontSize = (double)v; return; 
                }, "ValueAxisLabelFontSize");
            });
            // Label font stretch starts at default(FontStretch).
            ValueAxisLabelFontStretchProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelFontStretch", typeof(FontStretch), typeof(XamRadialBaseChart), default(FontStretch), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelFontStretch = (FontStretch)v; return; 
                }, "ValueAxisLabelFontStretch");
            });
            // Label font style starts at default(FontStyle).
            ValueAxisLabelFontStyleProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelFontStyle", typeof(FontStyle), typeof(XamRadialBaseChart), default(FontStyle), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelFontStyle = (FontStyle)v; return; 
                }, "ValueAxisLabelFontStyle");
            });
            // Label font weight starts at default(FontWeight).
            ValueAxisLabelFontWeightProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelFontWeight", typeof(FontWeight), typeof(XamRadialBaseChart), default(FontWeight), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelFontWeight = (FontWeight)v; return; 
                }, "ValueAxisLabelFontWeight");
            });
            // Requested label brush, null start. It is separate from the read-only
            // ActualValueAxisLabelForeground.
            ValueAxisLabelForegroundProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelForeground", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelForeground = (Brush)v; return; 
                }, "ValueAxisLabelForeground");
            });
            // Label format string, null start.
            ValueAxisLabelFormatProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelFormat", typeof(string), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelFormat = (string)v; return; 
                }, "ValueAxisLabelFormat");
            });
            // Format specifier array, null start. In-place edits to the array raise no callback.
            ValueAxisLabelFormatSpecifiersProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelFormatSpecifiers", typeof(object[]), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelFormatSpecifiers = (object[])v; return; 
                }, "ValueAxisLabelFormatSpecifiers");
            });
            // Starts at HorizontalAlignment.Right, which differs from the angle axis.
            ValueAxisLabelHorizontalAlignmentProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelHorizontalAlignment", typeof(HorizontalAlignment), typeof(XamRadialBaseChart), HorizontalAlignment.Right, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelHorizontalAlignment = (HorizontalAlignment)v; return; 
                }, "ValueAxisLabelHorizontalAlignment");
            });
            // Starts at ValueAxisLabelLocation.Auto.
            ValueAxisLabelLocationProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelLocation", typeof(ValueAxisLabelLocation), typeof(XamRadialBaseChart), ValueAxisLabelLocation.Auto, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelLocation = (ValueAxisLabelLocation)v; return; 
                }, "ValueAxisLabelLocation");
            });
            // Label margin starts at a zero Thickness.
            ValueAxisLabelMarginProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelMargin", typeof(Thickness), typeof(XamRadialBaseChart), default(Thickness), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelMargin = (Thickness)v; return; 
                }, "ValueAxisLabelMargin");
            });
            // Label opacity starts at 1.0.
            ValueAxisLabelOpacityProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelOpacity", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelOpacity = (double)v; return; 
                }, "ValueAxisLabelOpacity");
            });
            // Label padding starts at a zero Thickness.
            ValueAxisLabelPaddingProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelPadding", typeof(Thickness), typeof(XamRadialBaseChart), default(Thickness), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelPadding = (Thickness)v; return; 
                }, "ValueAxisLabelPadding");
            });
            // Label text decorations, null start.
            ValueAxisLabelTextDecorationsProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelTextDecorations", typeof(TextDecorationCollection), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelTextDecorations = (TextDecorationCollection)v; return; 
                }, "ValueAxisLabelTextDecorations");
            });
            // Starts at WrapWithOverflow, the same as the angle axis.
            ValueAxisLabelTextWrappingProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelTextWrapping", typeof(TextWrapping), typeof(XamRadialBaseChart), TextWrapping.WrapWithOverflow, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelTextWrapping = (TextWrapping)v; return; 
                }, "ValueAxisLabelTextWrapping");
            });
            // Starts at VerticalAlignment.Center, which differs from the angle axis's Top.
            ValueAxisLabelVerticalAlignmentProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelVerticalAlignment", typeof(VerticalAlignment), typeof(XamRadialBaseChart), VerticalAlignment.Center, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelVerticalAlignment = (VerticalAlignment)v; return; 
                }, "ValueAxisLabelVerticalAlignment");
            });
            // Starts at Visibility.Visible.
            ValueAxisLabelVisibilityProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLabelVisibility", typeof(Visibility), typeof(XamRadialBaseChart), Visibility.Visible, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisLabelVisibility = (Visibility)v; return; 
                }, "ValueAxisLabelVisibility");
            });
            // Major stroke brush, null start.
            ValueAxisMajorStrokeProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisMajorStroke", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisMajorStroke = (Brush)v; return; 
                }, "ValueAxisMajorStroke");
            });
            // Major stroke thickness starts at 1.0.
            ValueAxisMajorStrokeThicknessProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisMajorStrokeThickness", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisMajorStrokeThickness = (double)v; return; 
                }, "ValueAxisMajorStrokeThickness");
            });
            // Maximum extent starts at NaN. A NaN reported back by the inner chart leaves the
            // control unchanged.
            ValueAxisMaximumExtentProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisMaximumExtent", typeof(double), typeof(XamRadialBaseChart), double.NaN, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisMaximumExtent = (double)v; return; 
                }, "ValueAxisMaximumExtent");
            });
            // Maximum extent percentage, also NaN at start.
            ValueAxisMaximumExtentPercentageProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisMaximumExtentPercentage", typeof(double), typeof(XamRadialBaseChart), double.NaN, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisMaximumExtentPercentage = (double)v; return; 
                }, "ValueAxisMaximumExtentPercentage");
            });
            // Minor stroke brush, null start.
            ValueAxisMinorStrokeProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisMinorStroke", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisMinorStroke = (Brush)v; return; 
                }, "ValueAxisMinorStroke");
            });
            // Minor stroke thickness starts at 1.0.
            ValueAxisMinorStrokeThicknessProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisMinorStrokeThickness", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisMinorStrokeThickness = (double)v; return; 
                }, "ValueAxisMinorStrokeThickness");
            });
            // Strip brush, null start.
            ValueAxisStripProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisStrip", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisStrip = (Brush)v; return; 
                }, "ValueAxisStrip");
            });
            // Axis stroke brush, null start.
            ValueAxisStrokeProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisStroke", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisStroke = (Brush)v; return; 
                }, "ValueAxisStroke");
            });
            // Axis stroke thickness starts at 1.0.
            ValueAxisStrokeThicknessProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisStrokeThickness", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisStrokeThickness = (double)v; return; 
                }, "ValueAxisStrokeThickness");
            });
            // Tick length starts at 0.0. The angle axis starts at 8.0.
            ValueAxisTickLengthProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTickLength", typeof(double), typeof(XamRadialBaseChart), 0.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTickLength = (double)v; return; 
                }, "ValueAxisTickLength");
            });
            // Tick brush, null start.
            ValueAxisTickStrokeProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTickStroke", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTickStroke = (Brush)v; return; 
                }, "ValueAxisTickStroke");
            });
            // Tick stroke thickness starts at 1.0.
            ValueAxisTickStrokeThicknessProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTickStrokeThickness", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTickStrokeThickness = (double)v; return; 
                }, "ValueAxisTickStrokeThickness");
            });
            // Title string, null start.
            ValueAxisTitleProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitle", typeof(string), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitle = (string)v; return; 
                }, "ValueAxisTitle");
            });
            // Registered as VerticalAlignment with Center. The getter's cast depends on this type.
            ValueAxisTitleAlignmentProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitleAlignment", typeof(VerticalAlignment), typeof(XamRadialBaseChart), VerticalAlignment.Center, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitleAlignment = (VerticalAlignment)v; return; 
                }, "ValueAxisTitleAlignment");
            });
            // Starts at -90.0. The delegate passes the angle through unchanged, in whatever units
            // the inner chart expects.
            ValueAxisTitleAngleProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitleAngle", typeof(double), typeof(XamRadialBaseChart), -90.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitleAngle = (double)v; return; 
                }, "ValueAxisTitleAngle");
            });
            // Title font family, null start.
            ValueAxisTitleFontFamilyProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitleFontFamily", typeof(FontFamily), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitleFontFamily = (FontFamily)v; return; 
                }, "ValueAxisTitleFontFamily");
            });
            // Title font size starts at 0.0.
            ValueAxisTitleFontSizeProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitleFontSize", typeof(double), typeof(XamRadialBaseChart), 0.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitleFontSize = (double)v; return; 
                }, "ValueAxisTitleFontSize");
            });
            // Title font stretch starts at default(FontStretch).
            ValueAxisTitleFontStretchProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitleFontStretch", typeof(FontStretch), typeof(XamRadialBaseChart), default(FontStretch), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitleFontStretch = (FontStretch)v; return; 
                }, "ValueAxisTitleFontStretch");
            });
            // Title font style starts at default(FontStyle).
            ValueAxisTitleFontStyleProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitleFontStyle", typeof(FontStyle), typeof(XamRadialBaseChart), default(FontStyle), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitleFontStyle = (FontStyle)v; return; 
                }, "ValueAxisTitleFontStyle");
            });
            // Title font weight starts at default(FontWeight).
            ValueAxisTitleFontWeightProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitleFontWeight", typeof(FontWeight), typeof(XamRadialBaseChart), default(FontWeight), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitleFontWeight = (FontWeight)v; return; 
                }, "ValueAxisTitleFontWeight");
            });
            // Title brush, null start.
            ValueAxisTitleForegroundProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitleForeground", typeof(Brush), typeof(XamRadialBaseChart), null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitleForeground = (Brush)v; return; 
                }, "ValueAxisTitleForeground");
            });
            // Title margin starts at a zero Thickness.
            ValueAxisTitleMarginProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitleMargin", typeof(Thickness), typeof(XamRadialBaseChart), default(Thickness), delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitleMargin = (Thickness)v; return; 
                }, "ValueAxisTitleMargin");
            });
            // Title opacity starts at 1.0. This is the final registration; the style key override
            // follows.
            ValueAxisTitleOpacityProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisTitleOpacity", typeof(double), typeof(XamRadialBaseChart), 1.0, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, e.NewValue, delegate(XamRadialBaseChart c, object v)
                {
                    c.Implementation.ValueAxisTitleOpacity = (double)v; return; 
                }, "ValueAxisTitleOpacity");
            });
            // Points theme style lookup at this type for XamRadialBaseChart. Through metadata
            // inheritance the same key also applies to subclasses that do not override
            // DefaultStyleKey themselves.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XamRadialBaseChart), new FrameworkPropertyMetadata(typeof(XamRadialBaseChart)));
        }
    }
}
