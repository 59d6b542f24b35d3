/*
 * Registers the date-time and time axis types, along with time axis breaks, intervals and label
 * formats, by calling six modules and then the shared chart core module.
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
    public class DataChartExtendedAxesDescriptionModule
    {
        /// <summary>
        /// Registers components into the dictionary.
        /// </summary>
        /// <param name="context">The context object holding the dictionary to register descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            CategoryDateTimeXAxisDescriptionModule.Register(context);
            TimeAxisBreakDescriptionModule.Register(context);
            TimeAxisIntervalDescriptionModule.Register(context);
            TimeAxisLabelFormatDescriptionModule.Register(context);
            TimeXAxisDescriptionModule.Register(context);
            OrdinalTimeXAxisDescriptionModule.Register(context);
            // Chart core runs last, after the axis types, and runs again here even when another
            // module in the same call has already registered it.
            DataChartCoreDescriptionModule.Register(context);

        }
    }
}
