/*
 * Registers the summary description by forwarding the context to its metadata class, whose
 * EnsureMetadata also pulls in the ProvideCalculatorEventArgs metadata.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileSummaryDescriptionDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DashboardTileSummaryDescriptionDescriptionMetadata.Register(context);
        }
    }
}
