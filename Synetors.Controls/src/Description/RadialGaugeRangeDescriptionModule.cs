using System.ComponentModel;
using System.Windows;
using Synetors.Controls.Gauges;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a class that describes the types for radial gauge range description.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude=true)]
    public class RadialGaugeRangeDescriptionModule
    {
        #region Members

        /// <summary>
        /// Registers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Only forwards to the range metadata, which does the actual registration.
            RadialGaugeRangeDescriptionMetadata.Register(context);
        } 
         #endregion
    }
}
