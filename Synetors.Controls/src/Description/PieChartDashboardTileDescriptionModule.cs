/*
 * Registers the pie-chart dashboard tile by calling the data pie chart module and then the
 * dashboard tile module; it adds no registrations of its own.
 */
using Synetors.Controls;
using Synetors;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PieChartDashboardTileDescriptionModule {
        public static void Register(TypeDescriptionContext context) {
            // add references
            Synetors.Controls.Description.DataPieChartDescriptionModule.Register(context);
            Synetors.Controls.Description.DashboardTileDescriptionModule.Register(context);
        }
    }
}
