/*
 * Registers the pie chart by running the core pie-chart module and then the interactivity module
 * against the same context, and adds nothing itself.
 */
using Synetors.Controls;
using Synetors;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PieChartDescriptionModule {
        public static void Register(TypeDescriptionContext context) {
            // add references
            Synetors.Controls.Description.PieChartCoreDescriptionModule.Register(context);
            Synetors.Controls.Description.DataChartInteractivityDescriptionModule.Register(context);
        }
    }
}
