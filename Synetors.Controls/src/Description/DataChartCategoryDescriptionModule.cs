/*
 * Registers the category series types by calling eleven series modules and then the category core
 * module, all with one context.
 */
using Synetors;
using System.Windows.Markup;

using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class DataChartCategoryDescriptionModule
    {
        /// <summary>
        /// Registers components into the dictionary.
        /// </summary>
        /// <param name="context">The context object holding the dictionary to register descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            LineSeriesDescriptionModule.Register(context);
            AreaSeriesDescriptionModule.Register(context);
            ColumnSeriesDescriptionModule.Register(context);
            SplineSeriesDescriptionModule.Register(context);
            SplineAreaSeriesDescriptionModule.Register(context);
            StepLineSeriesDescriptionModule.Register(context);
            StepAreaSeriesDescriptionModule.Register(context);
            PointSeriesDescriptionModule.Register(context);
            WaterfallSeriesDescriptionModule.Register(context);
            RangeAreaSeriesDescriptionModule.Register(context);
            RangeColumnSeriesDescriptionModule.Register(context);
            // Core runs last, after every series. It registers the category X and numeric Y axes
            // and then the shared chart core, so the axes and core are added only after the series
            // types.
            DataChartCategoryCoreDescriptionModule.Register(context);

        }
    }
}
