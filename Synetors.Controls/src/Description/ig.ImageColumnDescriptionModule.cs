/*
 * Entry point that registers ImageColumn, and through it the data grid column metadata, with a
 * context.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class ImageColumnDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ImageColumnDescriptionMetadata.Register(context);
        }
    }
}
