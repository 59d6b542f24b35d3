/*
 * Routes property changes on the data tooltip layer to the work each one needs.
 * PropertyUpdatedOverride first lets the base layer handle the change. It then either re-renders
 * the series, resolves the grouping and grouped-position modes into their Actual properties, or
 * tells the tooltip view that the series viewer changed. The long list of legend-style text,
 * format, summary, badge and units settings goes to OnDataLegendPropertyChanged instead. That
 * method records each setting's name and latest value, with values set on the layer kept apart
 * from values sent by any other sender, and then re-renders.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MS = System.Windows.Shapes;
using Synetors.Collections;
using Synetors.Controls.Charts.Util;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Charts
{
    public partial class DataToolTipLayer : AnnotationLayer
    {
        #region Methods

        #region Overrides

        /// <summary>
        /// Called when a property has been updated on the layer.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            // Runs the base layer's handling before any of the layer-specific work below.
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            switch (propertyName)
            {
                case TargetAxisPropertyName:
                case UseInterpolationPropertyName:
                case ToolTipStylePropertyName:
                case PointerToolTipStylePropertyName:
                    // Each of these four settings leads straight to a re-render. The same
                    // RenderSeries(true) call also follows the tooltip background and border cases
                    // and ends every legend-style update.
                    this.RenderSeries(true);
                    break;

                case GroupingModePropertyName:
                    // GroupingMode is only the requested value. The resolved result is stored in
                    // ActualGroupingMode, and only the ActualGroupingMode case re-renders, so the
                    // redraw happens only if that assignment is reported back through this
                    // override.
                    this.ActualGroupingMode = this.ResolveGroupingMode();
                    break;


                                // Re-renders when the resolved grouping mode changes, whether it
                                // was set directly or produced by resolving GroupingMode above.
                                case ActualGroupingModePropertyName:
                    this.RenderSeries(true);
                    break;
                case GroupedPositionModeXPropertyName:
                    // Follows the same pattern as grouping mode: the requested X and Y position
                    // modes are each resolved on their own into their Actual properties. No case
                    // in this switch handles either Actual property.
                    this.ActualGroupedPositionModeX = this.ResolveGroupedPositionModeX();
                    break;
                case GroupedPositionModeYPropertyName:
                    this.ActualGroupedPositionModeY = this.ResolveGroupedPositionModeY();
                    break;

                case SeriesViewerPropertyName:
                    // Only the tooltip view is told of the new series viewer; this case requests
                    // no re-render.
                    this.DataTooltipView.OnSeriesViewerChanged();
                    break;

                // Every property in this long list is handled the same way, whatever it controls.
                // Its name and new value are recorded for legend-style rendering, and then the
                // series are redrawn.
                case ShouldUpdateWhenSeriesDataChangesPropertyName:
                case IncludedSeriesPropertyName:
                case ExcludedSeriesPropertyName:
                case IncludedColumnsPropertyName:
                case ExcludedColumnsPropertyName:
                case LayoutModePropertyName:
                case ValueFormatAbbreviationPropertyName:
                case ValueFormatMaxFractionsPropertyName:
                case ValueFormatMinFractionsPropertyName:
                case ValueFormatModePropertyName:
                case ValueFormatCulturePropertyName:
                case ValueFormatUseGroupingPropertyName:
                case ValueFormatStringPropertyName:
                case ValueFormatSpecifiersPropertyName:
                case ValueRowMarginPropertyName:
                case ValueRowVisiblePropertyName:
                case ValueTextWhenMissingDataPropertyName:
                case ValueTextUseSeriesColorsPropertyName:
                case ValueTextMarginPropertyName:
                case ValueTextColorPropertyName:
                case ValueTextFontFamilyPropertyName:
                case ValueTextFontSizePropertyName:
                case ValueTextFontStretchPropertyName:
                case ValueTextFontStylePropertyName:
                case ValueTextFontWeightPropertyName:
                case HeaderFormatStringPropertyName:
                case HeaderFormatSpecifiersPropertyName:
                case HeaderFormatCulturePropertyName:
                case HeaderFormatDatePropertyName:
                case HeaderFormatTimePropertyName:
                case HeaderTextPropertyName:
                case HeaderTextColorPropertyName:
                case HeaderTextMarginPropertyName:
                case HeaderRowMarginPropertyName:
                case HeaderRowVisiblePropertyName:
                case HeaderTextFontFamilyPropertyName:
                case HeaderTextFontSizePropertyName:
                case HeaderTextFontStretchPropertyName:
                case HeaderTextFontStylePropertyName:
                case HeaderTextFontWeightPropertyName:
                case GroupTextColorPropertyName:
                case GroupTextMarginPropertyName:
                case GroupRowMarginPropertyName:
                case GroupRowVisiblePropertyName:
                case GroupTextFontFamilyPropertyName:
                case GroupTextFontSizePropertyName:
                case GroupTextFontStretchPropertyName:
                case GroupTextFontStylePropertyName:
                case GroupTextFontWeightPropertyName:
                case SummaryTitleTextColorPropertyName:
                case SummaryTitleTextFontFamilyPropertyName:
                case SummaryTitleTextFontSizePropertyName:
                case SummaryTitleTextFontStretchPropertyName:
                case SummaryTitleTextFontStylePropertyName:
                case SummaryTitleTextFontWeightPropertyName:
                case SummaryTypePropertyName:
                case SummaryTitleTextPropertyName:
                case SummaryTitleTextMarginPropertyName:
                case SummaryRowMarginPropertyName:
                case SummaryValueTextColorPropertyName:
                case SummaryValueTextFontFamilyPropertyName:
                case SummaryValueTextFontSizePropertyName:
                case SummaryValueTextFontStretchPropertyName:
                case SummaryValueTextFontStylePropertyName:
                case SummaryValueTextFontWeightPropertyName:
                case SummaryLabelTextPropertyName:
                case SummaryLabelTextColorPropertyName:
                case SummaryLabelTextFontFamilyPropertyName:
                case SummaryLabelTextFontSizePropertyName:
                case SummaryLabelTextFontStretchPropertyName:
                case SummaryLabelTextFontStylePropertyName:
                case SummaryLabelTextFontWeightPropertyName:
                case SummaryUnitsTextPropertyName:
                case SummaryUnitsTextColorPropertyName:
                case SummaryUnitsTextFontFamilyPropertyName:
                case SummaryUnitsTextFontSizePropertyName:
                case SummaryUnitsTextFontStretchPropertyName:
                case SummaryUnitsTextFontStylePropertyName:
                case SummaryUnitsTextFontWeightPropertyName:
                case BadgeMarginPropertyName:
                case BadgeShapePropertyName:
                case UnitsDisplayModePropertyName:
                case UnitsTextPropertyName:
                case UnitsTextColorPropertyName:
                case UnitsTextMarginPropertyName:
                case UnitsTextFontFamilyPropertyName:
                case UnitsTextFontSizePropertyName:
                case UnitsTextFontStretchPropertyName:
                case UnitsTextFontStylePropertyName:
                case UnitsTextFontWeightPropertyName:
                case TitleTextMarginPropertyName:
                case TitleTextColorPropertyName:
                case TitleTextFontFamilyPropertyName:
                case TitleTextFontSizePropertyName:
                case TitleTextFontStretchPropertyName:
                case TitleTextFontStylePropertyName:
                case TitleTextFontWeightPropertyName:
                case LabelDisplayModePropertyName:
                case LabelTextColorPropertyName:
                case LabelTextMarginPropertyName:
                case LabelTextFontFamilyPropertyName:
                case LabelTextFontSizePropertyName:
                case LabelTextFontStretchPropertyName:
                case LabelTextFontStylePropertyName:
                case LabelTextFontWeightPropertyName:
                    // The sender is passed on unchanged so the callee can tell whether this layer
                    // itself raised the change.
                    this.OnDataLegendPropertyChanged(sender, propertyName, oldValue, newValue);
                    break;


                // The tooltip frame's background, border brush and border thickness trigger a
                // re-render just as the style properties above do. Unlike the legend-style
                // settings, they are not recorded.
                case ToolTipBackgroundPropertyName:
                case ToolTipBorderBrushPropertyName:
                case ToolTipBorderThicknessPropertyName:
                    this.RenderSeries(true);
                    break;




            }
        }

        #endregion // Overrides

        #region Datalegend-ish methods
        
        /// <summary>
        /// Handles property changes from the DataLegendOverlay layer.
        /// </summary>
        /// <param name="sender">The object sending the property changed.</param>
        /// <param name="propertyName">The name of the property changed.</param>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        private void OnDataLegendPropertyChanged(object sender, string propertyName, object oldValue, object newValue)
        {
            // Values set on this layer and values sent by any other sender are kept in two
            // separate dictionary-and-list pairs. This way a change from one source never
            // overwrites the other source's entry for the same property name.
            if (sender == this)
            {
                // The list holds each property name once, in the order it was first seen, while
                // the dictionary holds only its latest value. For example, setting ValueTextColor
                // twice on the layer adds ValueTextColor to the list once, and the dictionary ends
                // up holding the second value.
                if (!this._dataLegendOverlaysByDataTooltipLayer.ContainsKey(propertyName))
                {
                    this._dataLegendOverlaysListByDataTooltipLayer.Add(propertyName);
                    this._dataLegendOverlaysByDataTooltipLayer.Add(propertyName, newValue);
                }
                else
                {
                    this._dataLegendOverlaysByDataTooltipLayer[propertyName] = newValue;
                }
            }
            else
            {
                // Uses the same first-seen ordering and latest-value bookkeeping as above, but for
                // changes from any sender other than this layer.
                if (!this._dataLegendOverlays.ContainsKey(propertyName))
                {
                    this._dataLegendOverlaysList.Add(propertyName);
                    this._dataLegendOverlays.Add(propertyName, newValue);
                }
                else
                {
                    this._dataLegendOverlays[propertyName] = newValue;
                }
            }


            // Re-renders after every recorded change, even a repeated or unchanged value, because
            // newValue is never compared with oldValue.
            this.RenderSeries(true);



        }

        #endregion // Datalegend-ish methods

        #endregion // Methods
    }
}
