/*
 * Lets callers that hold only a Series or an object create and configure the concrete annotation
 * layers. Create methods build new layers and return them as object, Is methods test the runtime
 * layer type, and almost every other method downcasts the Series to one layer type and then reads,
 * writes or forwards to one member. Callers must pass the layer type each method expects,
 * typically after checking with the matching Is method: an explicit cast to the wrong type throws
 * InvalidCastException, and a null series passes the cast and then fails with
 * NullReferenceException on member access.
 */
using System.Windows;
using System.Windows.Media;
using Synetors.Controls;

namespace Synetors.Controls.Charts { 
    internal class AnnotationLayerProxy : IAnnotationLayerProxy { 

		/// <summary>
		/// Reads IsAnnotationLayer from the series itself rather than testing its type; a null
		/// series throws.
		/// </summary>
		public bool MatchesType(Series series)
		{
			if (!series.IsAnnotationLayer)
			{
				return false;
			}
			return true;
		}
		
        /// <summary>
        /// Each create method returns a new, unconfigured layer typed as object; the caller adds it
        /// to a chart and configures it through the setters below.
        /// </summary>
        public object CreateCrosshairLayer() {
            return new CrosshairLayer();
        }
		
		public object CreateValueLayer()
		{
			return new ValueLayer();
		}

		public object CreateCalloutLayer()
		{
			return new CalloutLayer();
		}

        public object CreateFinalValueLayer() {
            return new FinalValueLayer();
        }

        public object CreateTrendLineLayer() {
            return new TrendLineLayer();
        }

        public object CreateUserAnnotationLayer() {
            return new UserAnnotationLayer();
        }

        public object CreateUserAnnotationToolTipLayer() {
            return new UserAnnotationToolTipLayer();
        }

        /// <summary>
        /// Clears only the layer's Annotations collection; the layer itself stays in place and can
        /// be filled again.
        /// </summary>
        public void ResetUserAnnotationLayer(Series series) {
            ((UserAnnotationLayer)series).Annotations.Clear();
        }

        /// <summary>
        /// The crosshair setters from here to SetCrosshairThickness all cast to CrosshairLayer, so
        /// IsCrosshairLayer should be true first.
        /// </summary>
        public void SetCrosshairHorizontalLineVisibility(Series series, Visibility value) {
            ((CrosshairLayer)series).HorizontalLineVisibility = value;
        }

        public void SetCrosshairVerticalLineVisibility(Series series, Visibility value) {
            ((CrosshairLayer)series).VerticalLineVisibility = value;
        }

        public void SetCrosshairHorizontalLineStroke(Series series, Brush value) {
            ((CrosshairLayer)series).HorizontalLineStroke = value;
        }

        public void SetCrosshairVerticalLineStroke(Series series, Brush value) {
            ((CrosshairLayer)series).VerticalLineStroke = value;
        }

        /// <summary>
        /// Foreground maps to the axis annotation text color, and Background below maps to the axis
        /// annotation background.
        /// </summary>
        public void SetCrosshairXAxisForeground(Series series, Brush value) {
            ((CrosshairLayer)series).XAxisAnnotationTextColor = value;
        }

        public void SetCrosshairYAxisForeground(Series series, Brush value) {
            ((CrosshairLayer)series).YAxisAnnotationTextColor = value;
        }

        public void SetCrosshairXAxisBackground(Series series, Brush value) {
            ((CrosshairLayer)series).XAxisAnnotationBackground = value;
        }

        public void SetCrosshairYAxisBackground(Series series, Brush value) {
            ((CrosshairLayer)series).YAxisAnnotationBackground = value;
        }

        /// <summary>
        /// Sets how many digits the interpolated value in the axis annotation uses, for example 2
        /// to show 12.35 rather than 12.3456.
        /// </summary>
        public void SetCrosshairYAxisPrecision(Series series, int value) {
            ((CrosshairLayer)series).YAxisAnnotationInterpolatedValuePrecision = value;
        }

        public void SetCrosshairXAxisPrecision(Series series, int value) {
            ((CrosshairLayer)series).XAxisAnnotationInterpolatedValuePrecision = value;
        }

        /// <summary>
        /// Turns the axis annotations of the crosshair on or off, not the crosshair lines
        /// themselves.
        /// </summary>
        public void SetCrosshairOnAxesEnabled(Series series, bool value) {
            ((CrosshairLayer)series).IsAxisAnnotationEnabled = value;
        }

        /// <summary>
        /// These two flags decide whether axis annotations are skipped for zero-value fragments and
        /// for invalid data.
        /// </summary>
        public void SetCrosshairSkipZeroValueFragments(Series series, bool value) {
            ((CrosshairLayer)series).SkipAxisAnnotationOnZeroValueFragments = value;
        }

        public void SetCrosshairSkipInvalidData(Series series, bool value) {
            ((CrosshairLayer)series).SkipAxisAnnotationOnInvalidData = value;
        }

        public void SetCrosshairUseInterpolation(Series series, bool value) {
            ((CrosshairLayer)series).UseInterpolation = value;
        }

        public void SetCrosshairThickness(Series series, double value) {
            ((CrosshairLayer)series).Thickness = value;
        }

        /// <summary>
        /// Uses the is operator, so a null series gives false instead of throwing; IsCalloutLayer,
        /// IsDataToolTipLayer, IsFinalValueLayer, IsValueLayer and IsTrendLineLayer behave the same
        /// way.
        /// </summary>
        public bool IsCrosshairLayer(Series series) {
            return series is CrosshairLayer;
        }

        // Final Value Layer
        public void SetFinalValuePrecision(Series series, int value) {
            ((FinalValueLayer)series).AxisAnnotationInterpolatedValuePrecision = value;
        }

        /// <summary>
        /// Final value setters cast to FinalValueLayer; check with IsFinalValueLayer first.
        /// </summary>
        public void SetFinalValueBackground(Series series, Brush value) {
            ((FinalValueLayer)series).AxisAnnotationBackground = value;
        }

        public void SetFinalValueForeground(Series series, Brush value) {
            ((FinalValueLayer)series).AxisAnnotationTextColor = value;
        }
		
		/// <summary>
		/// The setters from here through SetUseDedicatedLanes cast to CalloutLayer and need
		/// IsCalloutLayer to be true.
		/// </summary>
		public void SetContentMemberPath(Series series, string value)
		{
			((CalloutLayer)series).ContentMemberPath = value;
		}

		public void SetCalloutsAllowedPositions(Series series, CalloutPlacementPositionsCollection value)
		{
			((CalloutLayer)series).AllowedPositions = value;
		}
		
		public void SetLabelMemberPath(Series series, string value)
		{
			((CalloutLayer)series).LabelMemberPath = value;
		}

		public void SetXMemberPath(Series series, string value)
		{
			((CalloutLayer)series).XMemberPath = value;
		}

		public void SetYMemberPath(Series series, string value)
		{
			((CalloutLayer)series).YMemberPath = value;
		}

		/// <summary>
		/// Serves two layer types: a CalloutLayer takes the branch above, and any other series is
		/// cast to ValueLayer, so a trend line layer or a null series throws here; trend lines use
		/// SetTrendLineTarget.
		/// </summary>
		public void SetTargetSeries(Series series, Series value)
		{
			if (series is CalloutLayer)
				((CalloutLayer)series).TargetSeries = value;
			else
				((ValueLayer)series).TargetSeries = value;
		}

		public void SetCollisionChannel(Series series, string value)
		{
			((CalloutLayer)series).CollisionChannel = value;
		}

		public void SetIsAutoCalloutBehaviorEnabled(Series series, bool value)
		{
			((CalloutLayer)series).IsAutoCalloutBehaviorEnabled = value;
		}

		/// <summary>
		/// Maps true to Greedy and false to Smart; SetCollisionMode writes the same property with
		/// any mode, so whichever call runs last wins.
		/// </summary>
		public void SetGreedyCollisionMode(Series series, bool value)
		{
			((CalloutLayer)series).CalloutCollisionMode = value ? CalloutCollisionMode.Greedy : CalloutCollisionMode.Smart;
		}

		public void SetCollisionMode(Series series, CalloutCollisionMode collisionMode)
		{
			((CalloutLayer)series).CalloutCollisionMode = collisionMode;
		}

		public void SetUseItemColorForFill(Series series, bool value)
		{
			((CalloutLayer)series).UseItemColorForFill = value;
		}

		public void SetUseItemColorForOutline(Series series, bool value)
		{
			((CalloutLayer)series).UseItemColorForOutline = value;
		}

		public void SetCalloutStrokeThickness(Series series, double value)
		{
			((CalloutLayer)series).CalloutStrokeThickness = value;
		}

		public void SetUseAutoContrastingLabelColors(Series series, bool value)
		{
			((CalloutLayer)series).UseAutoContrastingLabelColors = value;
		}

		public void SetCalloutBackground(Series series, Brush brush)
		{
			((CalloutLayer)series).CalloutBackground = brush;
		}

		/// <summary>
		/// A null fontInfo returns before the cast, so the call does nothing even for a series that
		/// is not a callout layer.
		/// </summary>
		public void SetCalloutTextStyle(Series series, FontInfo fontInfo)
		{
			if (fontInfo == null)
				return;

			var callout = (CalloutLayer)series;
			// Each font member is copied only when it has a value, so unset members keep the
			// layer's current font; a size of NaN counts as unset. Example: FontSize 12 with a
			// null FontFamily changes only the size.
			if (fontInfo.FontSize.HasValue && !double.IsNaN(fontInfo.FontSize.Value))
				callout.FontSize = fontInfo.FontSize.Value;

			if (fontInfo.FontFamily != null)
				callout.FontFamily = fontInfo.FontFamily;

			if (fontInfo.FontWeight.HasValue)
				callout.FontWeight = fontInfo.FontWeight.Value;

			if (fontInfo.FontStyle.HasValue)
				callout.FontStyle = fontInfo.FontStyle.Value;

			if (fontInfo.FontStretch.HasValue)
				callout.FontStretch = fontInfo.FontStretch.Value;
		}
		
		public void SetAutoCalloutLabelPrecision(Series series, int value)
		{
			((CalloutLayer)series).AutoCalloutLabelPrecision = value;
		}

		public void SetCalloutLightColor(Series series, Brush lightColor)
		{
			((CalloutLayer)series).CalloutLightTextColor = lightColor;
		}

		public void SetCalloutDarkColor(Series series, Brush darkColor)
		{
			((CalloutLayer)series).CalloutDarkTextColor = darkColor;
		}

		public void SetCalloutOutline(Series series, Brush brush)
		{
			((CalloutLayer)series).CalloutOutline = brush;
		}

		public void SetCalloutLeaderBrush(Series series, Brush brush)
		{
			((CalloutLayer)series).CalloutLeaderBrush = brush;
		}

		public void SetCalloutTextColor(Series series, Brush brush)
		{
			((CalloutLayer)series).CalloutTextColor = brush;
		}

		public void SetShouldTruncateOnBoundaryCollisions(Series series, bool value)
		{
			((CalloutLayer)series).ShouldTruncateOnBoundaryCollisions = value;
		}

		/// <summary>
		/// True selects DedicatedLanes and false selects Auto, so passing false also replaces any
		/// other visibility mode set on the layer.
		/// </summary>
		public void SetUseDedicatedLanes(Series series, bool value)
		{
			((CalloutLayer)series).AutoCalloutVisibilityMode = value ? AutoCalloutVisibilityMode.DedicatedLanes : AutoCalloutVisibilityMode.Auto;
		}

		public bool IsCalloutLayer(Series series)
		{
			if (series is CalloutLayer)
				return true;

			return false;
		}

		public bool IsDataToolTipLayer(Series series)
		{
			if (series is DataToolTipLayer)
				return true;

			return false;
		}

		public bool IsFinalValueLayer(Series series)
		{
			if (series is FinalValueLayer)
				return true;

			return false;
		}

		#region Callout Style and Label Updating

		/// <summary>
		/// Each Add method subscribes the handler to the layer's event and its Remove partner
		/// unsubscribes it; removal needs an equal delegate, and removing one that was never added
		/// does nothing.
		/// </summary>
		public void AddCalloutStyleUpdating(Series series, CalloutStyleUpdatingEventHandler raiseEventStyleUpdating)
		{
			((CalloutLayer)series).CalloutStyleUpdating += raiseEventStyleUpdating;
		}
		public void RemoveCalloutStyleUpdating(Series series, CalloutStyleUpdatingEventHandler raiseEventStyleUpdating)
		{
			((CalloutLayer)series).CalloutStyleUpdating -= raiseEventStyleUpdating;
		}
		public void AddCalloutLabelUpdating(Series series, CalloutLabelUpdatingEventHandler raiseEventLabelUpdating)
		{
			((CalloutLayer)series).CalloutLabelUpdating += raiseEventLabelUpdating;
		}
		public void RemoveCalloutLabelUpdating(Series series, CalloutLabelUpdatingEventHandler raiseEventLabelUpdating)
		{
			((CalloutLayer)series).CalloutLabelUpdating -= raiseEventLabelUpdating;
		}
		public void AddCalloutRenderStyleUpdating(Series series, CalloutRenderStyleUpdatingEventHandler raiseEventStyleUpdating)
		{
			((CalloutLayer)series).CalloutRenderStyleUpdating += raiseEventStyleUpdating;
		}
		public void RemoveCalloutRenderStyleUpdating(Series series, CalloutRenderStyleUpdatingEventHandler raiseEventStyleUpdating)
		{
			((CalloutLayer)series).CalloutRenderStyleUpdating -= raiseEventStyleUpdating;
		}
		/// <summary>
		/// Sets the layer's IsCustomCalloutStyleEnabled flag;
		/// SetCalloutRenderStyleUpdatingEventEnabled below does the same for the render style flag.
		/// </summary>
		public void SetCalloutStyleUpdatingEventEnabled(Series series, bool calloutStyleUpdatingEventEnabled)
		{
			((CalloutLayer)series).IsCustomCalloutStyleEnabled = calloutStyleUpdatingEventEnabled;
		}

		public void SetUseValueForAutoCalloutLabels (Series series, bool useValueForAutoCalloutLabels)
		{
			((CalloutLayer)series).UseValueForAutoCalloutLabels = useValueForAutoCalloutLabels;
		}
		public void SetCalloutRenderStyleUpdatingEventEnabled(Series series, bool calloutStyleUpdatingEventEnabled)
		{
			((CalloutLayer)series).IsCustomCalloutRenderStyleEnabled = calloutStyleUpdatingEventEnabled;
		}
		/// <summary>
		/// Passes the property name and value straight to the data tooltip layer, which decides how
		/// to apply them.
		/// </summary>
		public void UpdateDataToolTipPropertyByName(Series series, string propertyName, object value)
		{
			((DataToolTipLayer)series).UpdatePropertyByName(propertyName, value);
		}

		#endregion Callout Style and Label Updating

		public bool GetIsAutoCalloutBehaviorEnabled(Series series)
		{
			return ((CalloutLayer)series).IsAutoCalloutBehaviorEnabled;
		}

		/// <summary>
		/// SetValueMode, GetValueMode and SetValueAxisAnnotationEnabled cast to ValueLayer; check
		/// with IsValueLayer.
		/// </summary>
		public void SetValueMode(Series series, ValueLayerValueMode mode)
		{
			((ValueLayer)series).ValueMode = mode;
		}

		/// <summary>
		/// Legend, title, badge, brush, dash and appearance setters cast to the AnnotationLayer
		/// base, so they accept any series that is an AnnotationLayer.
		/// </summary>
		public void SetUseLegend(Series series, bool value)
		{
			((AnnotationLayer)series).UseLegend = value;
		}

		public void SetTitle(Series series, string value)
		{
			((AnnotationLayer)series).Title = value;
		}

		public void SetLegendItemBadgeShape(Series series, LegendItemBadgeShape value)
		{
			((AnnotationLayer)series).LegendItemBadgeShape = value;
		}
		
		public void SetValueAxisAnnotationEnabled(Series series, bool value)
		{
			((ValueLayer)series).IsAxisAnnotationEnabled = value;
		}

		public ValueLayerValueMode GetValueMode(Series series)
		{
			return ((ValueLayer)series).ValueMode;
		}

		public bool IsValueLayer(Series series)
		{
			return series is ValueLayer;
		}

		/// <summary>
		/// Casts to UserAnnotationToolTipLayer.
		/// </summary>
		public void SetIsDisabled(Series series, bool value) {
			((UserAnnotationToolTipLayer)series).IsDisabled = value;
		}

		public void SetBrush(Series series, Brush brush) {
			((AnnotationLayer)series).Brush = brush;
		}

		/// <summary>
		/// Copies the array element by element, in order, into a new DoubleCollection, so the layer
		/// does not hold the caller's array. Example: {4, 2} becomes a collection of 4 then 2. An
		/// empty array yields an empty collection, and a null array throws when Length is read.
		/// </summary>
		public void SetDashArray(Series series, double[] dashArray) {
			DoubleCollection dblCollection = new DoubleCollection();
			for (int i = 0; i < dashArray.Length; i++) {
				dblCollection.Add(dashArray[i]);
			}
			((AnnotationLayer)series).DashArray = dblCollection;
		}

		#region TrendLines

		public bool IsTrendLineLayer(Series series) {
			return series is TrendLineLayer;
		}

		/// <summary>
		/// Trend line setters and GetTrendLineType cast to TrendLineLayer and need IsTrendLineLayer
		/// to be true.
		/// </summary>
		public void SetTrendLineTarget(Series series, Series target) {
			((TrendLineLayer)series).TargetSeries = target;
		}

		public void SetTrendLineType(Series series, TrendLineType trendLineType) {
			((TrendLineLayer)series).TrendLineType = trendLineType;
		}

		public void SetTrendLineBrush(Series series, Brush brush) {
			((TrendLineLayer)series).Brush = brush;
		}

		public void SetTrendLineDashArray(Series series, System.Windows.Media.DoubleCollection dashArray) {
			((TrendLineLayer)series).DashArray = dashArray;
		}

		public void SetTrendLineDashCap(Series series, System.Windows.Media.PenLineCap dashCap) {
			((TrendLineLayer)series).DashCap = dashCap;
		}

		public void SetTrendLineThickness(Series series, double thickness) {
			((TrendLineLayer)series).Thickness = thickness;
		}

		public TrendLineType GetTrendLineType(Series series) {
			return ((TrendLineLayer)series).TrendLineType;
		}

		/// <summary>
		/// Matches the name exactly and case-sensitively against the five mode names. Any other
		/// string, such as "brightnessshift", or null changes nothing, and because the cast sits
		/// inside each case, it does not throw even for a series that is not an AnnotationLayer.
		/// </summary>
		public void SetAppearanceMode(Series series, string appearanceMode) {
			switch (appearanceMode) {
				case "BrightnessShift":
					((AnnotationLayer)series).AppearanceMode = AnnotationAppearanceMode.BrightnessShift;
					break;
				case "SaturationShift":
					((AnnotationLayer)series).AppearanceMode = AnnotationAppearanceMode.SaturationShift;
					break;
				case "OpacityShift":
					((AnnotationLayer)series).AppearanceMode = AnnotationAppearanceMode.OpacityShift;
					break;
				case "DashPattern":
					((AnnotationLayer)series).AppearanceMode = AnnotationAppearanceMode.DashPattern;
					break;
				case "Auto":
					((AnnotationLayer)series).AppearanceMode = AnnotationAppearanceMode.Auto;
					break;
			}
		}

		#endregion TrendLines

		#region User Annotations

		/// <summary>
		/// Forwards the flow id to the user annotation layer, which handles cancelling that flow.
		/// </summary>
		public void CancelAnnotationFlow(Series series, string annotationFlowId) {
			((UserAnnotationLayer)series).CancelAnnotationFlow(annotationFlowId);
		}

		public void FinishAnnotationFlow(Series series, UserAnnotationInformation info) {
			((UserAnnotationLayer)series).FinishAnnotationFlow(info);
		}

		/// <summary>
		/// Save and Load form a pair on UserAnnotationLayer; the JSON format is defined by that
		/// layer, and the parameter is named layer rather than series.
		/// </summary>
		public string SaveAnnotationsToJson(Series layer) {
			return ((UserAnnotationLayer)layer).SaveAnnotationsToJson();
		}

		public void LoadAnnotationsFromJson(Series layer, string jsonString) {
			((UserAnnotationLayer)layer).LoadAnnotationsFromJson(jsonString);
		}		

		#endregion User Annotations

	}
}
