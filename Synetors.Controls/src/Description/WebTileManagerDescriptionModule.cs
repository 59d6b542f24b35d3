/*
 * Module entry point for the tile manager. It registers the whole tile module first and then the
 * manager's factory and metadata, so the manager's dependencies are in place before it.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [DescriptionModule(name: "WebTileManagerDescriptionModule")]
    /// </summary>
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class WebTileManagerDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebTileDescriptionModule.Register(context);
            WebTileManagerDescriptionMetadata.Register(context);
        }
    }
}
