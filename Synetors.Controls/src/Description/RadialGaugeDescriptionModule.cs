using System.ComponentModel;
using System.Windows;

using Synetors;
using Synetors.Controls.Gauges;
using Synetors.Controls.Gauges.Primitives;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    ///  class that describes the types for radial gauge description.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude=true)]
    public class RadialGaugeDescriptionModule
    {
        #region Members

        /// <summary>
        /// Registers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Core gauge types are registered first, then the shared interactivity types.
            RadialGaugeCoreDescriptionModule.Register(context);
            DVInteractivityDescriptionModule.Register(context);
        }
        #endregion
    }

}
