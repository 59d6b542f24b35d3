/*
 * Registers the metadata of every grid column options section on one TypeDescriptionContext. It
 * calls the sort, move, pin, hide, group, filter, summary and button modules in that order, then
 * GridColumnOptionsDescriptionMetadata.
 */
namespace Synetors.Controls.Description
{
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
		[SwiftExposedToObjC]
		[DontObfuscate]
    public class GridColumnOptionsDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            GridColumnSortOptionsDescriptionModule.Register(context);
            GridColumnMoveOptionsDescriptionModule.Register(context);
            GridColumnPinOptionsDescriptionModule.Register(context);
            GridColumnHideOptionsDescriptionModule.Register(context);
            GridColumnGroupOptionsDescriptionModule.Register(context);
            GridColumnFilterOptionsDescriptionModule.Register(context);
            GridColumnSummaryOptionsDescriptionModule.Register(context);
            GridColumnButtonOptionsDescriptionModule.Register(context);
            // Comes after all eight section modules. Several of them reach the same base chain,
            // and each repeat finds that chain's dictionary already marked at the HasMetadata
            // check in EnsureMetadata.
            GridColumnOptionsDescriptionMetadata.Register(context);
        }
    }
}
