/*
 * Registers the description modules a financial chart draws on. These cover series, axes with
 * their breaks, intervals and label formats, indicators, overlays, the zoom slider, layers,
 * annotations, interactivity, the legend, and the sort, group and summary descriptions. Every call
 * receives the same context in the listed order, and the chart's core module runs last.
 */
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

//// Warning disabled because we simply don't care about missing xml comments.


#region Synetors.Controls.Description.FinancialChartDescriptionModule

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FinancialChartDescriptionModule
	/// </summary>
	/// <seealso cref="Synetors.Controls.Description.FinancialChartDescriptionModule"/>

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class FinancialChartDescriptionModule
    {
		/// <summary>
		/// The list is a flat sequence with no checks, so registering twice repeats every call. The
		/// shown metadata classes skip MarkSeen once HasMetadata reports their dictionary, yet they
		/// still register their constructors and dictionaries again.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			LineSeriesDescriptionModule.Register(context);
			AreaSeriesDescriptionModule.Register(context);
			ColumnSeriesDescriptionModule.Register(context);
			NumericYAxisDescriptionModule.Register(context);
			TimeXAxisDescriptionModule.Register(context);
			TimeAxisBreakDescriptionModule.Register(context);
			TimeAxisIntervalDescriptionModule.Register(context);
			TimeAxisLabelFormatDescriptionModule.Register(context);
			CategoryXAxisDescriptionModule.Register(context);
			OrdinalTimeXAxisDescriptionModule.Register(context);
			PercentChangeYAxisDescriptionModule.Register(context);
			FinancialPriceSeriesDescriptionModule.Register(context);
			DataChartCategoryTrendLineDescriptionModule.Register(context);
			IndicatorsDescriptionModule.Register(context);
			OverlaysDescriptionModule.Register(context);
			ZoomSliderDescriptionModule.Register(context);
			CrosshairLayerDescriptionModule.Register(context);
			CalloutLayerDescriptionModule.Register(context);
			ItemToolTipLayerDescriptionModule.Register(context);
			CategoryToolTipLayerDescriptionModule.Register(context);
			CategoryHighlightLayerDescriptionModule.Register(context);
			CategoryItemHighlightLayerDescriptionModule.Register(context);
			DataToolTipLayerDescriptionModule.Register(context);
			FinalValueLayerDescriptionModule.Register(context);
			NumberAbbreviatorDescriptionModule.Register(context);
			DataChartInteractivityDescriptionModule.Register(context);
			DataChartAnnotationDescriptionModule.Register(context);
			FinancialLegendDescriptionModule.Register(context);
			ChartSortDescriptionDescriptionModule.Register(context);
			ChartGroupDescriptionDescriptionModule.Register(context);
			ChartSummaryDescriptionDescriptionModule.Register(context);
			// This call comes after all the others, so the chart's own metadata is registered
			// after the module types listed above.
			FinancialChartCoreDescriptionModule.Register(context);
		}
	}
}
#endregion // Synetors.Controls.Description.FinancialChartDescriptionModule
#pragma warning restore 1591
