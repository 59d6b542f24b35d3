using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Charts.Util;
using Synetors.Shared;
using Synetors.Collections;
using System.Windows.Controls;
using System.Linq;
using System.Security.Cryptography;

using PListOfColor = Synetors.System.Collections.Generic.IList<System.Windows.Media.Color>;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Sets up annotation layers such as crosshair, value, callout, final value, trend line, data
    /// tooltip and user annotation layers. Every setter takes the layer as a Series, so callers
    /// should check MatchesType or the matching Is...Layer method before applying settings meant
    /// for one kind of layer.
    /// </summary>
    internal interface IAnnotationLayerProxy
    {
        #region MatchesType
        /// <summary>
        /// Determines whetehr the association's proxy is being used for a particular series instances.
        /// </summary>
        /// <param name="series">The series to consider support for.</param>
        /// <returns>True of the series is supported by this proxy instance.</returns>
        bool MatchesType(Series series);
        #endregion // MatchesType

        #region SetCrosshairUseInterpolation

        /// <summary>
        /// Sets whether the Crosshair uses interpolation.
        /// </summary>
        /// <param name="series">The series whose Crosshair property will be updated.</param>
        /// <param name="value">True if the Crosshair position is interpolated, False otherwise.</param>
        void SetCrosshairUseInterpolation(Series series, bool value);
        #endregion //SetCrosshairUseInterpolation

        #region SetCrosshairHorizontalLineVisibility

        /// <summary>
        /// Determines visibility of the horizontal lines drawn towards the values of the data point closest to the cursor.
        /// </summary>
        /// <param name="series">The series whose HorizontalLineVisibility property will be updated.</param>
        /// <param name="value">Visibility.Visible if the property is Visible, Visibility.Collapsed otherwise.</param>
        void SetCrosshairHorizontalLineVisibility(Series series, Visibility value);
        #endregion //SetCrosshairHorizontalLineVisibility

        #region SetCrosshairHorizontalLineStroke

        /// <summary>
        /// Sets the Crosshair Horizontal Line Stroke property.
        /// </summary>
        /// <param name="series">The series whose Stroke property will be updated.</param>
        /// <param name="value">The value (Brush) to set.</param>
        void SetCrosshairHorizontalLineStroke(Series series, Brush value);
        #endregion //SetCrosshairHorizontalLineStroke

        #region SetCrosshairVerticalLineStroke

        /// <summary>
        /// Sets the Crosshair Vertical Line Stroke property.
        /// </summary>
        /// <param name="series">The series whose Stroke property will be updated.</param>
        /// <param name="value">The value (Brush) to set.</param>
        void SetCrosshairVerticalLineStroke(Series series, Brush value);
        #endregion //SetCrosshairVerticalLineStroke

        #region SetCrosshairVerticalLineVisibility

        /// <summary>
        /// Determines visibility of the vertical line drawn towards the value of the data point closest to the cursor.
        /// </summary>
        /// <param name="series">The series whose VerticalLineVisibility property will be updated.</param>
        /// <param name="value">Visibility.Visible if the property is Visible, Visibility.Collapsed otherwise.</param>
        void SetCrosshairVerticalLineVisibility(Series series, Visibility value);
        #endregion //SetCrosshairVerticalLineVisibility

        #region SetCrosshairXAxisForeground

        /// <summary>
        /// Sets the Crosshair X-axis label foreground color property.
        /// </summary>
        /// <param name="series">The series whose XAxisForeground property will be updated.</param>
        /// <param name="value">The value (Brush) to set.</param>
        void SetCrosshairXAxisForeground(Series series, Brush value);
        #endregion //SetCrosshairXAxisForeground

        #region SetCrosshairXAxisBackground

        /// <summary>
        /// Sets the Crosshair X-axis label background color property.
        /// </summary>
        /// <param name="series">The series whose XAxisBackground property will be updated.</param>
        /// <param name="value">The value (Brush) to set.</param>
        void SetCrosshairXAxisBackground(Series series, Brush value);
        #endregion //SetCrosshairXAxisBackground

        #region SetCrosshairYAxisForeground

        /// <summary>
        /// Sets the Crosshair Y-axis label foreground color property.
        /// </summary>
        /// <param name="series">The series whose YAxisForeground property will be updated.</param>
        /// <param name="value">The value (Brush) to set.</param>
        void SetCrosshairYAxisForeground(Series series, Brush value);
        #endregion //SetCrosshairYAxisForeground

        #region SetCrosshairYAxisBackground

        /// <summary>
        /// Sets the Crosshair Y-axis label background color property.
        /// </summary>
        /// <param name="series">The series whose YAxisBackground property will be updated.</param>
        /// <param name="value">The value (Brush) to set.</param>
        void SetCrosshairYAxisBackground(Series series, Brush value);
        #endregion //SetCrosshairYAxisBackground

        #region SetCrosshairXAxisPrecision

        /// <summary>
        /// Sets the XAxisPrecision of the Crosshairs.
        /// </summary>
        /// <param name="series">The series whose XAxisPrecision will be updated.</param>
        /// <param name="value">The value (Int) to set.</param>
        void SetCrosshairXAxisPrecision(Series series, int value);
        #endregion //SetCrosshairXAxisPrecision

        #region SetCrosshairYAxisPrecision

        /// <summary>
        /// Sets the YAxisPrecision of the Crosshairs.
        /// </summary>
        /// <param name="series">The series whose YAxisPrecision will be updated.</param>
        /// <param name="value">The value (Int) to set.</param>
        void SetCrosshairYAxisPrecision(Series series, int value);
        #endregion //SetCrosshairYAxisPrecision

        #region SetCrosshairOnAxesEnabled

        /// <summary>
        /// Sets the OnAxesEnabled property of the Crosshairs. This property indicates whether Crosshair labels should be drawn on the axes or not
        /// </summary>
        /// <param name="series">The series whose CrosshairOnAxesEnabled will be updated.</param>
        /// <param name="value">True if X and Y Axis Crosshairs should be enabled, false otherwise.</param>
        void SetCrosshairOnAxesEnabled(Series series, bool value);
        #endregion //SetCrosshairOnAxesEnabled

        #region SetCrosshairSkipZeroValueFragments

        /// <summary>
        /// Sets the SkipZeroValueFragments property of the Crosshairs. This property indicates whether zero
        /// should be regarded as null value.
        /// </summary>
        /// <param name="series">The series whose CrosshairSkipZeroValueFragments will be updated.</param>
        /// <param name="value">True if zero values will be skipped, false otherwise.</param>
        void SetCrosshairSkipZeroValueFragments(Series series, bool value);
        #endregion //SetCrosshairSkipZeroValueFragments

        #region SetCrosshairSkipInvalidData

        /// <summary>
        /// Sets the SkipInvalidData property of the Crosshairs. This property indicates whether invalid data
        /// points should be skipped, i.e. not highlighted as point of interests by Crosshairs.
        /// </summary>
        /// <param name="series">The series whose CrosshairSkipInvalidData will be updated.</param>
        /// <param name="value">True if invalid data values will be skipped, false otherwise.</param>
        void SetCrosshairSkipInvalidData(Series series, bool value);
        #endregion //SetCrosshairSkipInvalidData

        #region SetCrosshairThickness

        /// <summary>
        /// Sets the thickness of the Crosshairs.
        /// </summary>
        /// <param name="series">The series whose Crosshair Thickness property will be set.</param>
        /// <param name="value">The thickness to set, in pixels.</param>
        void SetCrosshairThickness(Series series, double value);
        #endregion // SetCrosshairThickness

        #region SetFinalValuePrecision

        /// <summary>
        /// Sets the precision used to render labels.
        /// </summary>
        /// <param name="series">The series whose FinalValuePrecision property will be set.</param>
        /// <param name="value">The precision to use.</param>
        void SetFinalValuePrecision(Series series, int value);
        #endregion // SetFinalValuePrecision

        #region SetFinalValueForeground

        /// <summary>
        /// Sets the color used to render the label's text.
        /// </summary>
        /// <param name="series">The series whose FinalValueForeground property will be set.</param>
        /// <param name="value">The foreground color to use.</param>
        void SetFinalValueForeground(Series series, Brush value);
        #endregion // SetFinalValueForeground

        #region SetFinalValueBackground

        /// <summary>
        /// Sets the color used to render the label's background.
        /// </summary>
        /// <param name="series">The series whose FinalValueBackground property will be set.</param>
        /// <param name="value">The background color to use.</param>
        void SetFinalValueBackground(Series series, Brush value);
        #endregion // SetFinalValueBackground

        #region SetXMemberPath

        /// <summary>
        /// Sets the XMemberPath on the corresponding callout layer to be used for retrieving
        /// information on item's properties that are to be used as the callout value.
        /// </summary>
        /// <param name="series">The series whose XMemberPath property will be set.</param>
        /// <param name="value">The X member path to use.</param>
        void SetXMemberPath(Series series, string value);
        #endregion // SetXMemberPath

        #region SetYMemberPath

        /// <summary>
        /// Sets the YMemberPath on the corresponding callout layer to be used for retrieving
        /// information on item's properties that are to be used as the callout value.
        /// </summary>
        /// <param name="series">The series whose YMemberPath property will be set.</param>
        /// <param name="value">The Y member path to use.</param>
        void SetYMemberPath(Series series, string value);
        #endregion // SetYMemberPath

        #region SetLabelMemberPath

        /// <summary>
        /// Sets the LabelMemberPath on the corresponding callout layer to be used for retrieving
        /// information on item's properties that are to be used as the callout's label.
        /// </summary>
        /// <param name="series">The series whose LabelMemberPath property will be set.</param>
        /// <param name="value">The Label member path to use.</param>
        void SetLabelMemberPath(Series series, string value);
        #endregion // SetLabelMemberPath

        #region SetContentMemberPath

        /// <summary>
        /// Sets the ContentMemberPath on the corresponding callout layer to be used for retrieving
        /// information on item's properties that are to be used as the overal callout's content.
        /// </summary>
        /// <param name="series">The series whose ContentMemberPath property will be set.</param>
        /// <param name="value">The content member path to use.</param>
        void SetContentMemberPath(Series series, string value);
        #endregion // SetContentMemberPath

        #region SetCalloutsAllowedPositions

        /// <summary>
        /// Sets the set of positions allowed for the callout.
        /// </summary>
        /// <param name="series">The series whose CalloutsAllowedPositions property will be set.</param>
        /// 
        /// <param name="value">The allowed callout positions.</param>
        void SetCalloutsAllowedPositions(Series series, CalloutPlacementPositionsCollection value);
        #endregion // SetCalloutsAllowedPositions

        #region SetTargetSeries

        /// <summary>
        /// Sets the series whose items should cause display of callouts and final values from
        /// its associated layers.
        /// </summary>
        /// <param name="series">The series whose TargetSeries property will be set.</param>
        /// 
        /// <param name="value">The series to target the annotation for.</param>
        void SetTargetSeries(Series series, Series value);
        #endregion // SetTargetSeries

        #region SetCollisionChannel

        /// <summary>
        /// Sets the collision channel on the callout layer that was created.
        /// It is used to figure out callout collisions as well as callout mutual exclusion.
        /// </summary>
        /// <param name="series">The series whose CollisioChannel will be set.</param>
        /// <param name="value">The channel to be used for callout collision detection.</param>
        void SetCollisionChannel(Series series, string value);
        #endregion // SetCollisionChannel

        #region SetIsAutoCalloutBehaviorEnabled

        /// <summary>
        /// Sets the IsAutoCalloutBehaviorEnabled on the corresponding callout layer to indicate whether callout content should be auto-generated in the default manner.
        /// </summary>
        /// <param name="series">The series whose IsAutoCalloutBehaviorEnabled property will be set.</param>
        /// <param name="value">Whether to have AutoCallout Behavior enabled.</param>
        void SetIsAutoCalloutBehaviorEnabled(Series series, bool value);
        #endregion // SetIsAutoCalloutBehaviorEnabled

        #region SetGreedyCollisionMode

        /// <summary>
        /// Changes the collision approach of callout labels when colliding with something.
        /// </summary>
        /// <param name="series">The series whose GreedyCollisionMode property will be set.</param>
        /// <param name="value">Whether to make greedy labels.</param>
        void SetGreedyCollisionMode(Series series, bool value);
        #endregion // SetGreedyCollisionMode

        #region SetUseDedicatedLanes

        /// <summary>
        /// Changes whether labels should use personal lanes for collision detection.
        /// </summary>
        /// <param name="series">The series whose GreedyCollisionMode property will be set.</param>
        /// <param name="value">Whether to use dedicated lanes.</param>
        void SetUseDedicatedLanes(Series series, bool value);
        #endregion // SetUseDedicatedLanes

        #region SetValueMode

        /// <summary>
        /// Sets the ValueMode for the given series. It determines which final value should be used to define labels content for the final value layer.
        /// </summary>
        /// <param name="series">The series whose FinalValueMode will be set.</param>
        /// <param name="mode">The Value Mode to use.</param>
        void SetValueMode(Series series, ValueLayerValueMode mode);
        #endregion // SetValueMode

        #region SetValueAxisAnnotationEnabled

        /// <summary>
        /// Sets if the final value labels should show up on the y-axis annotation.
        /// </summary>
        /// <param name="series">The series it pertains to.</param>
        /// <param name="value">Whether to show the value on ythe y-axis annotation.</param>
        void SetValueAxisAnnotationEnabled(Series series, bool value);
        #endregion // SetValueAxisAnnotationEnabled

        #region SetUseLegend

        /// <summary>
        /// Toggles the visibility of the Value on the legend.
        /// </summary>
        /// <param name="series">The series it pertains to.</param>
        /// <param name="value">A Boolean indicating if the Value will be visible on the legend.</param>
        void SetUseLegend(Series series, bool value);
        #endregion //SetUseLegend

        #region SetIsDisabled

        /// <summary>
        /// Toggles whether the layer is disabled.
        /// </summary>
        /// <param name="series">The series whose layer will be disabled or enabled.</param>
        /// <param name="value">A Boolean indicating if the layer is disabled.</param>
        void SetIsDisabled(Series series, bool value);
        #endregion //SetIsDisabled

        #region SetTitle

        /// <summary>
        /// Sets the title of the layer.
        /// </summary>
        /// <param name="series">The series whose series legend Title will be set.</param>
        /// <param name="value">The title to be set.</param>
        void SetTitle(Series series, string value);
        #endregion //SetTitle

        #region SetLegendItemBadgeShape

        /// <summary>
        /// Sets the legend item badge shape property of the legend entry for the value line appearance.
        /// </summary>
        /// <param name="series">The series whose series legend item will be set.</param>
        /// <param name="value">The legend item shape to be set.</param>
        void SetLegendItemBadgeShape(Series series, LegendItemBadgeShape value);
        #endregion //SetLegendItemBadgeShape

        #region SetBrush

        /// <summary>
        /// Sets the color used to render the Value lines and callout leaders.
        /// </summary>
        /// <param name="series">The series whose ValueLine property will be set.</param>
        /// <param name="brush">The color to use when drawing the Value .</param>
        void SetBrush(Series series, Brush brush);
        #endregion // SetBrush

        #region SetDashArray

        /// <summary>
        /// Sets the increasing and decreasing dash style to be applied to the Value lines and callout leaders.
        /// </summary>
        /// <param name="series">The series whose ValueLine property will be set.</param>
        /// <param name="dashArray">An array of numbers that specify a dash pattern.</param>
        void SetDashArray(Series series, double[] dashArray);
        #endregion // SetDashArray
        #region IsCalloutLayer

        /// <summary>
        /// Determines if the series layer corresponds to a callout layer.
        /// </summary>
        /// <param name="series">The series to examine.</param>
        /// <returns>True if the layer corresponds to a callout layer, false otherwise.</returns>
        bool IsCalloutLayer(Series series);

        #endregion // IsCalloutLayer

        #region IsFinalValueLayer
        /// <summary>
        /// Determines if the series layer corresponds to a Final value layer.
        /// </summary>
        /// <param name="series">The series to examine.</param>
        /// <returns>True if the layer corresponds to a Final value layer, false otherwise.</returns>
        bool IsFinalValueLayer(Series series);

        #endregion // IsFinalValueLayer

        #region IsValueLayer
        /// <summary>
        /// Determines if the series layer corresponds to a Value layer.
        /// </summary>
        /// <param name="series">The series to examine.</param>
        /// <returns>True if the layer corresponds to a Value layer, false otherwise.</returns>
        bool IsValueLayer(Series series);
        #endregion // IsValueLayer

        #region IsCrosshairLayer
        /// <summary>
        /// Determines if the series layer corresponds to a crosshair layer.
        /// </summary>
        /// <param name="series">The series to examine.</param>
        /// <returns>True if the layer corresponds to a crosshair layer, false otherwise.</returns>
        bool IsCrosshairLayer(Series series);

        #endregion // IsCrosshairLayer

        #region IsTrendLineLayer
        /// <summary>
        /// Determines if the series layer corresponds to a TrendLine layer.
        /// </summary>
        /// <param name="series">The series to examine.</param>
        /// <returns>True if the layer corresponds to a TrendLine layer, false otherwise.</returns>
        bool IsTrendLineLayer(Series series);

        #endregion // IsTrendLineLayer

        #region Callout event handlers

        /// <summary>
        /// Attaches a handler to the CalloutStyleUpdating event of the corresponding callout layer.
        /// </summary>
        /// <param name="series">The callout layer.</param>
        /// <param name="raiseEventStyleUpdating">The handler to attach.</param>
        void AddCalloutStyleUpdating(Series series, CalloutStyleUpdatingEventHandler raiseEventStyleUpdating);

        /// <summary>
        /// Detaches a handler from the CalloutStyleUpdating event of the corresponding callout layer.
        /// </summary>
        /// <param name="series">The callout layer.</param>
        /// <param name="raiseEventStyleUpdating">The handler to detach.</param>
        void RemoveCalloutStyleUpdating(Series series, CalloutStyleUpdatingEventHandler raiseEventStyleUpdating);

        /// <summary>
        /// Attaches a handler to the CalloutRenderStyleUpdating event of the corresponding callout layer.
        /// </summary>
        /// <param name="series">The callout layer.</param>
        /// <param name="raiseEventStyleUpdating">The handler to attach.</param>
        void AddCalloutRenderStyleUpdating(Series series, CalloutRenderStyleUpdatingEventHandler raiseEventStyleUpdating);

        /// <summary>
        /// Detaches a handler from the CalloutRenderStyleUpdating event of the corresponding callout layer.
        /// </summary>
        /// <param name="series">The callout layer.</param>
        /// <param name="raiseEventStyleUpdating">The handler to detach.</param>
        void RemoveCalloutRenderStyleUpdating(Series series, CalloutRenderStyleUpdatingEventHandler raiseEventStyleUpdating);

        /// <summary>
        /// Attaches a handler to the CalloutLabelUpdating event of the corresponding callout layer.
        /// </summary>
        /// <param name="series">The callout layer.</param>
        /// <param name="raiseEventLabelUpdating">The handler to attach.</param>
        void AddCalloutLabelUpdating(Series series, CalloutLabelUpdatingEventHandler raiseEventLabelUpdating);

        /// <summary>
        /// Detaches a handler from the CalloutLabelUpdating event of the corresponding callout layer.
        /// </summary>
        /// <param name="series">The callout layer.</param>
        /// <param name="raiseEventLabelUpdating">The handler to detach.</param>
        void RemoveCalloutLabelUpdating(Series series, CalloutLabelUpdatingEventHandler raiseEventLabelUpdating);

        #endregion // Callout event handlers

        #region SetCalloutStyleUpdatingEventEnabled

        /// <summary>
        /// Sets the CalloutStyleUpdatingEventEnabled on the corresponding callout layer.
        /// </summary>
        /// <param name="series">The series whose CalloutStyleUpdatingEventEnabled property will be set.</param>
        /// <param name="calloutStyleUpdatingEventEnabled">A value indicating whether the CalloutStyleUpdating event will be enabled on the CalloutLayer.</param>
        void SetCalloutStyleUpdatingEventEnabled(Series series, bool calloutStyleUpdatingEventEnabled);

        #endregion //CalloutStyleUpdatingEventEnabled

        #region UseValueForAutoCalloutLabels

        /// <summary>
        /// Sets the UseValueForAutoCalloutLabels on the corresponding callout layer.
        /// </summary>
        /// <param name="series">The series whose UseValueForAutoCalloutLabels property will be set.</param>
        /// <param name="useValueForAutoCalloutLabels">A value indicating whether the auto-generated callout label should be populated using the main value of the item alone.</param>
        void SetUseValueForAutoCalloutLabels(Series series, bool useValueForAutoCalloutLabels);

        #endregion //UseValueForAutoCalloutLabels

       #region SetCalloutRenderStyleUpdatingEventEnabled

        /// <summary>
        /// Sets the CalloutRenderStyleUpdatingEventEnabled on the corresponding callout layer.
        /// </summary>
        /// <param name="series">The series whose CalloutRenderStyleUpdatingEventEnabled property will be set.</param>
        /// <param name="calloutStyleUpdatingEventEnabled">A value indicating whether the CalloutRenderStyleUpdating event will be enabled on the CalloutLayer.</param>
        void SetCalloutRenderStyleUpdatingEventEnabled(Series series, bool calloutStyleUpdatingEventEnabled);

        #endregion //CalloutStyleUpdatingEventEnabled

        #region IsDataToolTipLayer

        /// <summary>
        /// Determines whether the series layer corresponds to a DataToolTip layer.
        /// </summary>
        /// <param name="series">The series to examine.</param>
        /// <returns>True if the layer corresponds to a DataToolTip layer, false otherwise.</returns>
        bool IsDataToolTipLayer(Series series);

        #endregion // IsDataToolTipLayer

        #region UpdateDataToolTipPropertyByName

        /// <summary>
        /// Sets the DataToolTip properties based on the given propertyName.
        /// </summary>
        /// <param name="series">The DataToolTip layer to update.</param>
        /// <param name="propertyName">The name of the property to set.</param>
        /// <param name="value">The value to set.</param>
        void UpdateDataToolTipPropertyByName(Series series, string propertyName, object value);

        #endregion //UpdateDataToolTipPropertyByName

        #region GetIsAutoCalloutBehaviorEnabled

        /// <summary>
        /// Returns a boolean value if the IsAutoCalloutBehaviorEnabled has been enabled on a callout layer.
        /// </summary>
        /// <param name="series">The series that the callout layer is bound to.</param>
        /// <returns>The boolean value on whether the IsAutoCalloutBehaviorEnabled has been enabled.</returns>
        bool GetIsAutoCalloutBehaviorEnabled(Series series);

        #endregion //GetIsAutoCalloutBehaviorEnabled

        #region GetValueMode

        /// <summary>
        /// Returns the ValueMode of the Value Layer.
        /// </summary>
        /// <param name="series">The series that the value layer is bound to.</param>
        /// <returns>The ValueMode enumeration of the annotation layer.</returns>
        ValueLayerValueMode GetValueMode(Series series);

        #endregion //GetValueMode
        #region SetCollisionMode

        /// <summary>
        /// Sets the CollisionMode on the corresponding callout layer.
        /// </summary>
        /// <param name="series">The series whose CollisionMode property will be set.</param>
        /// <param name="collisionMode">The CollisionMode to use.</param>
        void SetCollisionMode(Series series, CalloutCollisionMode collisionMode);
        /// <summary>
        /// Each factory returns its new layer typed only as object, so callers must cast it before
        /// treating it as a Series.
        /// </summary>
        object CreateCrosshairLayer();
        /// <summary>
        /// Creates a layer that shows value lines.
        /// </summary>
        object CreateValueLayer();
        /// <summary>
        /// Creates a callout layer. Its member paths, collision channel and callout events are
        /// configured through the setters above.
        /// </summary>
        object CreateCalloutLayer();
        /// <summary>
        /// Creates a final value layer.
        /// </summary>
        object CreateFinalValueLayer();
        /// <summary>
        /// Creates a trend line layer.
        /// </summary>
        object CreateTrendLineLayer();
        /// <summary>
        /// Creates a user annotation layer.
        /// </summary>
        object CreateUserAnnotationLayer();
        /// <summary>
        /// Creates the tooltip layer that goes with user annotations.
        /// </summary>
        object CreateUserAnnotationToolTipLayer();
        #endregion

        /// <summary>
        /// Resets the user annotation layer that belongs to the given series.
        /// </summary>
        void ResetUserAnnotationLayer(Series series);

		#region SetUseItemColorForFill
		/// <summary>
        /// Sets if the labels should use item color for backgroud.
        /// </summary>
        /// <param name="series">The series it pertains to.</param>
        /// <param name="value">Whether to show item color for background on the labels.</param>
        void SetUseItemColorForFill(Series series, bool value);
        #endregion // SetUseItemColorForFill

		#region SetUseItemColorForOutline
		/// <summary>
        /// Sets if the labels should use item color for outline.
        /// </summary>
        /// <param name="series">The series it pertains to.</param>
        /// <param name="value">Whether to show item color for outline on the labels.</param>
        void SetUseItemColorForOutline(Series series, bool value);
        #endregion // SetUseItemColorForOutline

		#region SetUseAutoContrastingLabelColors
		/// <summary>
        /// Sets if the labels should use automatically contrasting colors.
        /// </summary>
        /// <param name="series">The series it pertains to.</param>
        /// <param name="value">Whether to use auto contrasting label colors.</param>
        void SetUseAutoContrastingLabelColors(Series series, bool value);
        #endregion // SetUseAutoContrastingLabelColors

		#region SetCalloutStrokeThickness
		/// <summary>
        /// Sets thickness of the callout outline.
        /// </summary>
        /// <param name="series">The series it pertains to.</param>
        /// <param name="value">THe thickness of the callout outline.</param>
        void SetCalloutStrokeThickness(Series series, double value);
        #endregion // SetCalloutStrokeThickness

        #region SetCalloutBackground

        /// <summary>
        /// Sets the main callout background used when collisions do not occur anywhere close.
        /// </summary>
        /// <param name="series">The series whose CalloutBackground property will be set.</param>
        /// <param name="brush">The color to use when filling the final value callouts.</param>
        void SetCalloutBackground(Series series, Brush brush);
        #endregion // SetCalloutBackground

        #region SetCalloutFont

        /// <summary>
        /// Sets the font information for the text in the callouts.
        /// </summary>
        /// <param name="series">The series whose callout font information will be set.</param>
        /// <param name="fontInfo">The new font information for the callouts.</param>
        void SetCalloutTextStyle(Series series, FontInfo fontInfo);
     #endregion //SetCalloutFont

        #region SetAutoCalloutLabelPrecision

        /// <summary>
        /// Sets the precision on the corresponding callout layer to be used for computing the auto-generated callout's text for numbers.
        /// </summary>
        /// <param name="series">The series whose AutoCalloutLabelPrecision property will be set.</param>
        /// <param name="value">The auto callout label precision to use.</param>
        void SetAutoCalloutLabelPrecision(Series series, int value);
        #endregion // SetAutoCalloutLabelPrecision

 #region SetCalloutLightColor

        /// <summary>
        /// Sets the main callout background used when collisions happen very close.
        /// </summary>
        /// <param name="series">The series whose CalloutLightColor property will be set.</param>
        /// <param name="lightColor">The color to use when drawing the final value callouts.</param>
        void SetCalloutLightColor(Series series, Brush lightColor);
        #endregion // SetCalloutLightColor

 #region SetCalloutDarkColor

        /// <summary>
        /// Sets the main callout background used when collisions are very close but dark labels are chosen.
        /// </summary>
        /// <param name="series">The series whose CalloutDarkColor property will be set.</param>
        /// <param name="darkColor">The color to use when drawing the final value callouts.</param>
        void SetCalloutDarkColor(Series series, Brush darkColor);
        #endregion // SetCalloutDarkColor

 #region SetCalloutLeaderBrush

        /// <summary>
        /// Sets the brush used to draw the leader from a callout to its pivot point.
        /// </summary>
        /// <param name="series">The series whose CalloutLeaderBrush property will be set.</param>
        /// <param name="brush">The fill brush used by the leader.</param>
        void SetCalloutLeaderBrush(Series series, Brush brush);
        #endregion // SetCalloutLeaderBrush

 #region SetCalloutOutline

        /// <summary>
        /// Sets the main callout background used when collisions do not occur anywhere close.
        /// </summary>
        /// <param name="series">The series whose CalloutOutline property will be set.</param>
        /// <param name="brush">The color to use when drawing the final value callouts.</param>
        void SetCalloutOutline(Series series, Brush brush);
        #endregion // SetCalloutOutline

 #region SetCalloutTextColor

        /// <summary>
        /// Sets the brush used to fill all callout text. Setting to null will draw the solid color highlights surrounding the general main text (thus creating a halo effect).
        /// </summary>
        /// <param name="series">The series whose CalloutTextColor property will be set.</param>
        /// <param name="brush">The text brush to use.</param>
        void SetCalloutTextColor(Series series, Brush brush);
        #endregion // SetCalloutTextColor

   #region SetShouldTruncateOnBoundaryCollisions

        /// <summary>
        /// Sets whether we should truncate callouts that are on index 0 or last index.
        /// </summary>
        /// <param name="series">The series whose ShouldTruncateOnBoundaryCollisions property will be set.</param>
        /// <param name="value">A boolean determining whether we should auto-truncate against boundary collisions.</param>
        void SetShouldTruncateOnBoundaryCollisions(Series series, bool value);

        #endregion // SetShouldTruncateOnBoundaryCollisions

        #region SetTrendLineType

        /// <summary>
        /// Sets the type of the trend line.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <param name="trendLineType">The trend line type.</param>
        void SetTrendLineType(Series series, TrendLineType trendLineType);
        #endregion // SetTrendLineType

        #region SetTrendLineTarget

        /// <summary>
        /// Sets the target series of the trend line.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <param name="target">The target series of the trend line.</param>
        void SetTrendLineTarget(Series series, Series target);
        #endregion // SetTrendLineTarget

        #region SetTrendLineBrush

        /// <summary>
        /// Sets the brush of the trend line.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <param name="brush">The trend line brush.</param>
        void SetTrendLineBrush(Series series, Brush brush);
        #endregion // SetTrendLineBrush

        #region SetTrendLineDashArray

        /// <summary>
        /// Sets the stroke of the trend line.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <param name="dashArray">The trend line dash array.</param>
        void SetTrendLineDashArray(Series series, DoubleCollection dashArray);
        #endregion // SetTrendLineDashArray

        #region SetTrendLineDashCap

        /// <summary>
        /// Sets the dash cap of the trend line.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <param name="dashCap">The dash cap of the trend line.</param>
        void SetTrendLineDashCap(Series series, PenLineCap dashCap);
        #endregion

        #region SetTrendLineThickness

        /// <summary>
        /// Sets the thickness of the trend line.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <param name="thickness">The trend line thickness.</param>
        void SetTrendLineThickness(Series series, double thickness);
        #endregion // SetTrendLineThickness

        #region GetTrendLineType

        /// <summary>
        /// Returns the type of the trend line.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <returns>The trend line type.</returns>
        TrendLineType GetTrendLineType(Series series);
        #endregion // GetTrendLineType

        #region Toolbars support
        /// <summary>
        /// The appearance mode is passed as a string, so unknown values are not caught at compile
        /// time.
        /// </summary>
        void SetAppearanceMode(Series series, string appearanceMode);
        /// <summary>
        /// The flow id identifies which annotation flow to cancel.
        /// </summary>
        void CancelAnnotationFlow(Series series, string annotationFlowId);
        /// <summary>
        /// Completes an annotation flow using the information the user has entered.
        /// </summary>
        void FinishAnnotationFlow(Series series, UserAnnotationInformation info);
        /// <summary>
        /// Serializes the annotations on this layer to a JSON string.
        /// </summary>
        string SaveAnnotationsToJson(Series layer);
        /// <summary>
        /// Reads annotations back from a JSON string such as one produced by SaveAnnotationsToJson.
        /// </summary>
        void LoadAnnotationsFromJson(Series layer, string jsonString);
        #endregion

    }

}
