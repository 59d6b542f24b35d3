/*
 * Provides one static entry point that passes a context to the GridCellPosition metadata
 * registration.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class GridCellPositionDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            GridCellPositionDescriptionMetadata.Register(context);
        }
    }
}
