/*
 * Gives MultiSlider descriptions a module entry point that forwards the context straight to
 * MultiSliderDescriptionMetadata.Register, which also brings in its event-args metadata.
 */
using System.Runtime.CompilerServices;

using Synetors.Framework.Serialization;

namespace Synetors.Controls.Description {
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class MultiSliderDescriptionModule {
        public static void Register(TypeDescriptionContext context) {
            MultiSliderDescriptionMetadata.Register(context);
        }
    }
}
