/*
 * Registers the core pie-chart descriptions by calling the two referenced format-specifier modules
 * first and then PieChartDescriptionMetadata.Register, in that order, against the same context.
 */
using Synetors.Controls;
using Synetors;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PieChartCoreDescriptionModule {
        public static void Register(TypeDescriptionContext context) {
            // add references
            Synetors.Controls.Description.NumberFormatSpecifierDescriptionModule.Register(context);
            // Both format-specifier modules are registered before the pie chart's own metadata.
            Synetors.Controls.Description.DateTimeFormatSpecifierDescriptionModule.Register(context);
            // add own registrations
            Synetors.Controls.Description.PieChartDescriptionMetadata.Register(context);
        }
    }
}
