/*
 * Module entry point for tiles. It registers the state-change args, component args and tile
 * metadata in that order, though each Register also reaches the others through its own
 * dependencies.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [DescriptionModule(name: "WebTileDescriptionModule")]
    /// </summary>
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class WebTileDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebTileChangeStateEventArgsDescriptionMetadata.Register(context);
            WebTileComponentEventArgsDescriptionMetadata.Register(context);
            WebTileDescriptionMetadata.Register(context);
        }
    }
}
