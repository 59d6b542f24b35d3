/*
 * Registers the summary options metadata first, then the modules for the checkbox list and the
 * summary chooser, on the same context.
 */
namespace Synetors.Controls.Description
{
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
		[SwiftExposedToObjC]
		[DontObfuscate]
    public class GridColumnSummaryOptionsDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            GridColumnSummaryOptionsDescriptionMetadata.Register(context);
            CheckboxListDescriptionModule.Register(context);
            SummaryChooserDescriptionModule.Register(context);
        }
    }
}
