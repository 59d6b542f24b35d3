/*
 * Gives the pin options a module entry point whose only work is to call
 * GridColumnPinOptionsDescriptionMetadata.Register on the given context.
 */
namespace Synetors.Controls.Description
{
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
		[SwiftExposedToObjC]
		[DontObfuscate]
    public class GridColumnPinOptionsDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            GridColumnPinOptionsDescriptionMetadata.Register(context);
        }
    }
}
