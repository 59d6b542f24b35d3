/*
 * Pie-style charts built on RadialBaseChart keep their settings in plain backing fields and push
 * them into an angle axis, a radius axis, RadialPieSeries instances and annotation callout layers.
 * Settings reach those objects by two routes. CreateAxes, CreatePieSeries, InitializeSeries and
 * the two Initialize*Axis overrides copy the current values when things are built. Each property
 * setter, on a real change, calls OnPropertyUpdated, whose switch forwards the new value to the
 * objects that already exist. RepopulateSeriesFromDataAdapter ties the angle axis to the first
 * series' items, label and value path after the base rebuild. Several forwarding paths use
 * AngleAxis or ValueAxis without a null check, so CreateAxes has to run before those settings
 * change.
 */
namespace Synetors.Controls.Charts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Synetors.Controls.Charts.Util;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;

    using Markup = System.Windows.Markup;
    using Synetors.Collections;
    using Synetors.Controls.Charts.DataAdapters;
    using Synetors.Controls.Charts.Primitives;
	using Synetors.Controls.Charts.Serializer;

    [WpfWidgetAttribute("XamDataPieBaseChart")]
    [WidgetElement]
    [XamWidget("DataPieBaseChartView")]
    [XamWrapperWidget("XamDataPieBaseChart")]
    [WFWidget("UltraDataPieBaseChart", IsLicensed = true)]
    [XamWrapper]
    [TSWidget()]
    [KotlinWidget("DataPieBaseChart")]
	[SwiftWidget("DataPieBaseChart")]
    [WidgetDependencyProperty()]
    internal abstract class DataPieBaseChart : RadialBaseChart
    {
        #region Properties

        #region AngleAxis Property
        /// <summary>
        /// Reported as the property name when AngleAxis changes. OnPropertyUpdated in this class
        /// has no case for it, so assigning a new axis does not rewire existing series from here;
        /// only the base handler sees the change.
        /// </summary>
        private const string XAxisPropertyName = "AngleAxis";
        /// <summary>
        /// Holds the ProportionalCategoryAngleAxis created by CreateAxes. CreatePieSeries gives
        /// this same instance to every pie series it builds, so the axis is shared, and
        /// GetAngleAxis hands it to the base class.
        /// </summary>
        [DontObfuscate]
        internal ProportionalCategoryAngleAxis AngleAxis
        {
            get { return this._AngleAxis; }
            set
            {
                ProportionalCategoryAngleAxis oldValue = this.AngleAxis;
                // Every setter in this class follows this pattern: the old value comes back
                // through the getter, and only a value that compares unequal is stored and then
                // reported to OnPropertyUpdated with both the old and the new value. Assigning an
                // equal value does nothing at all.
                if (value != oldValue)
                {
                    this._AngleAxis = value;
                    this.OnPropertyUpdated(XAxisPropertyName, oldValue, this.AngleAxis);
                }
            }
        }
        #endregion AngleAxis Property

        #region ValueAxis Property
        private const string ValueAxisPropertyName = "ValueAxis";
        /// <summary>
        /// Holds the NumericRadiusAxis from CreateAxes, which every pie series built here uses as
        /// its value axis. ValueAxisActualMinimum and ValueAxisActualMaximum read straight through
        /// this field, so they need it to be non-null.
        /// </summary>
        [DontObfuscate]
        internal NumericRadiusAxis ValueAxis
        {
            get { return this._ValueAxis; }
            set
            {
                NumericRadiusAxis oldValue = this.ValueAxis;
                if (value != oldValue)
                {
                    this._ValueAxis = value;
                    this.OnPropertyUpdated(ValueAxisPropertyName, oldValue, this.ValueAxis);
                }
            }
        }
        #endregion ValueAxis Property

        #region SliceLabelFormat Property
        /// <summary>
        /// On a change, OnPropertyUpdated copies the value into ProportionalRadialLabelFormat on
        /// each existing pie series. Series created later get the same value from CreatePieSeries,
        /// so both paths keep the series in step with the chart.
        /// </summary>
        private const string SliceLabelFormatPropertyName = "SliceLabelFormat";
        /// <summary>
        /// Gets or sets string format that will be used by the series. Uses .NET composite string formats.
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> certain formats may not be supported on all culture settings.
        /// </para>
        /// </remarks>
        [WidgetDefaultString("null")]
        public string SliceLabelFormat
        {
            get { return this._SliceLabelFormat; }
            set
            {
                string oldValue = this.SliceLabelFormat;
                if (value != oldValue)
                {
                    this._SliceLabelFormat = value;
                    this.OnPropertyUpdated(SliceLabelFormatPropertyName, oldValue, this.SliceLabelFormat);
                }
            }
        }
        #endregion SliceLabelFormat Property

        #region SliceLabelFormatSpecifiers Property
        /// <summary>
        /// Forwarded to ProportionalRadialLabelFormatSpecifiers. The setter compares array
        /// references, so replacing the array with a new one that holds the same items still raises
        /// an update. Editing items inside the current array raises nothing from this class.
        /// </summary>
        private const string SliceLabelFormatSpecifiersPropertyName = "SliceLabelFormatSpecifiers";
        /// <summary>
        /// Get or set the format specifiers for slices.
        /// </summary>
        [WidgetDefaultString("null")]
		[JsonAPITreatAsCollection("FormatSpecifier")]
        [JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] SliceLabelFormatSpecifiers
        {
            get { return this._SliceLabelFormatSpecifiers; }
            set
            {
                object[] oldValue = this.SliceLabelFormatSpecifiers;
                if (value != oldValue)
                {
                    this._SliceLabelFormatSpecifiers = value;
                    this.OnPropertyUpdated(SliceLabelFormatSpecifiersPropertyName, oldValue, this.SliceLabelFormatSpecifiers);
                }
            }
        }
        #endregion SliceLabelFormatSpecifiers Property

        #region LegendSliceLabelFormat Property
        /// <summary>
        /// Legend-side counterpart of SliceLabelFormat. It ends up in each pie series'
        /// LegendProportionalRadialLabelFormat, both at creation and on change, so slice labels and
        /// legend entries are formatted independently.
        /// </summary>
        private const string LegendSliceLabelFormatPropertyName = "LegendSliceLabelFormat";
        /// <summary>
        /// Gets or sets string format that will be used by the series. Uses .NET composite string formats.
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> certain formats may not be supported on all culture settings.
        /// </para>
        /// </remarks>
        [WidgetDefaultString("null")]
        public string LegendSliceLabelFormat
        {
            get { return this._LegendSliceLabelFormat; }
            set
            {
                string oldValue = this.LegendSliceLabelFormat;
                if (value != oldValue)
                {
                    this._LegendSliceLabelFormat = value;
                    this.OnPropertyUpdated(LegendSliceLabelFormatPropertyName, oldValue, this.LegendSliceLabelFormat);
                }
            }
        }
        #endregion LegendSliceLabelFormat Property

        #region LegendSliceLabelFormatSpecifiers Property
        /// <summary>
        /// Copied to LegendProportionalRadialLabelFormatSpecifiers at creation and on change. The
        /// same reference comparison applies as for SliceLabelFormatSpecifiers, so only assigning a
        /// different array object counts as a change.
        /// </summary>
        private const string LegendSliceLabelFormatSpecifiersPropertyName = "LegendSliceLabelFormatSpecifiers";
        /// <summary>
        /// Get or set the format specifiers for slices shown in the legend.
        /// </summary>
        [WidgetDefaultString("null")]
		[JsonAPITreatAsCollection("FormatSpecifier")]
        [JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] LegendSliceLabelFormatSpecifiers
        {
            get { return this._LegendSliceLabelFormatSpecifiers; }
            set
            {
                object[] oldValue = this.LegendSliceLabelFormatSpecifiers;
                if (value != oldValue)
                {
                    this._LegendSliceLabelFormatSpecifiers = value;
                    this.OnPropertyUpdated(LegendSliceLabelFormatSpecifiersPropertyName, oldValue, this.LegendSliceLabelFormatSpecifiers);
                }
            }
        }
        #endregion LegendSliceLabelFormatSpecifiers Property

        #region OthersSliceLabelFormat Property
        /// <summary>
        /// Format for the others category label. It goes to OthersProportionalRadialLabelFormat on
        /// the pie series, not to the angle axis that groups the others category, both when a
        /// series is created and on each change.
        /// </summary>
        private const string OthersSliceLabelFormatPropertyName = "OthersSliceLabelFormat";
        /// <summary>
        /// Gets or sets string format that will be used by the series. Uses .NET composite string formats.
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> certain formats may not be supported on all culture settings.
        /// </para>
        /// </remarks>
        [WidgetDefaultString("null")]
        public string OthersSliceLabelFormat
        {
            get { return this._OthersSliceLabelFormat; }
            set
            {
                string oldValue = this.OthersSliceLabelFormat;
                if (value != oldValue)
                {
                    this._OthersSliceLabelFormat = value;
                    this.OnPropertyUpdated(OthersSliceLabelFormatPropertyName, oldValue, this.OthersSliceLabelFormat);
                }
            }
        }
        #endregion OthersSliceLabelFormat Property

        #region OthersSliceLabelFormatSpecifiers Property
        /// <summary>
        /// Copied to OthersProportionalRadialLabelFormatSpecifiers at creation and on change. As
        /// with the other specifier arrays, only a new array reference raises an update.
        /// </summary>
        private const string OthersSliceLabelFormatSpecifiersPropertyName = "OthersSliceLabelFormatSpecifiers";
        /// <summary>
        /// Get or set the format specifiers for the slice labels of the Others category.
        /// </summary>
        [WidgetDefaultString("null")]
		[JsonAPITreatAsCollection("FormatSpecifier")]
        [JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] OthersSliceLabelFormatSpecifiers
        {
            get { return this._OthersSliceLabelFormatSpecifiers; }
            set
            {
                object[] oldValue = this.OthersSliceLabelFormatSpecifiers;
                if (value != oldValue)
                {
                    this._OthersSliceLabelFormatSpecifiers = value;
                    this.OnPropertyUpdated(OthersSliceLabelFormatSpecifiersPropertyName, oldValue, this.OthersSliceLabelFormatSpecifiers);
                }
            }
        }
        #endregion OthersSliceLabelFormatSpecifiers Property

        #region LegendOthersSliceLabelFormat Property
        /// <summary>
        /// The name order flips on the series side: this value lands in
        /// OthersLegendProportionalRadialLabelFormat. Anyone searching the series for a property
        /// that starts with Legend will not find it there.
        /// </summary>
        private const string LegendOthersSliceLabelFormatPropertyName = "LegendOthersSliceLabelFormat";
        /// <summary>
        /// Gets or sets string format that will be used by the series. Uses .NET composite string formats.
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> certain formats may not be supported on all culture settings.
        /// </para>
        /// </remarks>
        [WidgetDefaultString("null")]
        public string LegendOthersSliceLabelFormat
        {
            get { return this._LegendOthersSliceLabelFormat; }
            set
            {
                string oldValue = this.LegendOthersSliceLabelFormat;
                if (value != oldValue)
                {
                    this._LegendOthersSliceLabelFormat = value;
                    this.OnPropertyUpdated(LegendOthersSliceLabelFormatPropertyName, oldValue, this.LegendOthersSliceLabelFormat);
                }
            }
        }
        #endregion LegendOthersSliceLabelFormat Property

        #region LegendOthersSliceLabelFormatSpecifiers Property
        /// <summary>
        /// Forwarded to OthersLegendProportionalRadialLabelFormatSpecifiers on each pie series,
        /// following the same flipped naming as LegendOthersSliceLabelFormat.
        /// </summary>
        private const string LegendOthersSliceLabelFormatSpecifiersPropertyName = "LegendOthersSliceLabelFormatSpecifiers";
        /// <summary>
        /// Get or set the format specifiers for the slice labels of the Others category shown in the legend.
        /// </summary>
        [WidgetDefaultString("null")]
		[JsonAPITreatAsCollection("FormatSpecifier")]
        [JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] LegendOthersSliceLabelFormatSpecifiers
        {
            get { return this._LegendOthersSliceLabelFormatSpecifiers; }
            set
            {
                object[] oldValue = this.LegendOthersSliceLabelFormatSpecifiers;
                if (value != oldValue)
                {
                    this._LegendOthersSliceLabelFormatSpecifiers = value;
                    this.OnPropertyUpdated(LegendOthersSliceLabelFormatSpecifiersPropertyName, oldValue, this.LegendOthersSliceLabelFormatSpecifiers);
                }
            }
        }
        #endregion LegendOthersSliceLabelFormatSpecifiers Property

        #region InnerExtent Property
        /// <summary>
        /// Becomes InnerRadiusExtentScale on the value axis. InitializeValueAxis applies it, and
        /// each later change applies it again when ValueAxis exists. The backing field starts at 0,
        /// which matches the declared widget default.
        /// </summary>
        private const string InnerExtentPropertyName = "InnerExtent";
        /// <summary>
        /// Gets or sets the inner extent of the pie.
        /// </summary>
        [WidgetDefaultNumber(0)]
        public double InnerExtent
        {
            get { return this._InnerExtent; }
            set
            {
                double oldValue = this.InnerExtent;
                if (value != oldValue)
                {
                    this._InnerExtent = value;
                    this.OnPropertyUpdated(DataPieBaseChart.InnerExtentPropertyName, oldValue, this.InnerExtent);
                }
            }
        }
        #endregion InnerExtent Property
        #region SweepDirection Property
        /// <summary>
        /// Maps onto the angle axis's IsInverted flag: Clockwise gives false and any other explicit
        /// direction gives true. The two paths treat Auto differently. InitializeAngleAxis leaves
        /// IsInverted untouched, while changing back to Auto in OnPropertyUpdated restores
        /// AngleAxisInverted.
        /// </summary>
        private const string SweepDirectionPropertyName = "SweepDirection";
        /// <summary>
        /// Gets or sets the SweepDirection of the pie.
        /// </summary>
        [WidgetDefaultString("auto")]
        public PieChartSweepDirection SweepDirection
        {
            get { return this._SweepDirection; }
            set
            {
                PieChartSweepDirection oldValue = this.SweepDirection;
                if (value != oldValue)
                {
                    this._SweepDirection = value;
                    this.OnPropertyUpdated(DataPieBaseChart.SweepDirectionPropertyName, oldValue, this.SweepDirection);
                }
            }
        }
        #endregion SweepDirection Property

        #region SliceLabelPositionMode Property
        private const string SliceLabelPositionModePropertyName = "SliceLabelPositionMode";
        /// <summary>
        /// Starts at RadialOutsideEnd. InitializeSeries treats Automatic as a request to use the
        /// chart's CalloutCollisionMode. The inherited CalloutCollisionMode therefore only reaches
        /// callout layers at setup while this property is Automatic.
        /// </summary>
        private CalloutCollisionMode _SliceLabelPositionMode = CalloutCollisionMode.RadialOutsideEnd;

        [WidgetDefaultString("RadialOutsideEnd")]
        public CalloutCollisionMode SliceLabelPositionMode
        {
            get
            {
                return this._SliceLabelPositionMode;
            }
            set
            {
                var oldValue = this.SliceLabelPositionMode;
                if (value != oldValue)
                {
                    this._SliceLabelPositionMode = value;
                    this.OnPropertyUpdated(DataPieBaseChart.SliceLabelPositionModePropertyName, oldValue, this.SliceLabelPositionMode);
                }
            }
        }
        #endregion //SliceLabelPositionMode
        #region LightSliceLabelColor Property
        private const string LightSliceLabelColorPropertyName = "LightSliceLabelColor";
        /// <summary>
        /// Applied to callout layers through the annotation layer proxy. InitializeSeries skips a
        /// null brush, so leaving this unset keeps whatever light color the layer already had at
        /// setup.
        /// </summary>
        private Brush _LightSliceLabelColor;

        /// <summary>
        /// Gets or sets the brush used for light slice label color.
        /// </summary>

        public Brush LightSliceLabelColor
        {
            get
            {
                return this._LightSliceLabelColor;
            }
            set
            {
                var oldValue = this.LightSliceLabelColor;
                if (value != oldValue)
                {
                    this._LightSliceLabelColor = value;
                    this.OnPropertyUpdated(DataPieBaseChart.LightSliceLabelColorPropertyName, oldValue, this.LightSliceLabelColor);
                }
            }
        }
        #endregion //LightSliceLabelColor
        #region DarkSliceLabelColor Property
        private const string DarkSliceLabelColorPropertyName = "DarkSliceLabelColor";
        /// <summary>
        /// Dark counterpart of LightSliceLabelColor. It is applied through SetCalloutDarkColor and
        /// is skipped in the same way by InitializeSeries when null.
        /// </summary>
        private Brush _DarkSliceLabelColor;

        /// <summary>
        /// Gets or sets the brush used for dark slice label color.
        /// </summary>

        public Brush DarkSliceLabelColor
        {
            get
            {
                return this._DarkSliceLabelColor;
            }
            set
            {
                var oldValue = this.DarkSliceLabelColor;
                if (value != oldValue)
                {
                    this._DarkSliceLabelColor = value;

                    this.OnPropertyUpdated(DataPieBaseChart.DarkSliceLabelColorPropertyName, oldValue, this.DarkSliceLabelColor);
                }
            }
        }
        #endregion // DarkSliceLabelColor Property

        #region ValueMemberPath Property
        private const string ValueMemberPathPropertyName = "ValueMemberPath";
        /// <summary>
        /// When null, CreatePieSeries asks the data series for its Value member path, and
        /// RepopulateSeriesFromDataAdapter copies the first pie series' path to the angle axis. A
        /// non-null value overrides both. Example: set to "Sales", the series and the angle axis
        /// both use "Sales".
        /// </summary>
        private string _ValueMemberPath;
        /// <summary>
        /// Gets or sets the value member path for the chart.
        /// </summary>
        [WidgetDefaultString(null)]
        public string ValueMemberPath
        {
            get { return this._ValueMemberPath; }
            set
            {
                string oldValue = this.ValueMemberPath;
                if (value != oldValue)
                {
                    this._ValueMemberPath = value;
                    this.OnPropertyUpdated(ValueMemberPathPropertyName, oldValue, this.ValueMemberPath);
                }
            }
        }
        #endregion ValueMemberPath Property

        #region LegendLabelMemberPath Property
        private const string LegendLabelMemberPathPropertyName = "LegendLabelMemberPath";
        /// <summary>
        /// Copied to series only when non-null, in CreatePieSeries and on change. Clearing it to
        /// null calls QueueRefresh instead of writing null into existing series.
        /// </summary>
        private string _LegendLabelMemberPath;
        /// <summary>
        /// Gets or sets the legend label member path for the chart.
        /// </summary>
        [WidgetDefaultString(null)]
        public string LegendLabelMemberPath
        {
            get { return this._LegendLabelMemberPath; }
            set
            {
                string oldValue = _LegendLabelMemberPath;
                if (value != oldValue)
                {
                    this._LegendLabelMemberPath = value;
                    this.OnPropertyUpdated(DataPieBaseChart.LegendLabelMemberPathPropertyName, oldValue, _LegendLabelMemberPath);
                }
            }
        }
        #endregion LegendLabelMemberPath Property

        #region LegendEmptyValuesMode Property
        private const string LegendEmptyValuesModePropertyName = "LegendEmptyValuesMode";
        /// <summary>
        /// Copied into each new pie series by CreatePieSeries. OnPropertyUpdated in this class has
        /// no case for this name, so series that already exist are not updated from here.
        /// </summary>
        LegendEmptyValuesMode _legendEmptyValuesMode;

        /// <summary>
        /// Gets or sets the <see cref="LegendEmptyValuesMode">LegendEmptyValuesMode</see> specifying how slices with null or empty values should be rendered in the legend.
        /// </summary>

        public LegendEmptyValuesMode LegendEmptyValuesMode
        {
            get
            {
                return this._legendEmptyValuesMode;
            }
            set
            {
                LegendEmptyValuesMode oldValue = this._legendEmptyValuesMode;
                if (value != oldValue)
                {
                    this._legendEmptyValuesMode = value;
                    this.OnPropertyUpdated(DataPieBaseChart.LegendEmptyValuesModePropertyName, oldValue, this._legendEmptyValuesMode);
                }
            }
        }
        #endregion LegendEmptyValuesMode Property

        #region OthersCategoryType Property
        private const string OthersCategoryTypePropertyName = "OthersCategoryType";
        /// <summary>
        /// Defaults to Percent. It is forwarded to the angle axis, which decides per item whether
        /// that item falls into the others category; GetOthersContext asks the axis through
        /// IsOthersValue.
        /// </summary>
        private OthersCategoryType _OthersCategoryType = OthersCategoryType.Percent;

        /// <summary>
        /// Gets or sets a value that determines the method by which others category is computed.
        /// </summary>

        [WidgetDefaultString("percent")]
        public OthersCategoryType OthersCategoryType
        {
            get
            {
                return this._OthersCategoryType;
            }
            set
            {
                var oldValue = this.OthersCategoryType;
                if (value != oldValue)
                {
                    this._OthersCategoryType = value;
                    this.OnPropertyUpdated(DataPieBaseChart.OthersCategoryTypePropertyName, oldValue, this.OthersCategoryType);
                }
            }
        }
        #endregion OthersCategoryType Property

        #region OthersCategoryThreshold Property
        private const string OthersCategoryThresholdPropertyName = "OthersCategoryThreshold";
        /// <summary>
        /// Read by the angle axis according to OthersCategoryType. Both values reach the axis
        /// through InitializeAngleAxis (piecewise axes only) and through OnPropertyUpdated when
        /// AngleAxis exists.
        /// </summary>
        private double _OthersCategoryThreshold = 3;
        /// <summary>
        /// Gets or sets a value that determines the threshold to use depending on the mode selected from the <see cref="DataPieBaseChart.OthersCategoryType">OthersCategoryType</see> property.
        /// </summary>

        [WidgetDefaultNumber(3)]
        public double OthersCategoryThreshold
        {
            get { return this._OthersCategoryThreshold; }
            set
            {
                double oldValue = this.OthersCategoryThreshold;
                if (value != oldValue)
                {
                    this._OthersCategoryThreshold = value;
                    this.OnPropertyUpdated(OthersCategoryThresholdPropertyName, oldValue, this.OthersCategoryThreshold);
                }
            }
        }
        #endregion OthersCategoryThreshold Property

        #region OthersCategoryText Property
        private const string OthersCategoryTextPropertyName = "OthersCategoryText";
        /// <summary>
        /// Label text for the grouped category, handed to AngleAxis.OthersCategoryText. A null
        /// value is passed on unchanged by both InitializeAngleAxis and the change handler.
        /// </summary>
        private string _OthersCategoryText;
        /// <summary>
        /// Gets or sets the text to use for the "others" category if others category is computed.
        /// </summary>
        [WidgetDefaultString(null)]
        public string OthersCategoryText
        {
            get { return this._OthersCategoryText; }
            set
            {
                string oldValue = this.OthersCategoryText;
                if (value != oldValue)
                {
                    this._OthersCategoryText = value;
                    this.OnPropertyUpdated(OthersCategoryTextPropertyName, oldValue, this.OthersCategoryText);
                }
            }
        }
        #endregion OthersCategoryText Property

        #region OthersCategoryBrush Property
        /// <summary>
        /// Forwarded to OthersCategoryBrush on each pie series, at creation and on change. The name
        /// constant is protected, so derived classes can compare against it in their own
        /// OnPropertyUpdated overrides.
        /// </summary>
        protected const string OthersCategoryBrushPropertyName = "OthersCategoryBrush";
        private Brush _othersCategoryBrush;

        /// <summary>
        /// Gets or sets a brush used to fill the others category.
        /// </summary>

        public Brush OthersCategoryBrush
        {
            get
            {
                return this._othersCategoryBrush;
            }
            set
            {
                var oldValue = this.OthersCategoryBrush;
                if (value != oldValue)
                {
                    this._othersCategoryBrush = value;
                    this.OnPropertyUpdated(DataPieBaseChart.OthersCategoryBrushPropertyName, oldValue, this.OthersCategoryBrush);
                }
            }
        }
        #endregion OthersCategoryBrush Property

        #region OthersCategoryOutline Property
        /// <summary>
        /// Outline counterpart of OthersCategoryBrush. It is forwarded the same way to each pie
        /// series, with a protected name constant as well.
        /// </summary>
        protected const string OthersCategoryOutlinePropertyName = "OthersCategoryOutline";
        private Brush _othersCategoryOutline;

        /// <summary>
        /// Gets or sets a brush used to outline the others category.
        /// </summary>

        public Brush OthersCategoryOutline
        {
            get
            {
                return this._othersCategoryOutline;
            }
            set
            {
                var oldValue = this.OthersCategoryOutline;
                if (value != oldValue)
                {
                    this._othersCategoryOutline = value;
                    this.OnPropertyUpdated(DataPieBaseChart.OthersCategoryOutlinePropertyName, oldValue, this.OthersCategoryOutline);
                }
            }
        }
        #endregion OthersCategoryOutline Property

        /// <summary>
        /// Collects the source items the angle axis counts as others by testing every index of
        /// FastItemsSource with IsOthersValue and keeping source order. Example: five items with
        /// indexes 1 and 4 flagged give Items holding those two items, in that order. An empty
        /// source gives an empty array. With no axis or no source, Items is never assigned.
        /// </summary>
        public OthersCategoryContext GetOthersContext()
        {
            var context = new OthersCategoryContext();
            if (this.AngleAxis != null && this.AngleAxis.FastItemsSource != null)
            {
                var othersItems = new List<object>();
                for (int i = 0; i < this.AngleAxis.FastItemsSource.Count; i++)
                {
                    if (this.AngleAxis.IsOthersValue(i))
                    {
                        othersItems.Add(this.AngleAxis.FastItemsSource[i]);
                    }
                }

                context.Items = othersItems.ToArray();
            }

            return context;
        }

        #region LabelMemberPath Property
        private const string LabelMemberPathPropertyName = "LabelMemberPath";
        /// <summary>
        /// Label member path for the angle axis. Here and in RepopulateSeriesFromDataAdapter it is
        /// wrapped in braces before use: "Name" becomes "{Name}", while "{Name}" is kept. Only the
        /// first character is checked, so "{Name} units" is also kept as given.
        /// </summary>
        private string _LabelMemberPath;

        [WidgetDefaultString(null)]
        public string LabelMemberPath
        {
            get
            {
                return this._LabelMemberPath;
            }
            set
            {
                string oldValue = this.LabelMemberPath;
                if (value != oldValue)
                {
                    this._LabelMemberPath = value;
                    this.OnPropertyUpdated(DataPieBaseChart.LabelMemberPathPropertyName, oldValue, this.LabelMemberPath);
                }
            }
        }
        #endregion LabelMemberPath Property

        #region ValueAxisFavorLabellingScaleEnd Property
        private const string ValueAxisFavorLabellingScaleEndPropertyName = "ValueAxisFavorLabellingScaleEnd";
        /// <summary>
        /// Default true. It is copied to the value axis's FavorLabellingScaleEnd in
        /// InitializeValueAxis and again on each change.
        /// </summary>
        bool _ValueAxisFavorLabellingScaleEnd = true;

        [WidgetDefaultBoolean(true)]
        public bool ValueAxisFavorLabellingScaleEnd
        {
            get
            {
                return this._ValueAxisFavorLabellingScaleEnd;
            }
            set
            {
                bool oldValue = this.ValueAxisFavorLabellingScaleEnd;
                if (value != oldValue)
                {
                    this._ValueAxisFavorLabellingScaleEnd = value;
                    this.OnPropertyUpdated(DataPieBaseChart.ValueAxisFavorLabellingScaleEndPropertyName, oldValue, this.ValueAxisFavorLabellingScaleEnd);
                }
            }
        }
        #endregion FavorLabellingScaleEnd

        #region ValueAxisAutoRangeBufferMode Property
        private const string ValueAxisAutoRangeBufferModePropertyName = "ValueAxisAutoRangeBufferMode";
        /// <summary>
        /// Reaches ValueAxis.AutoRangeBufferMode only through OnPropertyUpdated.
        /// InitializeValueAxis in this class does not apply it, so only a change after the axis
        /// exists has an effect.
        /// </summary>
        private AxisRangeBufferMode _ValueAxisAutoRangeBufferMode;

        [WidgetDefaultString("auto")]
        public AxisRangeBufferMode ValueAxisAutoRangeBufferMode
        {
            get
            {
                return this._ValueAxisAutoRangeBufferMode;
            }
            set
            {
                AxisRangeBufferMode oldValue = this.ValueAxisAutoRangeBufferMode;
                if (value != oldValue)
                {
                    this._ValueAxisAutoRangeBufferMode = value;
                    this.OnPropertyUpdated(DataPieBaseChart.ValueAxisAutoRangeBufferModePropertyName, oldValue, this.ValueAxisAutoRangeBufferMode);
                }
            }
        }
        #endregion AutoRangeBufferMode

        #region AngleAxisInterval Property
        private const string AngleAxisIntervalPropertyName = "AngleAxisInterval";
        /// <summary>
        /// Pushed to AngleAxis.Interval only on change, and that branch has no null check. The
        /// interval, logarithm, minimum and maximum settings that follow work the same way, so all
        /// of them rely on CreateAxes having run first.
        /// </summary>
        private double _AngleAxisInterval;

        public double AngleAxisInterval
        {
            get
            {
                return this._AngleAxisInterval;
            }
            set
            {
                double oldValue = this.AngleAxisInterval;
                if (value != oldValue)
                {
                    this._AngleAxisInterval = value;
                    this.OnPropertyUpdated(AngleAxisIntervalPropertyName, oldValue, this.AngleAxisInterval);
                }
            }
        }
        #endregion AngleAxisInterval


        #region AngleAxisMinorInterval Property
        private const string AngleAxisMinorIntervalPropertyName = "AngleAxisMinorInterval";
        /// <summary>
        /// Forwarded to AngleAxis.MinorInterval on change. InitializeAngleAxis in this class does
        /// not apply it.
        /// </summary>
        private double _AngleAxisMinorInterval;

        public double AngleAxisMinorInterval
        {
            get
            {
                return this._AngleAxisMinorInterval;
            }
            set
            {
                double oldValue = this.AngleAxisMinorInterval;
                if (value != oldValue)
                {
                    this._AngleAxisMinorInterval = value;
                    this.OnPropertyUpdated(AngleAxisMinorIntervalPropertyName, oldValue, this.AngleAxisMinorInterval);
                }
            }
        }
        #endregion AngleAxisMinorInterval

        #region ValueAxisInterval Property
        private const string ValueAxisIntervalPropertyName = "ValueAxisInterval";
        /// <summary>
        /// Forwarded to ValueAxis.Interval on change. InitializeValueAxis in this class does not
        /// apply it.
        /// </summary>
        private double _ValueAxisInterval;

        public double ValueAxisInterval
        {
            get
            {
                return this._ValueAxisInterval;
            }
            set
            {
                double oldValue = this.ValueAxisInterval;
                if (value != oldValue)
                {
                    this._ValueAxisInterval = value;
                    this.OnPropertyUpdated(ValueAxisIntervalPropertyName, oldValue, this.ValueAxisInterval);
                }
            }
        }
        #endregion ValueAxisInterval

        #region ValueAxisIsLogarithmic Property
        private const string ValueAxisIsLogarithmicPropertyName = "ValueAxisIsLogarithmic";
        /// <summary>
        /// Applied to the value axis both in ResetAxes and on each change.
        /// </summary>
        private bool _ValueAxisIsLogarithmic;

        public bool ValueAxisIsLogarithmic
        {
            get
            {
                return this._ValueAxisIsLogarithmic;
            }
            set
            {
                bool oldValue = this.ValueAxisIsLogarithmic;
                if (value != oldValue)
                {
                    this._ValueAxisIsLogarithmic = value;
                    this.OnPropertyUpdated(ValueAxisIsLogarithmicPropertyName, oldValue, this.ValueAxisIsLogarithmic);
                }
            }
        }
        #endregion ValueAxisIsLogarithmic Property

        #region ValueAxisLogarithmBase Property
        private const string ValueAxisLogarithmBasePropertyName = "ValueAxisLogarithmBase";
        /// <summary>
        /// Default 10. ResetAxes applies it together with ValueAxisIsLogarithmic, and a change
        /// applies it on its own.
        /// </summary>
        int _ValueAxisLogarithmBase = 10;

        [WidgetDefaultNumber(10)]
        public int ValueAxisLogarithmBase
        {
            get
            {
                return this._ValueAxisLogarithmBase;
            }
            set
            {
                int oldValue = this.ValueAxisLogarithmBase;
                if (value != oldValue)
                {
                    this._ValueAxisLogarithmBase = value;
                    this.OnPropertyUpdated(DataPieBaseChart.ValueAxisLogarithmBasePropertyName, oldValue, this.ValueAxisLogarithmBase);
                }
            }
        }
        #endregion ValueAxisLogarithmBase Property

        #region ValueAxisMinValue Property
        private const string ValueAxisMinimumValuePropertyName = "ValueAxisMinimumValue";
        /// <summary>
        /// NaN by default. NaN never equals itself, so assigning NaN while the value is already NaN
        /// passes the setter's check and still calls OnPropertyUpdated, which assigns
        /// ValueAxis.MinimumValue again.
        /// </summary>
        double _ValueAxisMinimumValue = Double.NaN;

        [WidgetDefaultNumber(Double.NaN)]
        public double ValueAxisMinimumValue
        {
            get
            {
                return this._ValueAxisMinimumValue;
            }
            set
            {
                double oldValue = this.ValueAxisMinimumValue;
                if (value != oldValue)
                {
                    this._ValueAxisMinimumValue = value;
                    this.OnPropertyUpdated(DataPieBaseChart.ValueAxisMinimumValuePropertyName, oldValue, this.ValueAxisMinimumValue);
                }
            }
        }
        #endregion ValueAxisMinimumValue Property

        #region ValueAxisMaxValue Property
        private const string ValueAxisMaximumValuePropertyName = "ValueAxisMaximumValue";
        /// <summary>
        /// Works the same as the minimum: it is forwarded to ValueAxis.MaximumValue, and assigning
        /// NaN over NaN also raises an update.
        /// </summary>
        double _ValueAxisMaximumValue = Double.NaN;

        [WidgetDefaultNumber(Double.NaN)]
        public double ValueAxisMaximumValue
        {
            get
            {
                return this._ValueAxisMaximumValue;
            }
            set
            {
                double oldValue = this.ValueAxisMaximumValue;
                if (value != oldValue)
                {
                    this._ValueAxisMaximumValue = value;
                    this.OnPropertyUpdated(DataPieBaseChart.ValueAxisMaximumValuePropertyName, oldValue, this.ValueAxisMaximumValue);
                }
            }
        }
        #endregion ValueAxisMaximumValue Property

        #region ValueAxisMinorInterval Property
        private const string ValueAxisMinorIntervalPropertyName = "ValueAxisMinorInterval";
        /// <summary>
        /// Forwarded to ValueAxis.MinorInterval on change only.
        /// </summary>
        private double _ValueAxisMinorInterval;

        public double ValueAxisMinorInterval
        {
            get
            {
                return this._ValueAxisMinorInterval;
            }
            set
            {
                double oldValue = this.ValueAxisMinorInterval;
                if (value != oldValue)
                {
                    this._ValueAxisMinorInterval = value;
                    this.OnPropertyUpdated(ValueAxisMinorIntervalPropertyName, oldValue, this.ValueAxisMinorInterval);
                }
            }
        }
        #endregion ValueAxisMinorInterval

        #region ValueAxisActualMinimum Property
        
        /// <summary>
        /// Has no field of its own and reads the computed minimum straight from ValueAxis. Change
        /// notifications for it come from OnValueAxisPropertyChanged, which relays the axis's
        /// ActualMinimumValue.
        /// </summary>
        public double ValueAxisActualMinimum
        {
            get 
            {
                return this.ValueAxis.ActualMinimumValue;
            }
        }
        #endregion ValueAxisActualMinimum Property

        #region ValueAxisActualMaximum Property

        /// <summary>
        /// Read-through of the axis's computed maximum. It is announced by
        /// OnValueAxisPropertyChanged when the axis reports ActualMaximumValue.
        /// </summary>
        public double ValueAxisActualMaximum
        {
            get
            {
                return this.ValueAxis.ActualMaximumValue;
            }
        }
        #endregion ValueAxisActualMaximum Property

        #region RadiusExtent Property
        private const string RadiusExtentPropertyName = "RadiusExtent";
        /// <summary>
        /// NaN means unset: InitializeValueAxis and the change handler both substitute 0.65 for it.
        /// Example: NaN gives RadiusExtentScale 0.65, while 0.8 gives 0.8.
        /// </summary>
        private double _RadiusExtent = Double.NaN;

        /// <summary>
        /// Gets or sets the radius extent.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double RadiusExtent
        {
            get { return this._RadiusExtent; }
            set
            {
                double oldValue = this.RadiusExtent;
                if (value != oldValue)
                {
                    this._RadiusExtent = value;
                    this.OnPropertyUpdated(RadiusExtentPropertyName, oldValue, this.RadiusExtent);
                }
            }
        }
        #endregion RadiusExtent Property

        #region StartAngle Property
        private const string StartAnglePropertyName = "StartAngle";

        /// <summary>
        /// Radians, as its doc comment says. The two paths treat NaN differently.
        /// InitializeAngleAxis leaves StartAngleOffset as it is, while a change to NaN sets the
        /// offset to 0. Example: Math.PI / 2 gives an offset of about 1.571, and setting NaN
        /// afterwards resets it to 0.
        /// </summary>
        private double _StartAngle = Double.NaN;
        /// <summary>
        /// Gets or sets the angle (in radians) used as the geometric start of the pie. Should be between 0 and 2*PI.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double StartAngle
        {
            get { return this._StartAngle; }
            set
            {
                double oldValue = this.StartAngle;
                if (value != oldValue)
                {
                    this._StartAngle = value;
                    this.OnPropertyUpdated(StartAnglePropertyName, oldValue, this.StartAngle);
                }
            }
        }
        #endregion StartAngle Property

        #region SliceLabelContentSeparator Property
        private const string SliceLabelContentSeparatorPropertyName = "SliceLabelContentSeparator";
        /// <summary>
        /// Default " - ". It is passed to each pie series as AutoCalloutLabelValueSeparator at
        /// creation and on change.
        /// </summary>
        private string _SliceLabelContentSeparator = " - ";

        /// <summary>
        /// Gets or sets the callout label content separator if SliceLabelContentMode is set to <see cref="RadialLabelMode.CategoryValue" />.
        /// </summary>
        [WidgetDefaultString(" - ")]
        public string SliceLabelContentSeparator
        {
            get
            {
                return this._SliceLabelContentSeparator;
            }
            set
            {
                string oldValue = this.SliceLabelContentSeparator;
                if (value != oldValue)
                {
                    this._SliceLabelContentSeparator = value;
                    this.OnPropertyUpdated(DataPieBaseChart.SliceLabelContentSeparatorPropertyName, oldValue, this.SliceLabelContentSeparator);
                }
            }
        }
        #endregion // SliceLabelContentSeparator Property

        #region SliceLabelContentMode Property
        private const string SliceLabelContentModePropertyName = "SliceLabelContentMode";
        /// <summary>
        /// Forwarded to AutoCalloutRadialLabelMode on the pie series, which together with the
        /// separator decides the automatic callout text.
        /// </summary>
        private RadialLabelMode _SliceLabelContentMode;

        [WidgetDefaultString("auto")]
        public RadialLabelMode SliceLabelContentMode
        {
            get
            {
                return this._SliceLabelContentMode;
            }
            set
            {
                var oldValue = this.SliceLabelContentMode;
                if (value != oldValue)
                {
                    this._SliceLabelContentMode = value;
                    this.OnPropertyUpdated(DataPieBaseChart.SliceLabelContentModePropertyName, oldValue, this.SliceLabelContentMode);
                }
            }
        }
        #endregion SliceLabelContentMode Property

        #region LegendSliceLabelContentMode Property
        private const string LegendSliceLabelContentModePropertyName = "LegendSliceLabelContentMode";
        /// <summary>
        /// Forwarded to LegendRadialLabelMode on the pie series, independently of the slice label
        /// mode.
        /// </summary>
        private RadialLabelMode _LegendSliceLabelContentMode;

        [WidgetDefaultString("auto")]
        public RadialLabelMode LegendSliceLabelContentMode
        {
            get
            {
                return this._LegendSliceLabelContentMode;
            }
            set
            {
                var oldValue = this.LegendSliceLabelContentMode;
                if (value != oldValue)
                {
                    this._LegendSliceLabelContentMode = value;
                    this.OnPropertyUpdated(DataPieBaseChart.LegendSliceLabelContentModePropertyName, oldValue, this.LegendSliceLabelContentMode);
                }
            }
        }
        #endregion LegendSliceLabelContentMode Property

        #region RadiusX Property
        private const string RadiusXPropertyName = "RadiusX";
        /// <summary>
        /// Default 2 pixels. RadiusX and RadiusY are each copied to every pie series at creation
        /// and on change, each through its own case, so setting one leaves the other as it was.
        /// </summary>
        private double _RadiusX = 2;

        /// <summary>
        /// Gets or sets the radius (in pixels) of the rounded corners of
        /// outermost points of each slice when the chart's ItemOutlineMode
        /// is set to RadialOutlines or RadialOutlinesDarkened. You can set the
        /// RadiusX without setting the RadiusY to get an elliptical curve if
        /// For perfect circles set them to the same value (for example
        /// RadiusX=3 and RadiusY=3).
        /// </summary>
        [WidgetDefaultNumber(2)]
        public double RadiusX
        {
            get
            {
                return this._RadiusX;
            }
            set
            {
                double oldValue = this._RadiusX;
                if (value != oldValue)
                {
                    this._RadiusX = value;
                    this.OnPropertyUpdated(DataPieBaseChart.RadiusXPropertyName, oldValue, this._RadiusX);
                }

            }
        }
        #endregion // RadiusX Property

        #region RadiusY Property
        private const string RadiusYPropertyName = "RadiusY";
        private double _RadiusY = 2;

        /// <summary>
        /// Gets or sets the radius (in pixels) of the rounded corners of
        /// outermost points of each slice when the chart's ItemOutlineMode
        /// is set to RadialOutlines or RadialOutlinesDarkened. You can set the
        /// RadiusX without setting the RadiusY to get an elliptical curve if
        /// For perfect circles set them to the same value (for example
        /// RadiusX=3 and RadiusY=3).
        /// </summary>
        [WidgetDefaultNumber(2)]
        public double RadiusY
        {
            get
            {
                return this._RadiusY;
            }
            set
            {
                double oldValue = this._RadiusY;
                if (value != oldValue)
                {
                    this._RadiusY = value;
                    this.OnPropertyUpdated(DataPieBaseChart.RadiusYPropertyName, oldValue, this._RadiusY);
                }

            }
        }
        #endregion // RadiusY Property

        #region SelectionThickness Property
        private const string SelectionThicknessPropertyName = "SelectionThickness";

        /// <summary>
        /// NaN by default. It is passed to the pie series unchanged, NaN included, with no fallback
        /// in this class.
        /// </summary>
        private double _SelectionThickness = double.NaN;

        /// <summary>
        /// Gets or sets the thickness of selected peripheral markers .
        /// </summary>
        [WidgetDefaultNumber(double.NaN)]
        public double SelectionThickness
        {
            get
            {
                return this._SelectionThickness;
            }
            set
            {
                double oldValue = this._SelectionThickness;
                if (value != oldValue)
                {
                    this._SelectionThickness = value;
                    this.OnPropertyUpdated(DataPieBaseChart.SelectionThicknessPropertyName, oldValue, this._SelectionThickness);
                }

            }
        }
        #endregion // SelectionThickness Property

        #region UseInsetOutlines Property
        /// <summary>
        /// Internal rather than private, so other code in the assembly can refer to this name. The
        /// value itself is forwarded to each pie series at creation and on change.
        /// </summary>
        internal const string UseInsetOutlinesPropertyName = "UseInsetOutlines";
        private bool _UseInsetOutlines = false;

        /// <summary>
        /// Gets or sets whether a series with an outline should use the stroke half-way inside or half-way
        /// outside of the polygon representing its slice(s).
        /// </summary>
        [WidgetDefaultBoolean(false)]
        public bool UseInsetOutlines
        {
            get
            {
                return this._UseInsetOutlines;
            }
            set
            {
                bool oldValue = this._UseInsetOutlines;
                if (value != oldValue)
                {
                    this._UseInsetOutlines = value;
                    this.OnPropertyUpdated(DataPieBaseChart.UseInsetOutlinesPropertyName, oldValue, this._UseInsetOutlines);
                }

            }
        }
        #endregion // UseInsetOutlines Property

        #region AngleAxisFavorLabellingScaleEnd Property
        private const string AngleAxisFavorLabellingScaleEndPropertyName = "AngleAxisFavorLabellingScaleEnd";
        private bool _AngleAxisFavorLabellingScaleEnd = true;

        [WidgetDefaultBoolean(true)]
        public bool AngleAxisFavorLabellingScaleEnd
        {
            get
            {
                return this._AngleAxisFavorLabellingScaleEnd;
            }
            set
            {
                bool oldValue = this.AngleAxisFavorLabellingScaleEnd;
                if (value != oldValue)
                {
                    this._AngleAxisFavorLabellingScaleEnd = value;
                    this.OnPropertyUpdated(DataPieBaseChart.AngleAxisFavorLabellingScaleEndPropertyName, oldValue, this.AngleAxisFavorLabellingScaleEnd);
                }
            }
        }
        #endregion AngleAxisFavorLabellingScaleEnd

        #region ValueAxisAbbreviateLargeNumbers Property
        private const string ValueAxisAbbreviateLargeNumbersPropertyName = "ValueAxisAbbreviateLargeNumbers";
        /// <summary>
        /// Default true. It is applied in InitializeValueAxis and, on change, through OnValueAxis,
        /// which casts the axis to NumericRadiusAxis.
        /// </summary>
        bool _ValueAxisAbbreviateLargeNumbers = true;

        [WidgetDefaultBoolean(true)]
        public bool ValueAxisAbbreviateLargeNumbers
        {
            get
            {
                return this._ValueAxisAbbreviateLargeNumbers;
            }
            set
            {
                bool oldValue = this.ValueAxisAbbreviateLargeNumbers;
                if (value != oldValue)
                {
                    this._ValueAxisAbbreviateLargeNumbers = value;
                    this.OnPropertyUpdated(DataPieBaseChart.ValueAxisAbbreviateLargeNumbersPropertyName, oldValue, this.ValueAxisAbbreviateLargeNumbers);
                }
            }
        }
        #endregion ValueAxisAbbreviateLargeNumbers Property

        #region MarkerCollision Property
        /// <summary>
        /// A change reruns ApplyMarkers for each data series with its index, which resets
        /// MarkerType on the radial ones through ResolveMarkerType.
        /// </summary>
        protected const string MarkerCollisionPropertyName = "MarkerCollision";
        private CollisionAvoidanceType _MarkerCollision;

        /// <summary>
        /// Gets or sets the ways to avoid markers.
        /// </summary>


        public CollisionAvoidanceType MarkerCollision
        {
            get { return this._MarkerCollision; }
            set
            {
                CollisionAvoidanceType oldValue = this._MarkerCollision;
                if (value != oldValue)
                {
                    this._MarkerCollision = value;
                    this.OnPropertyUpdated(DataPieBaseChart.MarkerCollisionPropertyName, oldValue, this._MarkerCollision);
                }

            }
        }
        #endregion // MarkerCollision Property

        #region FireMouseLeaveOnManipulationStart Property
        private const string FireMouseLeaveOnManipulationStartPropertyName = "FireMouseLeaveOnManipulationStart";
        /// <summary>
        /// Copied onto the XamDataChart in InitializeChartOverride, and after that through
        /// OnDataChart on each change.
        /// </summary>
        private bool _FireMouseLeaveOnManipulationStart;
        [WidgetDefaultBoolean(false)]
        public bool FireMouseLeaveOnManipulationStart
        {
            get
            {
                return this._FireMouseLeaveOnManipulationStart;
            }
            set
            {
                bool oldValue = this._FireMouseLeaveOnManipulationStart;
                if (value != oldValue)
                {
                    this._FireMouseLeaveOnManipulationStart = value;
                    this.OnPropertyUpdated(DataPieBaseChart.FireMouseLeaveOnManipulationStartPropertyName, oldValue, this._FireMouseLeaveOnManipulationStart);
                }

            }
        }
        #endregion // FireMouseLeaveOnManipulationStart Property

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Does no setup. The axes are created in CreateAxes and the series in CreateSeries.
        /// </summary>
        public DataPieBaseChart()
        {
        }
        #endregion //Constructor

        #region Methods

        #region ResolveShouldTruncateOnBoundaryCollisions
        /// <summary>
        /// Returns true unconditionally, for this class and for any subclass that does not override
        /// it again.
        /// </summary>
        protected override bool ResolveShouldTruncateOnBoundaryCollisions()
        {
            return true;
        }
        #endregion

        #region ForEach Functions
        /// <summary>
        /// Adapts a single-argument action to the indexed overload below and drops the index.
        /// </summary>
        protected virtual void ForEachRadialSeries(Action<RadialBase> action)
        {
            this.ForEachRadialSeries((series, index) => action(series));
        }
        
        /// <summary>
        /// Does nothing when DataChart is null. Otherwise it walks FullSeries in order and calls
        /// the action only on radial series, passing the position in FullSeries rather than a count
        /// of radial series. Example: a non-radial series at 0 and radial ones at 1 and 2 give
        /// indexes 1 and 2.
        /// </summary>
        protected virtual void ForEachRadialSeries(Action<RadialBase, int> action)
        {
            if (this.DataChart == null)
            {
                return;
            }

            for (int i = 0; i < this.DataChart.FullSeries.Count; i++)
            {
                Series series = this.DataChart.FullSeries[i];
                if (series.IsRadial)
                {
                    action((RadialBase)series, i);
                }
            }
        }

        /// <summary>
        /// Single-argument adapter for the indexed pie overload.
        /// </summary>
        protected virtual void ForEachPieSeries([Unowned] Action<RadialPieSeries> action)
        {
            this.ForEachPieSeries((series, index) => action(series));
        }
        
        /// <summary>
        /// Uses the same IsRadial filter as ForEachRadialSeries, but the direct cast requires every
        /// radial entry in FullSeries to be a RadialPieSeries. The index passed is again the
        /// position in FullSeries.
        /// </summary>
        protected virtual void ForEachPieSeries([Unowned] Action<RadialPieSeries, int> action)
        {
            if (this.DataChart == null)
            {
                return;
            }

            for (int i = 0; i < this.DataChart.FullSeries.Count; i++)
            {
                Series series = this.DataChart.FullSeries[i];
                if (series.IsRadial)
                {
                    action((RadialPieSeries)series, i);
                }
            }
        }
        #endregion ForEach Functions

        #region RepopulateSeriesFromDataAdapter
        protected override void RepopulateSeriesFromDataAdapter()
        {
            // The base rebuild runs first, so FullSeries is current before the angle axis is
            // pointed at its first entry.
            base.RepopulateSeriesFromDataAdapter();

            // A non-null LabelMemberPath wins. Otherwise an explicit AngleAxisLabel is used, and
            // only when that is null too is a label derived by GetAngleAxisLabel from the axis and
            // the adapter's data series.
            if (this.LabelMemberPath != null)
            {
                string path = this.LabelMemberPath;
                if (path != null)
                {
                    if (!path.StartsWith("{"))
                    {
                        path = "{" + path + "}";
                    }
                }
                this.AngleAxis.Label = path;
            }
            else
            {
                this.AngleAxis.Label = this.AngleAxisLabel == null ? GetAngleAxisLabel(this.AngleAxis, this.DataAdapter.DataSeries) : this.AngleAxisLabel;
            }

            // The angle axis takes the items of the first series. With no DataChart or no series,
            // its ItemsSource is set to null.
            this.AngleAxis.ItemsSource = this.DataChart != null && this.DataChart.FullSeries.Count > 0 ?
                this.DataChart.FullSeries[0].ItemsSource : null;

            // The explicit ValueMemberPath comes first. Otherwise the path comes from the first
            // series if it is a RadialPieSeries, and is null in every other case.
            if (this.ValueMemberPath != null)
            {
                this.AngleAxis.ValueMemberPath = this.ValueMemberPath;
            }
            else
            {
                var pieSeries = this.DataChart != null && this.DataChart.FullSeries.Count > 0 ?
                this.DataChart.FullSeries[0] as RadialPieSeries :
                null;

                this.AngleAxis.ValueMemberPath = pieSeries != null ?
                    pieSeries.ValueMemberPath : null;
            }
        }
        #endregion RepopulateSeriesFromDataAdapter

        #region ResolveMarkerType
        /// <summary>
        /// Maps both an empty marker configuration and a base result of None to Hidden, so None is
        /// never returned. Example: null or empty MarkerTypes gives Hidden without asking the base;
        /// with one entry configured, the base result is returned unless it is None.
        /// </summary>
        protected override MarkerType ResolveMarkerType(Series series, int index)
        {
            if (this.MarkerTypes == null || this.MarkerTypes.Count == 0)
            {
                return MarkerType.Hidden;
            }

            var markerType = base.ResolveMarkerType(series, index);

            if (markerType == MarkerType.None)
            {
                return MarkerType.Hidden;
            }
            return markerType;
        }
        #endregion // ResolveMarkerType

        #region RepopulateAxisBasedOn
        /// <summary>
        /// Overrides without calling the base, so nothing happens per data series here. Axis setup
        /// comes from CreateAxes and the Initialize*Axis overrides instead.
        /// </summary>
        protected override void RepopulateAxisBasedOn(DataSeries ds)
        {
        }
        #endregion RepopulateAxisBasedOn

        #region IsValid
        protected override bool IsValid(DataSeries ds)
        {
            if (!base.IsValid(ds))
                return false;

            return true;
        }
        #endregion IsValid

        #region ResetAxes        
        /// <summary>
        /// Reapplies only the logarithmic settings to the value axis and does not call the base
        /// implementation.
        /// </summary>
        protected override void ResetAxes()
        {
            this.ValueAxis.IsLogarithmic = this.ValueAxisIsLogarithmic;
            this.ValueAxis.LogarithmBase = this.ValueAxisLogarithmBase;
        }
        #endregion ResetAxes



        #region CreateSeries
        /// <summary>
        /// False here, which makes CreateSeries keep only the first data series. A subclass
        /// returning true keeps series after the first.
        /// </summary>
        protected virtual bool SupportsMultipleSeries { get { return false; } }
        /// <summary>
        /// Only the RadialPie type produces a series; any other resolved type gives null. When
        /// multiple series are unsupported, data series after the first (Index &gt; 0) are
        /// rejected. Example: three value columns with indexes 0, 1 and 2 yield one pie series.
        /// </summary>
        protected override Series CreateSeries(DataSeries ds, DataSeriesType resolvedSeries)
        {
            Series series = null;

            if (resolvedSeries == DataSeriesType.RadialPie)
            {
                series = this.CreatePieSeries(ds, resolvedSeries);
            }

            if (ds.Index > 0 && !SupportsMultipleSeries)
            {
                // CreatePieSeries already attached the shared axes to the rejected series, so they
                // are cleared before null is returned.
                if (series != null)
                {
                    series.ClearAxes();
                }
                return null;
            }

            return series;
        }
        #endregion CreateSeries

        #region InitializeSeries
		/// <summary>
		/// Set up annotation layer colors.
		/// </summary>
        protected override void InitializeSeries(Series series, int index)
        {
            // Base setup runs first. The extra work applies only to annotation layers that the
            // proxy reports as callout layers.
            base.InitializeSeries(series, index);
            if (this.IsAnnotationLayer(series) && this.AnnotationLayerProxy.IsCalloutLayer(series))
            {
                if (this.LightSliceLabelColor != null)
                {
                    this.AnnotationLayerProxy.SetCalloutLightColor(series, this.LightSliceLabelColor);
                }

                if (this.DarkSliceLabelColor != null)
                {
                    this.AnnotationLayerProxy.SetCalloutDarkColor(series, this.DarkSliceLabelColor);
                }
                // Automatic defers to the chart-wide CalloutCollisionMode, and any other value
                // overrides it. Example: at the default RadialOutsideEnd, the callout layer gets
                // RadialOutsideEnd whatever CalloutCollisionMode says.
                var calloutCollisionMode = this.CalloutCollisionMode;
                if (this.SliceLabelPositionMode != CalloutCollisionMode.Automatic)
                {
                    calloutCollisionMode = this.SliceLabelPositionMode;
                }

                this.AnnotationLayerProxy.SetCollisionMode(series, calloutCollisionMode);
            }
        }
        #endregion InitializeSeries

        #region CreatePieSeries
        /// <summary>
        /// Builds a RadialPieSeries and copies every pie-related chart setting into it, so a new
        /// series starts in step with the chart. OnPropertyUpdated mirrors these assignments for
        /// series that already exist, so a new setting needs an entry in both places.
        /// </summary>
        private Series CreatePieSeries(DataSeries ds, DataSeriesType resolvedSeries)
        {
            RadialPieSeries pieSeries = null;

            if (resolvedSeries == DataSeriesType.RadialPie)
            {
                pieSeries = new RadialPieSeries();
            }
            else
            {
                pieSeries = new RadialPieSeries();
            }

            if (this.ValueMemberPath != null)
            {
                pieSeries.ValueMemberPath = this.ValueMemberPath;
            }
            else
            {
                // Falls back to the member path the data series offers for the Value intent.
                pieSeries.ValueMemberPath = ds.GetMemberPathFor(DataSeriesIntent.Value);
            }

            // When null, the series keeps its own default legend path.
            if (this.LegendLabelMemberPath != null)
            {
                pieSeries.LegendLabelMemberPath = this.LegendLabelMemberPath;
            }

            pieSeries.LegendEmptyValuesMode = this.LegendEmptyValuesMode;
            // Every series gets the chart's two shared axes. This is why CreateSeries clears them
            // on a series it rejects.
            pieSeries.AngleAxis = this.AngleAxis;
            pieSeries.ValueAxis = this.ValueAxis;

            // Per-item colors and category-normalized values are switched on for every pie series,
            // with no chart setting that controls them.
            pieSeries.UseItemWiseColors = true;
            pieSeries.UseCategoryNormalizedValues = true;
            // The four format pairs map onto the series' proportional label properties: plain,
            // others, legend and others-legend, each as a format plus its specifier array.
            pieSeries.ProportionalRadialLabelFormat = this.SliceLabelFormat;
            pieSeries.ProportionalRadialLabelFormatSpecifiers = this.SliceLabelFormatSpecifiers;
            pieSeries.OthersProportionalRadialLabelFormat = this.OthersSliceLabelFormat;
            pieSeries.OthersProportionalRadialLabelFormatSpecifiers = this.OthersSliceLabelFormatSpecifiers;
            pieSeries.LegendProportionalRadialLabelFormat = this.LegendSliceLabelFormat;
            pieSeries.LegendProportionalRadialLabelFormatSpecifiers = this.LegendSliceLabelFormatSpecifiers;
            pieSeries.OthersLegendProportionalRadialLabelFormat = this.LegendOthersSliceLabelFormat;
            pieSeries.OthersLegendProportionalRadialLabelFormatSpecifiers = this.LegendOthersSliceLabelFormatSpecifiers;
            pieSeries.OthersCategoryBrush = this.OthersCategoryBrush;
            pieSeries.OthersCategoryOutline = this.OthersCategoryOutline;
            pieSeries.AutoCalloutRadialLabelMode = this.SliceLabelContentMode;
            pieSeries.LegendRadialLabelMode = this.LegendSliceLabelContentMode;
            pieSeries.AutoCalloutLabelValueSeparator = this.SliceLabelContentSeparator;
            pieSeries.RadiusX = this.RadiusX;
            pieSeries.RadiusY = this.RadiusY;
            pieSeries.SelectionThickness = this.SelectionThickness;
            pieSeries.UseInsetOutlines = this.UseInsetOutlines;
            return pieSeries;
        }
        #endregion CreatePieSeries

        #region GetAngleAxis
        protected override Axis GetAngleAxis()
        {
            return this.AngleAxis;
        }
        #endregion GetAngleAxis

        #region GetValueAxis
        protected override Axis GetValueAxis()
        {
            return this.ValueAxis;
        }
        #endregion GetValueAxis

        #region CreateAxes
        /// <summary>
        /// Creates a new pair of axes, names them and subscribes this chart to their
        /// PropertyChanged events. Both axes get fresh AxisLabelSettings if none are present, so
        /// LabelSettings is non-null afterwards.
        /// </summary>
        protected override void CreateAxes()
        {
            this.AngleAxis = new ProportionalCategoryAngleAxis();
            this.AngleAxis.Name = "angleAxis";
            // The relay handlers further down depend on this subscription to announce the axes'
            // computed ranges.
            this.AngleAxis.PropertyChanged += this.OnAngleAxisPropertyChanged;
            this.AngleAxis.Gap = 0;

            this.ValueAxis = new NumericRadiusAxis();
            this.ValueAxis.Name = "valueAxis";
            this.ValueAxis.PropertyChanged += this.OnValueAxisPropertyChanged;

            if (this.AngleAxis.LabelSettings == null)
            {
                this.AngleAxis.LabelSettings = new AxisLabelSettings();
            }

            if (this.ValueAxis.LabelSettings == null)
            {
                this.ValueAxis.LabelSettings = new AxisLabelSettings();
            }
        }
        #endregion CreateAxes

        #region OnAxisPropertyChanged
        [Unowned]
        protected virtual void OnAngleAxisPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays the axis's computed range changes under chart-level names and ignores every
            // other property name.
            string propertyName = e.PropertyName;
            switch (propertyName)
            {
                case "ActualMinimumValue":
                    this.RaisePropertyChanged("AngleAxisActualMinimum");
                    break;

                case "ActualMaximumValue":
                    this.RaisePropertyChanged("AngleAxisActualMaximum");
                    break;
            }
        }

        [Unowned]
        protected virtual void OnValueAxisPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // ValueAxisActualMinimum and ValueAxisActualMaximum have no backing field, so this
            // relay is the only change notification this class raises for them.
            string propertyName = e.PropertyName;
            switch (propertyName)
            {
                case "ActualMinimumValue":
                    this.RaisePropertyChanged("ValueAxisActualMinimum");
                    break;

                case "ActualMaximumValue":
                    this.RaisePropertyChanged("ValueAxisActualMaximum");
                    break;
            }
        }
        #endregion OnAxisPropertyChanged

        #region ApplyMarkers
        /// <summary>
        /// Replaces the base behaviour without calling it. Non-radial series are left alone, and
        /// radial ones get their type from ResolveMarkerType, which never yields None.
        /// </summary>
        protected override void ApplyMarkers(Series series, int index)
        {
            
            var radialSeries = series as RadialBase;
            if(radialSeries != null)
            { 
                radialSeries.MarkerType = this.ResolveMarkerType(series, index);
            }
        }
        #endregion ApplyMarkers

        #region InitializeValueAxis
        protected override void InitializeValueAxis(Axis valueAxis)
        {
            // The casts that follow assume the axis passed in is a NumericRadiusAxis, as the one
            // from CreateAxes is.
            base.InitializeValueAxis(valueAxis);
            ((NumericRadiusAxis)valueAxis).AbbreviateLargeNumbers = this.ValueAxisAbbreviateLargeNumbers;
            ((NumericRadiusAxis)valueAxis).FavorLabellingScaleEnd = this.ValueAxisFavorLabellingScaleEnd;
            ((NumericRadiusAxis)valueAxis).InnerRadiusExtentScale = this.InnerExtent;


            // RadiusExtent NaN falls back to 0.65, the same fallback the change handler uses.
            if (!double.IsNaN(this.RadiusExtent))
            {
                ((NumericRadiusAxis)valueAxis).RadiusExtentScale = this.RadiusExtent;
            }
            else
            {
                ((NumericRadiusAxis)valueAxis).RadiusExtentScale = 0.65;
            }
        }
        #endregion InitializeValueAxis

        #region InitializeAngleAxis
        protected override void InitializeAngleAxis(Axis angleAxis)
        {
            base.InitializeAngleAxis(angleAxis);
            // Axes that are not piecewise get only the base setup. For piecewise ones, the casts
            // below treat the axis as a ProportionalCategoryAngleAxis.
            if (!angleAxis.IsPiecewise)
            {
                return;
            }

            ((ProportionalCategoryAngleAxis)angleAxis).OthersCategoryText = this.OthersCategoryText;
            ((ProportionalCategoryAngleAxis)angleAxis).OthersCategoryType = this.OthersCategoryType;
            ((ProportionalCategoryAngleAxis)angleAxis).OthersCategoryThreshold = this.OthersCategoryThreshold;
            // NaN leaves the axis offset as it is here.
            if (!Double.IsNaN(this.StartAngle))
            {
                ((ProportionalCategoryAngleAxis)angleAxis).StartAngleOffset = this.StartAngle;
            }
            // Auto leaves IsInverted as the base setup left it.
            if (this.SweepDirection != PieChartSweepDirection.Auto)
            {
                if (this.SweepDirection == PieChartSweepDirection.Clockwise)
                {
                    ((ProportionalCategoryAngleAxis)angleAxis).IsInverted = false;
                }
                else
                {
                    ((ProportionalCategoryAngleAxis)angleAxis).IsInverted = true;
                }
            }
        }
        #endregion InitializeAngleAxis

        #region oninitilalizeChart
        protected override void InitializeChartOverride(XamDataChart dataChart)
        {
            // Copies the manipulation flag onto the chart after the base setup.
            base.InitializeChartOverride(dataChart);
            dataChart.FireMouseLeaveOnManipulationStart = this.FireMouseLeaveOnManipulationStart;
        }
        #endregion CreateSeries

        #region OnPropertyUpdated
        protected override void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
        {
            // The base handler runs first. The switch then reads the stored value back through its
            // property and forwards it to the existing axes, series or layers. Settings that live
            // on a shared axis are written to that one axis; series-level settings loop over the
            // pie series.
            base.OnPropertyUpdated(propertyName, oldValue, newValue);

            switch (propertyName)
            {
                case SliceLabelPositionModePropertyName:
                    // Passes the value as it is to each callout layer that ForEachAnnotationLayer
                    // finds.
                    this.ForEachAnnotationLayer(s =>
                    {
                        if (s.IsAnnotationCalloutLayer)
                        {
                            this.AnnotationLayerProxy.SetCollisionMode(s, this.SliceLabelPositionMode);
                        }
                    });
                    break;
                case SliceLabelContentSeparatorPropertyName:
                    // The series cases go through ForEachPieSeries, so they do nothing before
                    // DataChart exists and reach only radial series in FullSeries.
                    this.ForEachPieSeries(s => s.AutoCalloutLabelValueSeparator = this.SliceLabelContentSeparator);
                    break;
                case SliceLabelContentModePropertyName:
                    this.ForEachPieSeries(s => s.AutoCalloutRadialLabelMode = this.SliceLabelContentMode);
                    break;
                case LegendSliceLabelContentModePropertyName:
                    this.ForEachPieSeries(s => s.LegendRadialLabelMode = this.LegendSliceLabelContentMode);
                    break;
                case SliceLabelFormatPropertyName:
                    this.ForEachPieSeries(s => s.ProportionalRadialLabelFormat = this.SliceLabelFormat);
                    break;
                case SliceLabelFormatSpecifiersPropertyName:
                    this.ForEachPieSeries(s => s.ProportionalRadialLabelFormatSpecifiers = this.SliceLabelFormatSpecifiers);
                    break;
                case OthersSliceLabelFormatPropertyName:
                    this.ForEachPieSeries(s => s.OthersProportionalRadialLabelFormat = this.OthersSliceLabelFormat);
                    break;
                case OthersSliceLabelFormatSpecifiersPropertyName:
                    this.ForEachPieSeries(s => s.OthersProportionalRadialLabelFormatSpecifiers = this.OthersSliceLabelFormatSpecifiers);
                    break;
                case LegendSliceLabelFormatPropertyName:
                    this.ForEachPieSeries(s => s.LegendProportionalRadialLabelFormat = this.LegendSliceLabelFormat);
                    break;
                case LegendSliceLabelFormatSpecifiersPropertyName:
                    this.ForEachPieSeries(s => s.LegendProportionalRadialLabelFormatSpecifiers = this.LegendSliceLabelFormatSpecifiers);
                    break;
                case LegendOthersSliceLabelFormatPropertyName:
                    this.ForEachPieSeries(s => s.OthersLegendProportionalRadialLabelFormat = this.LegendOthersSliceLabelFormat);
                    break;
                case LegendOthersSliceLabelFormatSpecifiersPropertyName:
                    this.ForEachPieSeries(s => s.OthersLegendProportionalRadialLabelFormatSpecifiers = this.LegendOthersSliceLabelFormatSpecifiers);
                    break;
                case RadiusXPropertyName:
                    this.ForEachPieSeries(s => s.RadiusX = this.RadiusX);
                    break;
                case RadiusYPropertyName:
                    this.ForEachPieSeries(s => s.RadiusY = this.RadiusY);
                    break;
                case SelectionThicknessPropertyName:
                    this.ForEachPieSeries(s => s.SelectionThickness = this.SelectionThickness);
                    break;
                case UseInsetOutlinesPropertyName:
                    this.ForEachPieSeries((s) => s.UseInsetOutlines = this.UseInsetOutlines);
                    break;
                case SweepDirectionPropertyName:
                    // Uses the same mapping as InitializeAngleAxis, except that Auto restores
                    // AngleAxisInverted.
                    if (this.AngleAxis != null)
                    {
                        if (this.SweepDirection != PieChartSweepDirection.Auto)
                        {
                            if (this.SweepDirection == PieChartSweepDirection.Clockwise)
                            {
                                this.AngleAxis.IsInverted = false;
                            }
                            else
                            {
                                this.AngleAxis.IsInverted = true;
                            }
                        }
                        else
                        {
                            this.AngleAxis.IsInverted = this.AngleAxisInverted;
                        }
                    }
                    break;
                case StartAnglePropertyName:
                    if (this.AngleAxis != null)
                    {
                        // NaN resets the offset to 0 here.
                        this.AngleAxis.StartAngleOffset = double.IsNaN(this.StartAngle) ? 0 : this.StartAngle;
                    }
                    break;
                case RadiusExtentPropertyName:
                    if (this.ValueAxis != null)
                    {
                        // Uses the same 0.65 fallback for NaN as InitializeValueAxis.
                        this.ValueAxis.RadiusExtentScale = double.IsNaN(this.RadiusExtent) ? 0.65 : this.RadiusExtent;

                    }
                    break;
                case OthersCategoryTextPropertyName:
                    if (this.AngleAxis != null)
                    {
                        this.AngleAxis.OthersCategoryText = this.OthersCategoryText;
                    }
                    break;
                case OthersCategoryTypePropertyName:
                    if (this.AngleAxis != null)
                    {
                        this.AngleAxis.OthersCategoryType = this.OthersCategoryType;
                    }
                    break;
                case OthersCategoryThresholdPropertyName:
                    if (this.AngleAxis != null)
                    {
                        this.AngleAxis.OthersCategoryThreshold = this.OthersCategoryThreshold;
                    }
                    break;
                case OthersCategoryBrushPropertyName:
                    this.ForEachPieSeries(s => s.OthersCategoryBrush = this.OthersCategoryBrush);
                    break;
                case OthersCategoryOutlinePropertyName:
                    {
                        this.ForEachPieSeries(s => s.OthersCategoryOutline = this.OthersCategoryOutline);
                    }
                    break;
                case InnerExtentPropertyName:
                    if (this.ValueAxis != null)
                    {
                        this.ValueAxis.InnerRadiusExtentScale = this.InnerExtent;
                    }
                    break;
                case LightSliceLabelColorPropertyName:
                    // Writes the brush, null included, to each annotation callout layer that
                    // ForAllSeries finds.
                    this.ForAllSeries(s =>
                    {
                        if (s.IsAnnotationCalloutLayer)
                        {
                            this.AnnotationLayerProxy.SetCalloutLightColor(s, this.LightSliceLabelColor);
                        }
                    });
                    break;
                case DarkSliceLabelColorPropertyName:
                    this.ForAllSeries(s =>
                    {
                        if (s.IsAnnotationCalloutLayer)
                        {
                            this.AnnotationLayerProxy.SetCalloutDarkColor(s, this.DarkSliceLabelColor);
                        }
                    });
                    break;
                case ValueMemberPathPropertyName:
                    // A non-null path goes to every AnchoredRadialSeries and to the angle axis.
                    // Clearing it queues a refresh instead of writing null.
                    if (newValue != null)
                    {
                        this.ForEachDataSeries(s =>
                        {
                            if (s is AnchoredRadialSeries)
                            {
                                ((AnchoredRadialSeries)s).ValueMemberPath = this.ValueMemberPath;
                            }
                        });
                        this.AngleAxis.ValueMemberPath = this.ValueMemberPath;
                    }
                    else
                    {
                        this.QueueRefresh();
                    }
                    break;
                case LabelMemberPathPropertyName:
                    // Applies the same brace wrapping as RepopulateSeriesFromDataAdapter before
                    // setting AngleAxis.Label. A null path queues a refresh instead of clearing
                    // the label directly.
                    if (newValue != null)
                    {
                        string path = this.LabelMemberPath;
                        if (path != null)
                        {
                            if (!path.StartsWith("{"))
                            {
                                path = "{" + path + "}";
                            }
                        }
                        this.AngleAxis.Label = path;
                    }
                    else
                    {
                        this.QueueRefresh();
                    }
                    break;
                case LegendLabelMemberPathPropertyName:
                    // Only RadialPieSeries receive a non-null legend path; a null path queues a
                    // refresh.
                    if (newValue != null)
                    {
                        this.ForEachDataSeries(s =>
                        {
                            if (s is RadialPieSeries)
                            {
                                ((RadialPieSeries)s).LegendLabelMemberPath = this.LegendLabelMemberPath;
                            }
                        });
                    }
                    else
                    {
                        this.QueueRefresh();
                    }
                    break;
                // The axis cases from here on write to AngleAxis or ValueAxis without a null
                // check, so they rely on CreateAxes having run.
                case AngleAxisIntervalPropertyName:
                    this.AngleAxis.Interval = this.AngleAxisInterval;
                    break;
                case ValueAxisIntervalPropertyName:
                    this.ValueAxis.Interval = this.ValueAxisInterval;
                    break;
                case ValueAxisFavorLabellingScaleEndPropertyName:
                    this.ValueAxis.FavorLabellingScaleEnd = this.ValueAxisFavorLabellingScaleEnd;
                    break;
                case ValueAxisAutoRangeBufferModePropertyName:
                    this.ValueAxis.AutoRangeBufferMode = this.ValueAxisAutoRangeBufferMode;
                    break;
                case AngleAxisMinorIntervalPropertyName:
                    this.AngleAxis.MinorInterval = this.AngleAxisMinorInterval;
                    break;
                case ValueAxisMinorIntervalPropertyName:
                    this.ValueAxis.MinorInterval = this.ValueAxisMinorInterval;
                    break;
                case ValueAxisIsLogarithmicPropertyName:
                    this.ValueAxis.IsLogarithmic = this.ValueAxisIsLogarithmic;
                    break;
                case ValueAxisLogarithmBasePropertyName:
                    this.ValueAxis.LogarithmBase = this.ValueAxisLogarithmBase;
                    break;
                case ValueAxisMinimumValuePropertyName:
                    this.ValueAxis.MinimumValue = this.ValueAxisMinimumValue;
                    break;
                case ValueAxisMaximumValuePropertyName:
                    this.ValueAxis.MaximumValue = this.ValueAxisMaximumValue;
                    break;
                case MarkerCollisionPropertyName:
                    // Reapplies markers to every data series, passing each one's index.
                    this.ForEachDataSeries((series, i) => this.ApplyMarkers(series, i));
                    break;
                case ValueAxisAbbreviateLargeNumbersPropertyName:
                    // OnValueAxis hands over the value axis as an Axis, which is why the cast is
                    // needed.
                    this.OnValueAxis(a =>
                    {
                        ((NumericRadiusAxis)a).AbbreviateLargeNumbers = this.ValueAxisAbbreviateLargeNumbers;
                    });
                    break;
                case FireMouseLeaveOnManipulationStartPropertyName:
                    // OnDataChart applies the flag to the chart.
                    this.OnDataChart(d => d.FireMouseLeaveOnManipulationStart = this.FireMouseLeaveOnManipulationStart);
                    break;
            }
        }
        #endregion OnPropertyUpdated
        

        #region Methods

        #endregion //Methods

        #endregion Methods

        #region Interface Implementations

        #endregion Interface Implementations

        #region Properties
        #endregion Properties
		
		#region Private/Internal
		#region Fields

		/// <summary>
		/// _AngleAxis for the <seealso cref="AngleAxis"/> property.
		/// </summary>
        [TSSuppressSynthesizedInitializer]
		private ProportionalCategoryAngleAxis _AngleAxis;
		/// <summary>
		/// _ValueAxis for the <seealso cref="ValueAxis"/> property.
		/// </summary>
        [TSSuppressSynthesizedInitializer]
		private NumericRadiusAxis _ValueAxis;
		/// <summary>
		/// _SliceLabelFormat for the <seealso cref="SliceLabelFormat"/> property.
		/// </summary>
		private string _SliceLabelFormat;
		/// <summary>
		/// _SliceLabelFormatSpecifiers for the <seealso cref="SliceLabelFormatSpecifiers"/> property.
		/// </summary>
		private object[] _SliceLabelFormatSpecifiers;
		/// <summary>
		/// _LegendSliceLabelFormat for the <seealso cref="LegendSliceLabelFormat"/> property.
		/// </summary>
		private string _LegendSliceLabelFormat;
		/// <summary>
		/// _LegendSliceLabelFormatSpecifiers for the <seealso cref="LegendSliceLabelFormatSpecifiers"/> property.
		/// </summary>
		private object[] _LegendSliceLabelFormatSpecifiers;
		/// <summary>
		/// _OthersSliceLabelFormat for the <seealso cref="OthersSliceLabelFormat"/> property.
		/// </summary>
		private string _OthersSliceLabelFormat;
		/// <summary>
		/// _OthersSliceLabelFormatSpecifiers for the <seealso cref="OthersSliceLabelFormatSpecifiers"/> property.
		/// </summary>
		private object[] _OthersSliceLabelFormatSpecifiers;
		/// <summary>
		/// _LegendOthersSliceLabelFormat for the <seealso cref="LegendOthersSliceLabelFormat"/> property.
		/// </summary>
		private string _LegendOthersSliceLabelFormat;
		/// <summary>
		/// _LegendOthersSliceLabelFormatSpecifiers for the <seealso cref="LegendOthersSliceLabelFormatSpecifiers"/> property.
		/// </summary>
		private object[] _LegendOthersSliceLabelFormatSpecifiers;
		/// <summary>
		/// _InnerExtent for the <seealso cref="InnerExtent"/> property.
		/// </summary>
		private double _InnerExtent;
		/// <summary>
		/// _SweepDirection for the <seealso cref="SweepDirection"/> property.
		/// </summary>
		private PieChartSweepDirection _SweepDirection;
		#endregion		
		#endregion
	}
}
