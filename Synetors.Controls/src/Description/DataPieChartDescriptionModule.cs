/*
 * Registers, on one TypeDescriptionContext, everything a data pie chart description is used with.
 * The core module goes first and brings in the chart metadata and its two axis modules. The
 * series, others-category, layer, tooltip, highlight, interactivity, sort, group, summary and
 * annotation modules follow in a fixed order. Every call receives the same context, and the
 * metadata classes shown here skip MarkSeen when that context already reports their table.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    [SwiftExposedToObjC()]
    [DontObfuscate()]
    public class @DataPieChartDescriptionModule {
        public static void Register(TypeDescriptionContext context) {
            DataPieChartCoreDescriptionModule.Register(context);
            RadialPieSeriesDescriptionModule.Register(context);
            OthersCategoryContextDescriptionModule.Register(context);
            CrosshairLayerDescriptionModule.Register(context);
            CalloutLayerDescriptionModule.Register(context);
            ItemToolTipLayerDescriptionModule.Register(context);
            CategoryToolTipLayerDescriptionModule.Register(context);
            CategoryHighlightLayerDescriptionModule.Register(context);
            CategoryItemHighlightLayerDescriptionModule.Register(context);
            DataToolTipLayerDescriptionModule.Register(context);
            NumberAbbreviatorDescriptionModule.Register(context);
            DataChartInteractivityDescriptionModule.Register(context);
            ChartSortDescriptionDescriptionModule.Register(context);
            ChartGroupDescriptionDescriptionModule.Register(context);
            ChartSummaryDescriptionDescriptionModule.Register(context);
            DataChartAnnotationDescriptionModule.Register(context);
        }
    }
}
