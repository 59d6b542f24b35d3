/*
 * Gives MultiSlider thumbs a module entry point that forwards the context straight to
 * MultiSliderThumbDescriptionMetadata.Register.
 */
using System.Runtime.CompilerServices;

using Synetors.Framework.Serialization;

namespace Synetors.Controls.Description {
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class MultiSliderThumbDescriptionModule {
        public static void Register(TypeDescriptionContext context) {
            MultiSliderThumbDescriptionMetadata.Register(context);
        }
    }
}
