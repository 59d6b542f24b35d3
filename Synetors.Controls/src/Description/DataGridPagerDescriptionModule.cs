/*
 * Registers the button descriptions into the context first, then the pager's own metadata and
 * constructor.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class DataGridPagerDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ButtonDescriptionModule.Register(context);
			DataGridPagerDescriptionMetadata.Register(context);
        }
	}
}
