using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A module used for registering metadata on types in the annotation layers assembly
    /// </summary>
    [DontObfuscate]
    public class DataChartAnnotationLayersDescriptionModule
    {
        /// <summary>
        /// Static method used to register metadata
        /// </summary>
        /// <param name="context">The current description context</param>
        public static void Register(TypeDescriptionContext context)
        {
			// The chart itself is not registered here, so a chart module must also be registered
			// for these layers to be useful.
			CrosshairLayerDescriptionMetadata.Register(context);
			CategoryToolTipLayerDescriptionMetadata.Register(context);
			ItemToolTipLayerDescriptionMetadata.Register(context);
			CategoryItemHighlightLayerDescriptionMetadata.Register(context);
			CategoryHighlightLayerDescriptionMetadata.Register(context);
			FinalValueLayerDescriptionMetadata.Register(context);
			CalloutLayerDescriptionMetadata.Register(context);
        }
    }
}
