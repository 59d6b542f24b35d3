/*
 * Gives the sort options a module entry point whose only work is to call
 * GridColumnSortOptionsDescriptionMetadata.Register on the given context.
 */
namespace Synetors.Controls.Description
{
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
		[SwiftExposedToObjC]
		[DontObfuscate]
    public class GridColumnSortOptionsDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            GridColumnSortOptionsDescriptionMetadata.Register(context);
        }
    }
}
