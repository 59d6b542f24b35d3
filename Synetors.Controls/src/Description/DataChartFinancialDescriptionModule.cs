using Synetors;
using System.Windows.Markup;

using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class DataChartFinancialDescriptionModule
    {
        /// <summary>
        /// Registers components into the dictionary.
        /// </summary>
        /// <param name="context">The context object holding the dictionary to register descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Price series, then the financial core with its axes and chart core.
            FinancialPriceSeriesDescriptionModule.Register(context);
            DataChartFinancialCoreDescriptionModule.Register(context);

        }
    }
}
