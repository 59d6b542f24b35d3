/*
 * Registers the dashboard tile description together with the descriptions it relies on. Ten other
 * module registrations run first, and DashboardTileDescriptionMetadata.Register runs last with the
 * same context.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataGridDescriptionModule.Register(context);
            PropertyEditorPanelDescriptionModule.Register(context);
            ToolbarDescriptionModule.Register(context);
            MultiColumnComboBoxDescriptionModule.Register(context);
            ItemLegendDescriptionModule.Register(context);
            LegendDescriptionModule.Register(context);
            DataLegendDescriptionModule.Register(context);
            ChartSortDescriptionDescriptionModule.Register(context);
            ChartGroupDescriptionDescriptionModule.Register(context);
            ChartSummaryDescriptionDescriptionModule.Register(context);
            // Kept last, in the same dependencies-first order that the group module uses for its
            // sort base.
            DashboardTileDescriptionMetadata.Register(context);
        }
    }
}
