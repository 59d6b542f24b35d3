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
    public class ColorEditorDescriptionModule
    {
        /// <summary>
        /// Call when you need to ensure all of the descriptions for this module are created and registered with the context.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext to use to register untyped Descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The editor is registered first, and then the panel module brings in the panel and
            // the controls the panel depends on.
            ColorEditorDescriptionMetadata.Register(context);
            ColorEditorPanelDescriptionModule.Register(context);
        }
    }
}
