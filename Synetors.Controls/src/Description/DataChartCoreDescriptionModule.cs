using Synetors;
using System.Windows.Markup;

using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class DataChartCoreDescriptionModule
    {
        /// <summary>
        /// Registers components into the dictionary.
        /// </summary>
        /// <param name="context">The context object holding the dictionary to register descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Format specifier, selection and matcher types are registered before the chart, whose
            // metadata refers to them.
            NumberFormatSpecifierDescriptionModule.Register(context);
            DateTimeFormatSpecifierDescriptionModule.Register(context);
            ChartSelectionDescriptionModule.Register(context);
            SeriesMatcherDescriptionModule.Register(context);
            DataChartDescriptionMetadata.Register(context);

        }
    }
}
