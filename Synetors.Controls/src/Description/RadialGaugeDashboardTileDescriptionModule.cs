using System.ComponentModel;
using System.Windows;

using Synetors;
using Synetors.Controls.Gauges.Primitives;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    ///  class that describes the types for radial gauge dashboard tile description.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude=true)]
    public class RadialGaugeDashboardTileDescriptionModule
    {
        #region Members

        /// <summary>
        /// Registers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // A dashboard tile needs both the full radial gauge types and the shared dashboard
            // tile types.
            RadialGaugeDescriptionModule.Register(context);
            DashboardTileDescriptionModule.Register(context);
        }
        #endregion
    }
}
