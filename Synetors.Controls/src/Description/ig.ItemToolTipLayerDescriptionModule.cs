/*
 * Single entry point that registers ItemToolTipLayer, and through it the annotation layer
 * metadata, with a context.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class ItemToolTipLayerDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ItemToolTipLayerDescriptionMetadata.Register(context);
        }
    }
}
