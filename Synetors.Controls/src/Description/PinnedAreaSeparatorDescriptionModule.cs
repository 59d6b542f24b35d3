/*
 * Registers only the pinned-area separator's own description metadata, with no referenced modules.
 */
using Synetors.Controls;
using Synetors;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PinnedAreaSeparatorDescriptionModule {
        public static void Register(TypeDescriptionContext context) {
            // add own registrations
            Synetors.Controls.Description.PinnedAreaSeparatorDescriptionMetadata.Register(context);
        }
    }
}
