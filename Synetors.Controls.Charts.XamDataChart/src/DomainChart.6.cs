/*
 * Holds the configuration surface of an abstract chart as a set of properties covering series
 * drawing, markers, trend lines, highlighting and its dismiss delays, plot-area margins, tooltips,
 * crosshairs and their axis annotations, final-value annotations and callouts. Almost every
 * property follows one pattern: the setter reads the current value, returns if the new value
 * compares equal, otherwise writes the backing field and calls OnPropertyUpdated with the
 * property-name constant, the old value and the value now stored. Only changes therefore reach
 * OnPropertyUpdated. PlotAreaMargin stores its value before comparing.
 * ResolveComputedPlotAreaMarginMode is the one overridable hook for reading a stored mode.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Synetors.Collections;

namespace Synetors.Controls.Charts
{
	internal abstract partial class DomainChart : System.Runtime.CompilerServices.IWidgetInternalObject, 
		INotifyPropertyChanged,
		IDataLegendTarget,
		Synetors.Controls.Toolbar.IToolbarTarget,
		IDomainChartLike
	{
		#region Members

		/// <summary>
		/// The equality guard lets a redundant assignment pass silently, so setting the same enum
		/// member twice calls OnPropertyUpdated only once.
		/// </summary>
		[WidgetDefaultString("linearInterpolate")]
		public UnknownValuePlotting UnknownValuePlotting {
			get
			{
				return this._UnknownValuePlotting;
			}
			set
			{
				// The old value is taken through the getter rather than the field; for this
				// non-virtual property both read the same backing field.
				UnknownValuePlotting oldValue = this.UnknownValuePlotting;
				if (value != oldValue)
				{
					this._UnknownValuePlotting = value;
					// The new value is re-read through the getter after the write, so it is the
					// value just stored in the field.
					this.OnPropertyUpdated(UnknownValuePlottingPropertyName, oldValue, this.UnknownValuePlotting);
				}
			}

		}

		/// <summary>
		/// Resolution is virtual, which matters for the setter below: both the compared old value
		/// and the reported new value come through the getter, so an override of the getter changes
		/// what is compared and what OnPropertyUpdated receives.
		/// </summary>
		[TreatAsDP()]
		[WidgetDefaultNumber(unchecked(double.NaN))]
		public virtual double Resolution
		{

			get
			{
				return _Resolution;
			}


			set
			{
				double oldValue = Resolution;
				// NaN never compares equal to itself, so assigning NaN while the stored value is
				// already NaN still passes this check and raises an update; assigning 2.0 over 2.0
				// does not.
				if (value != oldValue)
				{
					this._Resolution = value;
					this.OnPropertyUpdated(ResolutionPropertyName, oldValue, Resolution);
				}
			}

		}

		/// <summary>
		/// Same change-only pattern as Resolution, but not virtual, so the getter always returns
		/// the backing field directly; the declared default is NaN, and the NaN rule above applies
		/// here too.
		/// </summary>
		[TreatAsDP()]
		[WidgetDefaultNumber(unchecked(double.NaN))]
		public double Thickness
		{

			get
			{
				return _Thickness;
			}


			set
			{
				double oldValue = Thickness;
				if (value != oldValue)
				{
					this._Thickness = value;
					this.OnPropertyUpdated(ThicknessPropertyName, oldValue, Thickness);
				}
			}

		}

		/// <summary>
		/// Stores the outline mode for series; no value is rejected, so any member of the enum is
		/// written and reported when it differs.
		/// </summary>
		[WidgetDefaultString("auto")]
		public SeriesOutlineMode OutlineMode
		{

			get
			{
				return _OutlineMode;
			}


			set
			{
				SeriesOutlineMode oldValue = OutlineMode;
				if (value != oldValue)
				{
					this._OutlineMode = value;
					this.OnPropertyUpdated(OutlineModePropertyName, oldValue, OutlineMode);
				}
			}

		}

		/// <summary>
		/// The property shares its name with its type, and the setter spells the type out in full
		/// when declaring the local old value.
		/// </summary>
		[WidgetDefaultString("auto")]
		public Synetors.Controls.Charts.MarkerOutlineMode MarkerOutlineMode
		{
			get
			{
				return this._MarkerOutlineMode;
			}

			set
			{
				Synetors.Controls.Charts.MarkerOutlineMode oldValue = this.MarkerOutlineMode;
				if (value != oldValue)
				{
					this._MarkerOutlineMode = value;
					this.OnPropertyUpdated(MarkerOutlineModePropertyName, oldValue, this.MarkerOutlineMode);
				}
			}

		}

		[WidgetDefaultString("auto")]
		public MarkerFillMode MarkerFillMode
		{
			get
			{
				return this._MarkerFillMode;
			}

			set
			{
				MarkerFillMode oldValue = this.MarkerFillMode;
				if (value != oldValue)
				{
					this._MarkerFillMode = value;
					this.OnPropertyUpdated(MarkerFillModePropertyName, oldValue, this.MarkerFillMode);
				}
			}

		}

		/// <summary>
		/// The opacity is stored as given with no clamping, so values outside 0 to 1 are kept; with
		/// the NaN default, assigning NaN again still reports a change.
		/// </summary>
		[WidgetDefaultNumber(unchecked(double.NaN))]
		public double MarkerFillOpacity
		{
			get
			{
				return this._MarkerFillOpacity;
			}

			set
			{
				double oldValue = this.MarkerFillOpacity;
				if (value != oldValue)
				{
					this._MarkerFillOpacity = value;
					this.OnPropertyUpdated(MarkerFillOpacityPropertyName, oldValue, this.MarkerFillOpacity);
				}
			}

		}

		/// <summary>
		/// Like the other double settings here, a negative or NaN marker thickness is accepted and
		/// reported unchanged.
		/// </summary>
		[WidgetDefaultNumber(unchecked(double.NaN))]
		public double MarkerThickness
		{
			get
			{
				return this._MarkerThickness;
			}

			set
			{
				double oldValue = this.MarkerThickness;
				if (value != oldValue)
				{
					this._MarkerThickness = value;
					this.OnPropertyUpdated(MarkerThicknessPropertyName, oldValue, this.MarkerThickness);
				}
			}

		}

		/// <summary>
		/// Defaults to circle per its attribute; the setter only reports a change when a different
		/// enum member is assigned.
		/// </summary>
		[WidgetDefaultString("circle")]
		public MarkerAutomaticBehavior MarkerAutomaticBehavior
		{
			get
			{
				return this._MarkerAutomaticBehavior;
			}

			set
			{
				MarkerAutomaticBehavior oldValue = this.MarkerAutomaticBehavior;
				if (value != oldValue)
				{
					this._MarkerAutomaticBehavior = value;
					this.OnPropertyUpdated(MarkerAutomaticBehaviorPropertyName, oldValue, this.MarkerAutomaticBehavior);
				}
			}

		}

		/// <summary>
		/// The setter tracks the collection object itself; adding or removing brushes inside the
		/// same collection does not pass through here, so only assigning a different collection
		/// reaches OnPropertyUpdated.
		/// </summary>
		[WFSuppressWidgetMember()]
		[XamWrapperCreateDefaultValue()]
		public Synetors.BrushCollection MarkerBrushes
		{
			get
			{
				return this._MarkerBrushes;
			}

			set
			{
				Synetors.BrushCollection oldValue = this.MarkerBrushes;
				if (value != oldValue)
				{
					this._MarkerBrushes = value;
					this.OnPropertyUpdated(MarkerBrushesPropertyName, oldValue, this.MarkerBrushes);
				}
			}

		}

		[WFSuppressWidgetMember()]
		[XamWrapperCreateDefaultValue()]
		public Synetors.BrushCollection MarkerOutlines
		{
			get
			{
				return this._MarkerOutlines;
			}

			set
			{
				Synetors.BrushCollection oldValue = this.MarkerOutlines;
				// Unlike the neighbouring collection setters, this one compares with
				// object.Equals, which treats two nulls as equal and otherwise defers to the
				// collection's Equals method, so two collections that report themselves equal
				// produce no update.
				if (!object.Equals(value, oldValue))
				{
					this._MarkerOutlines = value;
					this.OnPropertyUpdated(MarkerOutlinesPropertyName, oldValue, this.MarkerOutlines);
				}
			}

		}

		/// <summary>
		/// The cap is an int with a declared default of 400; nothing checks the range, so zero or a
		/// negative count is stored and reported as given.
		/// </summary>
		[WidgetDefaultNumber(400)]
		public int MarkerMaxCount
		{
			get
			{
				return this._MarkerMaxCount;
			}

			set
			{
				// The old value is read from the field rather than the getter; for this plain
				// property the result is the same.
				int oldValue = _MarkerMaxCount;
				if (value != oldValue)
				{
					this._MarkerMaxCount = value;
					this.OnPropertyUpdated(MarkerMaxCountPropertyName, oldValue, _MarkerMaxCount);
				}
			}

		}

		/// <summary>
		/// Assigning a different collection instance is what triggers the update; changes made
		/// inside the current collection are not seen by this setter.
		/// </summary>
		[WFSuppressWidgetMember()]
		[JsonAPITreatAsCollection()]
		public Synetors.Controls.Charts.MarkerTypeCollection MarkerTypes {
			get {
				return this._MarkerTypes;
			}
			set {
				Synetors.Controls.Charts.MarkerTypeCollection oldValue = this.MarkerTypes;
				if (value != oldValue) {
					this._MarkerTypes = value;
					this.OnPropertyUpdated(MarkerTypesPropertyName, oldValue, this.MarkerTypes);
				}
			}
		}

		/// <summary>
		/// As with marker fill opacity, no range check or clamping is applied before the value is
		/// stored.
		/// </summary>
		[WidgetDefaultNumber(unchecked(double.NaN))]
		public double AreaFillOpacity {
			get {
				return this._AreaFillOpacity;
			}
			set {
				double oldValue = this.AreaFillOpacity;
				if (value != oldValue) {
					this._AreaFillOpacity = value;
					this.OnPropertyUpdated(AreaFillOpacityPropertyName, oldValue, this.AreaFillOpacity);
				}
			}
		}

		/// <summary>
		/// Both the old value and the reported new value are read straight from the backing field.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool AnimateSeriesWhenAxisRangeChanges {
			get {
				return this._AnimateSeriesWhenAxisRangeChanges;
			}
			set {
				bool oldValue = this._AnimateSeriesWhenAxisRangeChanges;
				if (value != oldValue) {
					this._AnimateSeriesWhenAxisRangeChanges = value;
					this.OnPropertyUpdated(AnimateSeriesWhenAxisRangeChangesPropertyName, oldValue, this._AnimateSeriesWhenAxisRangeChanges);
				}
			}
		}


		/// <summary>
		/// Declared default is none; the setter writes and reports only when a different trend line
		/// type is assigned.
		/// </summary>
		[WidgetDefaultString("none")]
		public TrendLineType TrendLineType {
			get {
				return _TrendLineType;
			}
			set {
				TrendLineType oldValue = this.TrendLineType;
				if (value != oldValue) {
					this._TrendLineType = value;
					this.OnPropertyUpdated(TrendLineTypePropertyName, oldValue, this.TrendLineType);
				}
			}
		}

		/// <summary>
		/// Holds the brushes for trend lines as a collection object; only replacing the whole
		/// collection goes through this setter.
		/// </summary>
		[XamWrapperCreateDefaultValue()]
		[WFSuppressWidgetMember()]
		public Synetors.BrushCollection TrendLineBrushes {
			get {
				return this._TrendLineBrushes;
			}
			set {
				Synetors.BrushCollection oldValue = this.TrendLineBrushes;
				if (value != oldValue) {
					this._TrendLineBrushes = value;
					this.OnPropertyUpdated(TrendLineBrushesPropertyName, oldValue, this.TrendLineBrushes);
				}
			}
		}

		/// <summary>
		/// Declared default is 1.5; zero, negative or NaN thicknesses are accepted without checks.
		/// </summary>
		[TreatAsDP()]
		[WidgetDefaultNumber(1.5d)]
		public double TrendLineThickness {
			get {
				return this._TrendLineThickness;
			}
			set {
				double oldValue = this.TrendLineThickness;
				if (value != oldValue) {
					this._TrendLineThickness = value;
					this.OnPropertyUpdated(TrendLineThicknessPropertyName, oldValue, this.TrendLineThickness);
				}
			}
		}

		[WFSuppressWidgetMember()]
		[JsonAPITreatAsCollection()]
		public Synetors.Controls.Charts.TrendLineTypeCollection TrendLineTypes {
			get {
				return this._TrendLineTypes;
			}
			set {
				// The comparison uses the field, so the collection currently held is compared by
				// the != operator with the incoming one.
				Synetors.Controls.Charts.TrendLineTypeCollection oldValue = _TrendLineTypes;
				if (value != oldValue) {
					this._TrendLineTypes = value;
					this.OnPropertyUpdated(TrendLineTypesPropertyName, oldValue, this._TrendLineTypes);
				}
			}
		}

		/// <summary>
		/// Although this property is virtual, the setter reads and reports the backing field
		/// directly, so an override of the getter does not affect what is compared or what
		/// OnPropertyUpdated receives.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public virtual bool TrendLineLayerUseLegend {
			get {
				return this._TrendLineLayerUseLegend;
			}
			set {
				bool oldValue = this._TrendLineLayerUseLegend;
				if (value != oldValue) {
					this._TrendLineLayerUseLegend = value;
					this.OnPropertyUpdated(TrendLineLayerUseLegendPropertyName, oldValue, this._TrendLineLayerUseLegend);
				}
			}
		}
            
        /// <summary>
        /// Plain boolean with a false default; toggling it to the same value raises nothing.
        /// </summary>
        [WidgetDefaultBoolean(false)]
        public bool AlignsGridLinesToPixels
        {
            get
            {
                return _AlignsGridLinesToPixels;
            }
            set
            {
                bool oldValue = AlignsGridLinesToPixels;
                if (value != oldValue)
                {
                    this._AlignsGridLinesToPixels = value;
                    this.OnPropertyUpdated(AlignsGridLinesToPixelsPropertyName, oldValue, AlignsGridLinesToPixels);
                }
            }
        }
	
		/// <summary>
		/// Carries no default attribute, unlike most properties here.
		/// </summary>
		public System.Windows.Thickness PlotAreaMargin
		{

			get
			{
				return _plotAreaMargin;
			}


			set
			{
				var oldValue = _plotAreaMargin;
				// The field is written before the comparison, so the stored margin is always
				// replaced even when the new value equals the old one; only the notification
				// depends on the check.
				_plotAreaMargin = value;
				// System.Windows.Thickness is a struct whose equality operator compares its four
				// sides, so a margin of 10,0,10,0 replacing an equal 10,0,10,0 raises nothing.
				if (value != oldValue)
				{
					// let the changed
					// event fire
					this.OnPropertyUpdated(PlotAreaMarginPropertyName,
						oldValue, value);
				}
			}

		}

		protected void OnPlotAreaMarginsChanged()
		{

		}

		/// <summary>
		/// A delay in milliseconds with a declared default of 200; the int is stored unchecked, so
		/// zero or negative delays are kept as given.
		/// </summary>
		[WidgetDefaultNumber(200)]
		public int HighlightingDismissDelayMilliseconds {
			get {
				return this._HighlightingDismissDelayMilliseconds;
			}
			set {
				int oldValue = this.HighlightingDismissDelayMilliseconds;
				if (value != oldValue) {
					this._HighlightingDismissDelayMilliseconds = value;
					this.OnPropertyUpdated(HighlightingDismissDelayMillisecondsPropertyName, oldValue, this.HighlightingDismissDelayMilliseconds);
				}
			}
		}

		/// <summary>
		/// Same shape and default of 200 as the highlighting delay, kept as a separate value for
		/// focus.
		/// </summary>
		[WidgetDefaultNumber(200)]
		public int FocusDismissDelayMilliseconds {
			get {
				return this._FocusDismissDelayMilliseconds;
			}
			set {
				int oldValue = this.FocusDismissDelayMilliseconds;
				if (value != oldValue) {
					this._FocusDismissDelayMilliseconds = value;
					this.OnPropertyUpdated(FocusDismissDelayMillisecondsPropertyName, oldValue, this.FocusDismissDelayMilliseconds);
				}
			}
		}

		/// <summary>
		/// Same shape and default of 200 as the highlighting delay, kept as a separate value for
		/// selection.
		/// </summary>
		[WidgetDefaultNumber(200)]
		public int SelectionDismissDelayMilliseconds {
			get {
				return this._SelectionDismissDelayMilliseconds;
			}
			set {
				int oldValue = this.SelectionDismissDelayMilliseconds;
				if (value != oldValue) {
					this._SelectionDismissDelayMilliseconds = value;
					this.OnPropertyUpdated(SelectionDismissDelayMillisecondsPropertyName, oldValue, this.SelectionDismissDelayMilliseconds);
				}
			}
		}
		
		/// <summary>
		/// Stores the requested mode; code that needs the effective mode should go through
		/// ResolveComputedPlotAreaMarginMode so a derived chart can substitute its own answer.
		/// </summary>
		[WidgetDefaultString("auto")]
		public ComputedPlotAreaMarginMode ComputedPlotAreaMarginMode {
			get {
				return this._ComputedPlotAreaMarginMode;
			}
			set {
				ComputedPlotAreaMarginMode oldValue = this.ComputedPlotAreaMarginMode;
				if (value != oldValue) {
					this._ComputedPlotAreaMarginMode = value;
					this.OnPropertyUpdated(ComputedPlotAreaMarginModePropertyName, oldValue, this.ComputedPlotAreaMarginMode);
				}
			}
		}

		/// <summary>
		/// Returns the stored mode by default; overriding this lets a derived chart report a
		/// different effective mode without touching the stored value or raising a property update.
		/// </summary>
		protected virtual ComputedPlotAreaMarginMode ResolveComputedPlotAreaMarginMode() {
			return this.ComputedPlotAreaMarginMode;
		}

		/// <summary>
		/// Horizontal and vertical series margin modes are stored independently, each with an auto
		/// default, so changing one raises an update for that one only.
		/// </summary>
		[WidgetDefaultString("auto")]
		public SeriesPlotAreaMarginHorizontalMode SeriesPlotAreaMarginHorizontalMode {
			get {
				return this._SeriesPlotAreaMarginHorizontalMode;
			}
			set {
				SeriesPlotAreaMarginHorizontalMode oldValue = this.SeriesPlotAreaMarginHorizontalMode;
				if (value != oldValue) {
					this._SeriesPlotAreaMarginHorizontalMode = value;
					this.OnPropertyUpdated(SeriesPlotAreaMarginHorizontalModePropertyName, oldValue, this.SeriesPlotAreaMarginHorizontalMode);
				}
			}
		}

		[WidgetDefaultString("auto")]
		public SeriesPlotAreaMarginVerticalMode SeriesPlotAreaMarginVerticalMode {
			get {
				return this._SeriesPlotAreaMarginVerticalMode;
			}
			set {
				SeriesPlotAreaMarginVerticalMode oldValue = this.SeriesPlotAreaMarginVerticalMode;
				if (value != oldValue) {
					this._SeriesPlotAreaMarginVerticalMode = value;
					this.OnPropertyUpdated(SeriesPlotAreaMarginVerticalModePropertyName, oldValue, this.SeriesPlotAreaMarginVerticalMode);
				}
			}
		}

		/// <summary>
		/// Changing the highlighting mode reports the enum change; nothing here touches the
		/// behaviour, fade opacity or delays.
		/// </summary>
		[WidgetDefaultString("auto")]
		public SeriesHighlightingMode HighlightingMode {
			get {
				return this._HighlightingMode;
			}
			set {
				SeriesHighlightingMode oldValue = this.HighlightingMode;
				if (value != oldValue) {
					this._HighlightingMode = value;
					this.OnPropertyUpdated(HighlightingModePropertyName, oldValue, this.HighlightingMode);
				}
			}
		}

		/// <summary>
		/// Stored separately from the mode above; each raises its own update when its own value
		/// changes.
		/// </summary>
		[WidgetDefaultString("auto")]
		public SeriesHighlightingBehavior HighlightingBehavior {
			get {
				return this._HighlightingBehavior;
			}
			set {
				SeriesHighlightingBehavior oldValue = this.HighlightingBehavior;
				if (value != oldValue) {
					this._HighlightingBehavior = value;
					this.OnPropertyUpdated(HighlightingBehaviorPropertyName, oldValue, this.HighlightingBehavior);
				}
			}
		}

		/// <summary>
		/// The old value is read from the field; with the NaN default, assigning NaN again still
		/// counts as a change because NaN compares unequal to itself.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double HighlightingFadeOpacity {
			get {
				return this._HighlightingFadeOpacity;
			}
			set {
				double oldValue = this._HighlightingFadeOpacity;
				if (value != oldValue) {
					this._HighlightingFadeOpacity = value;
					this.OnPropertyUpdated(HighlightingFadeOpacityPropertyName, oldValue, this.HighlightingFadeOpacity);
				}
			}
		}

		/// <summary>
		/// Controls highlighting from the legend side; the auto default and change-only update
		/// follow the same pattern as the series highlighting mode.
		/// </summary>
		[WidgetDefaultString("auto")]
		public LegendHighlightingMode LegendHighlightingMode {
			get {
				return this._LegendHighlightingMode;
			}
			set {
				LegendHighlightingMode oldValue = this.LegendHighlightingMode;
				if (value != oldValue) {
					this._LegendHighlightingMode = value;
					this.OnPropertyUpdated(LegendHighlightingModePropertyName, oldValue, this.LegendHighlightingMode);
				}
			}
		}

		/// <summary>
		/// Declared default is automatic; only a different enum member triggers an update.
		/// </summary>
		[WidgetDefaultString("automatic")]
		public LegendItemBadgeShape LegendItemBadgeShape {
			get {
				return this._LegendItemBadgeShape;
			}
			set {
				LegendItemBadgeShape oldValue = this.LegendItemBadgeShape;
				if (value != oldValue) {
					this._LegendItemBadgeShape = value;
					this.OnPropertyUpdated(LegendItemBadgeShapePropertyName, oldValue, this.LegendItemBadgeShape);
				}
			}
		}

		/// <summary>
		/// Declared default is simplified; the badge mode and badge shape are independent settings.
		/// </summary>
		[WidgetDefaultString("simplified")]
		public LegendItemBadgeMode LegendItemBadgeMode {
			get {
				return this._LegendItemBadgeMode;
			}
			set {
				LegendItemBadgeMode oldValue = this.LegendItemBadgeMode;
				if (value != oldValue) {
					this._LegendItemBadgeMode = value;
					this.OnPropertyUpdated(LegendItemBadgeModePropertyName, oldValue, this.LegendItemBadgeMode);
				}
			}
		}

		/// <summary>
		/// The default attribute gives 7 as a double literal for an int property; the setter
		/// accepts any int, including zero or negatives, without checks.
		/// </summary>
		[WidgetDefaultNumber(7d)]
		public int TrendLinePeriod {
			get {
				return this._TrendLinePeriod;
			}
			set {
				int oldValue = TrendLinePeriod;
				if (value != oldValue) {
					this._TrendLinePeriod = value;
					this.OnPropertyUpdated(TrendLinePeriodPropertyName, oldValue, this.TrendLinePeriod);
				}
			}
		}

		/// <summary>
		/// Declared default is data; only a different enum member triggers an update.
		/// </summary>
		[WidgetDefaultString("data")]
		public ToolTipType ToolTipType {
			get {
				return _ToolTipType;
			}
			set {
				ToolTipType oldValue = this.ToolTipType;
				if (value != oldValue) {
					this._ToolTipType = value;
					this.OnPropertyUpdated(ToolTipTypePropertyName, oldValue, this.ToolTipType);
				}
			}
		}

		/// <summary>
		/// Selects how crosshairs are shown, defaulting to auto; the stroke, thickness and
		/// annotation settings below are stored independently of it.
		/// </summary>
		[WidgetDefaultString("auto")]
		public CrosshairsDisplayMode CrosshairsDisplayMode {
			get {
				return this._CrosshairsDisplayMode;
			}
			set {
				CrosshairsDisplayMode oldValue = this.CrosshairsDisplayMode;
				if (value != oldValue) {
					this._CrosshairsDisplayMode = value;
					this.OnPropertyUpdated(CrosshairsDisplayModePropertyName, oldValue, this.CrosshairsDisplayMode);
				}
			}
		}
		
		/// <summary>
		/// The old value comes from the field and the reported new value from the getter, which
		/// returns the same field.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool CrosshairsSnapToData {
			get {
				return _CrosshairsSnapToData;
			}
			set {
				bool oldValue = this._CrosshairsSnapToData;
				if (value != oldValue) {
					this._CrosshairsSnapToData = value;
					this.OnPropertyUpdated(CrosshairsSnapToDataPropertyName, oldValue, this.CrosshairsSnapToData);
				}
			}
		}

		/// <summary>
		/// Has no default attribute; the brush is compared with != against the one held, so only
		/// assigning a different object reference raises an update unless Brush defines its own
		/// operator.
		/// </summary>
		public System.Windows.Media.Brush CrosshairsLineVerticalStroke {
			get {
				return _CrosshairsLineVerticalStroke;
			}
			set {
				System.Windows.Media.Brush oldValue = this.CrosshairsLineVerticalStroke;
				if (value != oldValue) {
					this._CrosshairsLineVerticalStroke = value;
					this.OnPropertyUpdated(CrosshairsLineVerticalStrokePropertyName, oldValue, this.CrosshairsLineVerticalStroke);
				}
			}
		}
        
		/// <summary>
		/// Declared default is NaN, with the same NaN rule as the other double settings; the
		/// vertical and horizontal strokes share this single thickness.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
        [TreatAsDP()]
		public double CrosshairsLineThickness {
			get {
				return _CrosshairsLineThickness;
			}
			set {
				double oldValue = this.CrosshairsLineThickness;
				if (value != oldValue) {
					this._CrosshairsLineThickness = value;
					this.OnPropertyUpdated(CrosshairsLineThicknessPropertyName, oldValue, this.CrosshairsLineThickness);
				}
			}
		}		
		
		/// <summary>
		/// Kept apart from the vertical stroke, so each crosshair line's brush can change without
		/// affecting the other.
		/// </summary>
		public System.Windows.Media.Brush CrosshairsLineHorizontalStroke {
			get {
				return _CrosshairsLineHorizontalStroke;
			}
			set {
				System.Windows.Media.Brush oldValue = this.CrosshairsLineHorizontalStroke;
				if (value != oldValue) {
					this._CrosshairsLineHorizontalStroke = value;
					this.OnPropertyUpdated(CrosshairsLineHorizontalStrokePropertyName, oldValue, this.CrosshairsLineHorizontalStroke);
				}
			}
		}

		/// <summary>
		/// One of the few settings that defaults to true; a redundant assignment of true raises
		/// nothing.
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public bool CrosshairsAnnotationEnabled {
			get {
				return this._CrosshairsAnnotationEnabled;
			}
			set {
				bool oldValue = CrosshairsAnnotationEnabled;
				if (value != oldValue) {
					this._CrosshairsAnnotationEnabled = value;
					this.OnPropertyUpdated(CrosshairsAnnotationEnabledPropertyName, oldValue, this.CrosshairsAnnotationEnabled);
				}
			}
		}

		/// <summary>
		/// Boolean toggle with a false default; the old value is read from the field before
		/// comparison.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool CrosshairsSkipZeroValueFragments {
			get {
				return _CrosshairsSkipZeroValueFragments;
			}
			set {
				bool oldValue = this._CrosshairsSkipZeroValueFragments;
				if (value != oldValue) {
					this._CrosshairsSkipZeroValueFragments = value;
					this.OnPropertyUpdated(CrosshairsSkipZeroValueFragmentsPropertyName, oldValue, this.CrosshairsSkipZeroValueFragments);
				}
			}
		}

		/// <summary>
		/// Independent of the zero-value toggle above; each raises its own update.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool CrosshairsSkipInvalidData {
			get {
				return _CrosshairsSkipInvalidData;
			}
			set {
				bool oldValue = this._CrosshairsSkipInvalidData;
				if (value != oldValue) {
					this._CrosshairsSkipInvalidData = value;
					this.OnPropertyUpdated(CrosshairsSkipInvalidDataPropertyName, oldValue, this.CrosshairsSkipInvalidData);
				}
			}
		}

		/// <summary>
		/// The x and y annotation backgrounds are separate brushes and each compares only against
		/// its own stored value.
		/// </summary>
		public System.Windows.Media.Brush CrosshairsAnnotationXAxisBackground {
			get {
				return _CrosshairsAnnotationXAxisBackground;
			}
			set {
				System.Windows.Media.Brush oldValue = this.CrosshairsAnnotationXAxisBackground;
				if (value != oldValue) {
					this._CrosshairsAnnotationXAxisBackground = value;
					this.OnPropertyUpdated(CrosshairsAnnotationXAxisBackgroundPropertyName, oldValue, this.CrosshairsAnnotationXAxisBackground);
				}
			}
		}

		public System.Windows.Media.Brush CrosshairsAnnotationYAxisBackground {
			get {
				return _CrosshairsAnnotationYAxisBackground;
			}
			set {
				System.Windows.Media.Brush oldValue = this.CrosshairsAnnotationYAxisBackground;
				if (value != oldValue) {
					this._CrosshairsAnnotationYAxisBackground = value;
					this.OnPropertyUpdated(CrosshairsAnnotationYAxisBackgroundPropertyName, oldValue, this.CrosshairsAnnotationYAxisBackground);
				}
			}
		}

		/// <summary>
		/// Text colours are Brush objects, not colours, and follow the same reference-comparison
		/// change check as the backgrounds.
		/// </summary>
		public System.Windows.Media.Brush CrosshairsAnnotationXAxisTextColor {
			get {
				return _CrosshairsAnnotationXAxisTextColor;
			}
			set {
				System.Windows.Media.Brush oldValue = this.CrosshairsAnnotationXAxisTextColor;
				if (value != oldValue) {
					this._CrosshairsAnnotationXAxisTextColor = value;
					this.OnPropertyUpdated(CrosshairsAnnotationXAxisTextColorPropertyName, oldValue, this.CrosshairsAnnotationXAxisTextColor);
				}
			}
		}

		public System.Windows.Media.Brush CrosshairsAnnotationYAxisTextColor {
			get {
				return _CrosshairsAnnotationYAxisTextColor;
			}
			set {
				System.Windows.Media.Brush oldValue = this.CrosshairsAnnotationYAxisTextColor;
				if (value != oldValue) {
					this._CrosshairsAnnotationYAxisTextColor = value;
					this.OnPropertyUpdated(CrosshairsAnnotationYAxisTextColorPropertyName, oldValue, this.CrosshairsAnnotationYAxisTextColor);
				}
			}
		}

		/// <summary>
		/// The precision is an int with a declared default of -1; the setter accepts any int
		/// without range checks.
		/// </summary>
		[WidgetDefaultNumber(-1d)]
		public int CrosshairsAnnotationXAxisPrecision {
			get {
				return _CrosshairsAnnotationXAxisPrecision;
			}
			set {
				int oldValue = this.CrosshairsAnnotationXAxisPrecision;
				if (value != oldValue) {
					this._CrosshairsAnnotationXAxisPrecision = value;
					this.OnPropertyUpdated(CrosshairsAnnotationXAxisPrecisionPropertyName, oldValue, this.CrosshairsAnnotationXAxisPrecision);
				}
			}
		}

		/// <summary>
		/// Mirrors the x-axis precision with its own stored value and update.
		/// </summary>
		[WidgetDefaultNumber(-1d)]
		public int CrosshairsAnnotationYAxisPrecision {
			get {
				return _CrosshairsAnnotationYAxisPrecision;
			}
			set {
				int oldValue = this.CrosshairsAnnotationYAxisPrecision;
				if (value != oldValue) {
					this._CrosshairsAnnotationYAxisPrecision = value;
					this.OnPropertyUpdated(CrosshairsAnnotationYAxisPrecisionPropertyName, oldValue, this.CrosshairsAnnotationYAxisPrecision);
				}
			}
		}

		/// <summary>
		/// Boolean with a false default; reported only when flipped.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool ShouldAvoidAxisAnnotationCollisions {
			get {
				return _ShouldAvoidAxisAnnotationCollisions;
			}
			set {
				bool oldValue = this._ShouldAvoidAxisAnnotationCollisions;
				if (value != oldValue) {
					this._ShouldAvoidAxisAnnotationCollisions = value;
					this.OnPropertyUpdated(ShouldAvoidAxisAnnotationCollisionsPropertyName, oldValue, this.ShouldAvoidAxisAnnotationCollisions);
				}
			}
		}

		/// <summary>
		/// Another true default; assigning true again raises nothing.
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public bool ShouldPanOnMaximumZoom {
			get {
				return this._ShouldPanOnMaximumZoom;
			}
			set {
				bool oldValue = this._ShouldPanOnMaximumZoom;
				if (value != oldValue)
				{
					this._ShouldPanOnMaximumZoom = value;
					this.OnPropertyUpdated(ShouldPanOnMaximumZoomPropertyName, oldValue, this._ShouldPanOnMaximumZoom);
				}
			}
		}

		/// <summary>
		/// Turning final value annotations on or off is independent of their background, text
		/// colour and precision, which are stored even while this is false.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool FinalValueAnnotationsVisible
		{
			get
			{
				return _FinalValueAnnotationsVisible;
			}
			set
			{
				bool oldValue = this._FinalValueAnnotationsVisible;
				if (value != oldValue)
				{
					this._FinalValueAnnotationsVisible = value;
					this.OnPropertyUpdated(FinalValueAnnotationsVisiblePropertyName, oldValue, this.FinalValueAnnotationsVisible);
				}
			}
		}

		/// <summary>
		/// A brush with no default attribute, compared against the held object before writing.
		/// </summary>
		public System.Windows.Media.Brush FinalValueAnnotationsBackground
		{
			get
			{
				return this._FinalValueAnnotationsBackground;
			}
			set
			{
				System.Windows.Media.Brush oldValue = this.FinalValueAnnotationsBackground;
				if (value != oldValue)
				{
					this._FinalValueAnnotationsBackground = value;
					this.OnPropertyUpdated(FinalValueAnnotationsBackgroundPropertyName, oldValue, this.FinalValueAnnotationsBackground);
				}
			}
		}

		public System.Windows.Media.Brush FinalValueAnnotationsTextColor
		{
			get
			{
				return _FinalValueAnnotationsTextColor;
			}
			set
			{
				System.Windows.Media.Brush oldValue = this.FinalValueAnnotationsTextColor;
				if (value != oldValue)
				{
					this._FinalValueAnnotationsTextColor = value;
					this.OnPropertyUpdated(FinalValueAnnotationsTextColorPropertyName, oldValue, this.FinalValueAnnotationsTextColor);
				}
			}
		}

		/// <summary>
		/// Same -1 default and unchecked int storage as the crosshair annotation precisions.
		/// </summary>
		[WidgetDefaultNumber(-1d)]
		public int FinalValueAnnotationsPrecision
		{
			get
			{
				return _FinalValueAnnotationsPrecision;
			}
			set
			{
				int oldValue = this.FinalValueAnnotationsPrecision;
				if (value != oldValue)
				{
					this._FinalValueAnnotationsPrecision = value;
					this.OnPropertyUpdated(FinalValueAnnotationsPrecisionPropertyName, oldValue, this.FinalValueAnnotationsPrecision);
				}
			}
		}

		/// <summary>
		/// The backing field is spelled _autoCalloutsVisible, unlike the others; any rename must
		/// keep the getter and setter on the same field.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool AutoCalloutsVisible
		{
			get
			{
				return _autoCalloutsVisible;
			}
			set
			{
				bool oldValue = this.AutoCalloutsVisible;
				if(value != oldValue)
				{
					this._autoCalloutsVisible = value;
					this.OnPropertyUpdated(AutoCalloutsVisiblePropertyName, oldValue, this.AutoCalloutsVisible);
				}
			}
		}

		/// <summary>
		/// Separate from the auto callout switch; each flag is stored and reported on its own.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool CalloutsVisible
		{
			get
			{
				return _CalloutsVisible;
			}
			set
			{
				bool oldValue = this.CalloutsVisible;
				if(value != oldValue)
				{
					this._CalloutsVisible = value;
					this.OnPropertyUpdated(CalloutsVisiblePropertyName, oldValue, this.CalloutsVisible);
				}
			}
		}

		/// <summary>
		/// Has no default attribute, so its starting value comes from the backing field's initial
		/// state rather than a declared default.
		/// </summary>
		public bool CalloutStyleUpdatingEventEnabled
		{
			get
			{
				return _CalloutStyleUpdatingEventEnabled;
			}
			set
			{
				bool oldValue = this.CalloutStyleUpdatingEventEnabled;
				if(value != oldValue)
				{
					this._CalloutStyleUpdatingEventEnabled = value;
					this.OnPropertyUpdated(CalloutStyleUpdatingEventEnabledPropertyName, oldValue, this.CalloutStyleUpdatingEventEnabled);
				}
			}
		}

		/// <summary>
		/// Boolean with no default attribute; only a change of value calls OnPropertyUpdated.
		/// </summary>
		public bool UseValueForAutoCalloutLabels
		{
			get
			{
				return _UseValueForAutoCalloutLabels;
			}
			set
			{
				bool oldValue = this.UseValueForAutoCalloutLabels;
				if(value != oldValue)
				{
					this._UseValueForAutoCalloutLabels = value;
					this.OnPropertyUpdated(UseValueForAutoCalloutLabelsPropertyName, oldValue, this.UseValueForAutoCalloutLabels);
				}
			}
		}

		/// <summary>
		/// Enum property with no default attribute; the setter writes and reports only a different
		/// member.
		/// </summary>
		public CalloutCollisionMode CalloutCollisionMode
		{
			get
			{
				return _CalloutCollisionMode;
			}
			set
			{
				CalloutCollisionMode oldValue = this.CalloutCollisionMode;
				if(value != oldValue)
				{
					this._CalloutCollisionMode = value;
					this.OnPropertyUpdated(CalloutCollisionModePropertyName, oldValue, this.CalloutCollisionMode);
				}
			}
		}

		/// <summary>
		/// Last of the callout settings; like the others it is stored and reported on its own, with
		/// no dependency on whether callouts are visible.
		/// </summary>
		public bool CalloutsUseItemColorForFill
		{
			get
			{
				return _CalloutsUseItemColorForFill;
			}
			set
			{
				bool oldValue = this.CalloutsUseItemColorForFill;
				if(value != oldValue)
				{
					this._CalloutsUseItemColorForFill = value;
					this.OnPropertyUpdated(CalloutsUseItemColorForFillPropertyName, oldValue, this.CalloutsUseItemColorForFill);
				}
			}
		}        
		#endregion
	}
}
