using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Markup;
using Synetors.Primitives;
using Synetors.ComponentModel;
using Synetors.DataVisualization.Toolbar.Annotations.DataToolTipLayers;
using Synetors.Windows.DataVisualization;
using Synetors.Windows.DataVisualization.Toolbar.Annotations.DataToolTipLayers;
using Synetors.Controls.Charts.Util;
#if WPF
using System.Windows.Automation;
using System.Windows.Automation.Peers;
#else
using Brushes = System.Windows.Media.Brushes;
#endif

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Provides the ability to render a tooltip on top of a <see cref="XamDataChart"/>.
    /// </summary>
    public partial class DataToolTipLayer : AnnotationLayer
    {
        internal void UpdatePropertyByName(string propertyName, object value)
        {
            switch (propertyName)
            {
                case GroupingModePropertyName:
                    this.GroupingMode = (DataToolTipLayerGroupingMode)value;
                    break;
                case PositionOffsetXPropertyName:
                    this.PositionOffsetX = (double)value;
                    break;
                case PositionOffsetYPropertyName:
                    this.PositionOffsetY = (double)value;
                    break;
                case DefaultPositionOffsetXPropertyName:
                    this.DefaultPositionOffsetX = (double)value;
                    break;
                case DefaultPositionOffsetYPropertyName:
                    this.DefaultPositionOffsetY = (double)value;
                    break;
                case GroupedPositionModeXPropertyName:
                    this.GroupedPositionModeX = (DataTooltipGroupedPositionX)value;
                    break;
                case GroupedPositionModeYPropertyName:
                    this.GroupedPositionModeY = (DataTooltipGroupedPositionY)value;
                    break;
                case ShouldUpdateWhenSeriesDataChangesPropertyName:
                    this.ShouldUpdateWhenSeriesDataChanges = (bool)value;
                    break;
                case IncludedSeriesPropertyName:
                    this.IncludedSeries = (string[])value;
                    break;
                case ExcludedSeriesPropertyName:
                    this.ExcludedSeries = (string[])value;
                    break;
                case IncludedColumnsPropertyName:
                    this.IncludedColumns = (string[])value;
                    break;
                case ExcludedColumnsPropertyName:
                    this.ExcludedColumns = (string[])value;
                    break;
                case ValueFormatAbbreviationPropertyName:
                    this.ValueFormatAbbreviation = (DataAbbreviationMode)value;
                    break;
                case ValueFormatMaxFractionsPropertyName:
                    this.ValueFormatMaxFractions = (int)value;
                    break;
                case ValueFormatMinFractionsPropertyName:
                    this.ValueFormatMinFractions = (int)value;
                    break;
                case ValueFormatModePropertyName:
                    this.ValueFormatMode = (DataLegendValueMode)value;
                    break;
                case ValueFormatCulturePropertyName:
                    this.ValueFormatCulture = (string)value;
                    break;
                case ValueFormatUseGroupingPropertyName:
                    this.ValueFormatUseGrouping = (bool)value;
                    break;
                case ValueFormatStringPropertyName:
                    this.ValueFormatString = (string)value;
                    break;
                case ValueFormatSpecifiersPropertyName:
                    this.ValueFormatSpecifiers = (object[])value;
                    break;
                case ValueRowMarginPropertyName:
                    this.ValueRowMargin = (Thickness)value;
                    break;
                case ValueRowVisiblePropertyName:
                    this.ValueRowVisible = (bool)value;
                    break;
                case ValueTextWhenMissingDataPropertyName:
                    this.ValueTextWhenMissingData = (string)value;
                    break;
                case ValueTextUseSeriesColorsPropertyName:
                    this.ValueTextUseSeriesColors = (bool)value;
                    break;
                case ValueTextMarginPropertyName:
                    this.ValueTextMargin = (Thickness)value;
                    break;
                case ValueTextColorPropertyName:
                    this.ValueTextColor = (Brush)value;
                    break;
                case ValueTextFontFamilyPropertyName:
                    this.ValueTextFontFamily = (FontFamily)value;
                    break;
                case ValueTextFontSizePropertyName:
                    this.ValueTextFontSize = (double)value;
                    break;
                case ValueTextFontStretchPropertyName:
                    this.ValueTextFontStretch = (FontStretch)value;
                    break;
                case ValueTextFontStylePropertyName:
                    this.ValueTextFontStyle = (FontStyle)value;
                    break;
                case ValueTextFontWeightPropertyName:
                    this.ValueTextFontWeight = (FontWeight)value;
                    break;
                case HeaderFormatStringPropertyName:
                    this.HeaderFormatString = (string)value;
                    break;
                case HeaderFormatSpecifiersPropertyName:
                    this.HeaderFormatSpecifiers = (object[])value;
                    break;
                case HeaderFormatCulturePropertyName:
                    this.HeaderFormatCulture = (string)value;
                    break;
                case HeaderFormatDatePropertyName:
                    this.HeaderFormatDate = (DataLegendHeaderDateMode)value;
                    break;
                case HeaderFormatTimePropertyName:
                    this.HeaderFormatTime = (DataLegendHeaderTimeMode)value;
                    break;
                case HeaderTextPropertyName:
                    this.HeaderText = (string)value;
                    break;
                case HeaderTextColorPropertyName:
                    this.HeaderTextColor = (Brush)value;
                    break;
                case HeaderTextMarginPropertyName:
                    this.HeaderTextMargin = (Thickness)value;
                    break;
                case HeaderRowMarginPropertyName:
                    this.HeaderRowMargin = (Thickness)value;
                    break;
                case HeaderRowVisiblePropertyName:
                    this.HeaderRowVisible = (bool)value;
                    break;
                case HeaderTextFontFamilyPropertyName:
                    this.HeaderTextFontFamily = (FontFamily)value;
                    break;
                case HeaderTextFontSizePropertyName:
                    this.HeaderTextFontSize = (double)value;
                    break;
                case HeaderTextFontStretchPropertyName:
                    this.HeaderTextFontStretch = (FontStretch)value;
                    break;
                case HeaderTextFontStylePropertyName:
                    this.HeaderTextFontStyle = (FontStyle)value;
                    break;
                case HeaderTextFontWeightPropertyName:
                    this.HeaderTextFontWeight = (FontWeight)value;
                    break;
                case LayoutModePropertyName:
                    this.LayoutMode = (DataLegendLayoutMode)value;
                    break;
                case GroupTextColorPropertyName:
                    this.GroupTextColor = (Brush)value;
                    break;
                case GroupTextMarginPropertyName:
                    this.GroupTextMargin = (Thickness)value;
                    break;
                case GroupRowMarginPropertyName:
                    this.GroupRowMargin = (Thickness)value;
                    break;
                case GroupRowVisiblePropertyName:
                    this.GroupRowVisible = (bool)value;
                    break;
                case GroupTextFontFamilyPropertyName:
                    this.GroupTextFontFamily = (FontFamily)value;
                    break;
                case GroupTextFontSizePropertyName:
                    this.GroupTextFontSize = (double)value;
                    break;
                case GroupTextFontStretchPropertyName:
                    this.GroupTextFontStretch = (FontStretch)value;
                    break;
                case GroupTextFontStylePropertyName:
                    this.GroupTextFontStyle = (FontStyle)value;
                    break;
                case GroupTextFontWeightPropertyName:
                    this.GroupTextFontWeight = (FontWeight)value;
                    break;
                case SummaryTitleTextColorPropertyName:
                    this.SummaryTitleTextColor = (Brush)value;
                    break;
                case SummaryTitleTextFontFamilyPropertyName:
                    this.SummaryTitleTextFontFamily = (FontFamily)value;
                    break;
                case SummaryTitleTextFontSizePropertyName:
                    this.SummaryTitleTextFontSize = (double)value;
                    break;
                case SummaryTitleTextFontStretchPropertyName:
                    this.SummaryTitleTextFontStretch = (FontStretch)value;
                    break;
                case SummaryTitleTextFontStylePropertyName:
                    this.SummaryTitleTextFontStyle = (FontStyle)value;
                    break;
                case SummaryTitleTextFontWeightPropertyName:
                    this.SummaryTitleTextFontWeight = (FontWeight)value;
                    break;
                case SummaryTypePropertyName:
                    this.SummaryType = (DataLegendSummaryType)value;
                    break;
                case SummaryTitleTextPropertyName:
                    this.SummaryTitleText = (string)value;
                    break;
                case SummaryTitleTextMarginPropertyName:
                    this.SummaryTitleTextMargin = (Thickness)value;
                    break;
                case SummaryRowMarginPropertyName:
                    this.SummaryRowMargin = (Thickness)value;
                    break;
                case SummaryValueTextColorPropertyName:
                    this.SummaryValueTextColor = (Brush)value;
                    break;
                case SummaryValueTextFontFamilyPropertyName:
                    this.SummaryValueTextFontFamily = (FontFamily)value;
                    break;
                case SummaryValueTextFontSizePropertyName:
                    this.SummaryValueTextFontSize = (double)value;
                    break;
                case SummaryValueTextFontStretchPropertyName:
                    this.SummaryValueTextFontStretch = (FontStretch)value;
                    break;
                case SummaryValueTextFontStylePropertyName:
                    this.SummaryValueTextFontStyle = (FontStyle)value;
                    break;
                case SummaryValueTextFontWeightPropertyName:
                    this.SummaryValueTextFontWeight = (FontWeight)value;
                    break;
                case SummaryLabelTextPropertyName:
                    this.SummaryLabelText = (string)value;
                    break;
                case SummaryLabelTextColorPropertyName:
                    this.SummaryLabelTextColor = (Brush)value;
                    break;
                case SummaryLabelTextFontFamilyPropertyName:
                    this.SummaryLabelTextFontFamily = (FontFamily)value;
                    break;
                case SummaryLabelTextFontSizePropertyName:
                    this.SummaryLabelTextFontSize = (double)value;
                    break;
                case SummaryLabelTextFontStretchPropertyName:
                    this.SummaryLabelTextFontStretch = (FontStretch)value;
                    break;
                case SummaryLabelTextFontStylePropertyName:
                    this.SummaryLabelTextFontStyle = (FontStyle)value;
                    break;
                case SummaryLabelTextFontWeightPropertyName:
                    this.SummaryLabelTextFontWeight = (FontWeight)value;
                    break;
                case SummaryUnitsTextPropertyName:
                    this.SummaryUnitsText = (string)value;
                    break;
                case SummaryUnitsTextColorPropertyName:
                    this.SummaryUnitsTextColor = (Brush)value;
                    break;
                case SummaryUnitsTextFontFamilyPropertyName:
                    this.SummaryUnitsTextFontFamily = (FontFamily)value;
                    break;
                case SummaryUnitsTextFontSizePropertyName:
                    this.SummaryUnitsTextFontSize = (double)value;
                    break;
                case SummaryUnitsTextFontStretchPropertyName:
                    this.SummaryUnitsTextFontStretch = (FontStretch)value;
                    break;
                case SummaryUnitsTextFontStylePropertyName:
                    this.SummaryUnitsTextFontStyle = (FontStyle)value;
                    break;
                case SummaryUnitsTextFontWeightPropertyName:
                    this.SummaryUnitsTextFontWeight = (FontWeight)value;
                    break;
                case BadgeMarginPropertyName:
                    this.BadgeMargin = (Thickness)value;
                    break;
                case BadgeShapePropertyName:
                    this.BadgeShape = (LegendItemBadgeShape)value;
                    break;
                case UnitsDisplayModePropertyName:
                    this.UnitsDisplayMode = (DataLegendUnitsMode)value;
                    break;
                case UnitsTextPropertyName:
                    this.UnitsText = (string)value;
                    break;
                case UnitsTextColorPropertyName:
                    this.UnitsTextColor = (Brush)value;
                    break;
                case UnitsTextMarginPropertyName:
                    this.UnitsTextMargin = (Thickness)value;
                    break;
                case UnitsTextFontFamilyPropertyName:
                    this.UnitsTextFontFamily = (FontFamily)value;
                    break;
                case UnitsTextFontSizePropertyName:
                    this.UnitsTextFontSize = (double)value;
                    break;
                case UnitsTextFontStretchPropertyName:
                    this.UnitsTextFontStretch = (FontStretch)value;
                    break;
                case UnitsTextFontStylePropertyName:
                    this.UnitsTextFontStyle = (FontStyle)value;
                    break;
                case UnitsTextFontWeightPropertyName:
                    this.UnitsTextFontWeight = (FontWeight)value;
                    break;
                case TitleTextMarginPropertyName:
                    this.TitleTextMargin = (Thickness)value;
                    break;
                case TitleTextColorPropertyName:
                    this.TitleTextColor = (Brush)value;
                    break;
                case TitleTextFontFamilyPropertyName:
                    this.TitleTextFontFamily = (FontFamily)value;
                    break;
                case TitleTextFontSizePropertyName:
                    this.TitleTextFontSize = (double)value;
                    break;
                case TitleTextFontStretchPropertyName:
                    this.TitleTextFontStretch = (FontStretch)value;
                    break;
                case TitleTextFontStylePropertyName:
                    this.TitleTextFontStyle = (FontStyle)value;
                    break;
                case TitleTextFontWeightPropertyName:
                    this.TitleTextFontWeight = (FontWeight)value;
                    break;
                case LabelDisplayModePropertyName:
                    this.LabelDisplayMode = (DataLegendLabelMode)value;
                    break;
                case LabelTextColorPropertyName:
                    this.LabelTextColor = (Brush)value;
                    break;
                case LabelTextMarginPropertyName:
                    this.LabelTextMargin = (Thickness)value;
                    break;
                case LabelTextFontFamilyPropertyName:
                    this.LabelTextFontFamily = (FontFamily)value;
                    break;
                case LabelTextFontSizePropertyName:
                    this.LabelTextFontSize = (double)value;
                    break;
                case LabelTextFontStretchPropertyName:
                    this.LabelTextFontStretch = (FontStretch)value;
                    break;
                case LabelTextFontStylePropertyName:
                    this.LabelTextFontStyle = (FontStyle)value;
                    break;
                case LabelTextFontWeightPropertyName:
                    this.LabelTextFontWeight = (FontWeight)value;
                    break;
                case ToolTipBorderThicknessPropertyName:
                    this.ToolTipBorderThickness = (double)value;
                    break;
                case ToolTipBorderBrushPropertyName:
                    this.ToolTipBorderBrush = (Brush)value;
                    break;
                case ToolTipBackgroundPropertyName:
                    this.ToolTipBackground = (Brush)value;
                    break;
            }
        }

        private void OverlayDataLegendProperties(IDataLegend legend)
        {
            for (int i = 0; i < _dataLegendOverlaysListByDataTooltipLayer.Count; i++)
            {
                var propertyName = _dataLegendOverlaysListByDataTooltipLayer[i];
                legend.UpdatePropertyByName(propertyName,
                                             _dataLegendOverlaysByDataTooltipLayer[propertyName]);
            }

            for (int i = 0; i < _dataLegendOverlaysList.Count; i++)
            {
                var propertyName = _dataLegendOverlaysList[i];
                if(!_dataLegendOverlaysByDataTooltipLayer.ContainsKey(propertyName))
                    legend.UpdatePropertyByName(propertyName,
                                             _dataLegendOverlays[propertyName]);
            }
        }
    }
}
