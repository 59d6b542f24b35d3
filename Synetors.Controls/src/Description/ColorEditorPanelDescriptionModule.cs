using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Dynamic;
using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description 
{
    /// <summary>
    /// A module to register all metadata within the TypeDescriptionContext that tree shaking wants included.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class ColorEditorPanelDescriptionModule
    {
        /// <summary>
        /// Call when you need to ensure all of the descriptions for this module are created and registered with the context.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext to use to register untyped Descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The panel is registered before the modules for its child controls. Each module
            // guards against repeats through HasMetadata.
            ColorEditorPanelDescriptionMetadata.Register(context);
            MultiSliderDescriptionModule.Register(context);
            ButtonDescriptionModule.Register(context);
            InputGroupDescriptionModule.Register(context);
            InputDescriptionModule.Register(context);
        }
    }
}
