/*
 * Exposes a single Register call that registers the highlight description's metadata.
 */
using Synetors.Shared;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebHighlightDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebHighlightDescriptionMetadata.Register(context);
        }
    }
}
