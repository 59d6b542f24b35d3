/*
 * Registers the column chooser, column pinning, button and icon descriptions first, then the
 * toolbar's own metadata and constructor.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class DataGridToolbarDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ColumnChooserDescriptionModule.Register(context);
            ColumnPinningDescriptionModule.Register(context);
            ButtonDescriptionModule.Register(context);
            IconDescriptionModule.Register(context);
			DataGridToolbarDescriptionMetadata.Register(context);
        }
	}
}
