using System.ComponentModel;
using System.Windows;

using Synetors;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Primitives;
using Synetors.Shared;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a set of classes that are used as the object models for <see cref="ScaleLegend"/> and related components.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude=true)]
    public class ScaleLegendDescriptionModule
    {
        #region Members

        #region Methods
		#region Static
			#region Public
        /// <summary>
        /// Registers the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Only forwards to the legend metadata registration.
            ScaleLegendDescriptionMetadata.Register(context);
        }
			#endregion
		#endregion

		#endregion

		#endregion
    }
}
