/*
 * Registers the chart feature sets available to a data chart dashboard tile by calling eleven
 * chart modules, then the dashboard tile module, with one context.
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
    public class DataChartDashboardTileDescriptionModule
    {
        /// <summary>
        /// Registers components into the dictionary.
        /// </summary>
        /// <param name="context">The context object holding the dictionary to register descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Several of these modules reach DataChartCoreDescriptionModule.Register: the category
            // module through category core, the financial module through financial core, and the
            // extended axes module directly. The chart core registration therefore runs more than
            // once per call.
            DataChartCategoryDescriptionModule.Register(context);
            DataChartVerticalCategoryDescriptionModule.Register(context);
            DataChartFinancialDescriptionModule.Register(context);
            DataChartExtendedAxesDescriptionModule.Register(context);
            DataChartRadialDescriptionModule.Register(context);
            DataChartPolarDescriptionModule.Register(context);
            DataChartShapeDescriptionModule.Register(context);
            DataChartStackedDescriptionModule.Register(context);
            DataChartAnnotationDescriptionModule.Register(context);
            DataChartInteractivityDescriptionModule.Register(context);
            DataChartToolbarDescriptionModule.Register(context);
            DashboardTileDescriptionModule.Register(context);

        }
    }
}
