using System.ComponentModel;
using System.Windows;

using Synetors;
using Synetors.Controls.Gauges.Primitives;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    ///  class that describes the types for radial gauge description.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude=true)]
    public class RadialGaugeCoreDescriptionModule
    {
        #region Members

        /// <summary>
        /// Registers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Registers the gauge, then its ranges, then the number format specifiers, each
            // against the same context.
            RadialGaugeDescriptionMetadata.Register(context);
            RadialGaugeRangeDescriptionModule.Register(context);
            NumberFormatSpecifierDescriptionModule.Register(context);
        }
        #endregion
    }

}
