/*
 * Registers a factory with the DV container that creates a new DataPieChartToolbarProvider for
 * each IDomainChartToolbarProvider request; a static flag stops repeated Register calls from
 * adding it twice.
 */
namespace Synetors.Controls.Charts;

[System.Runtime.CompilerServices.TSImportModuleAttribute("fenvavan-core/type", "TypeRegistrar")]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
internal class DataPieChartToolbarFactoryManager
{
    static bool _isRegistered = false;
    public static void Register() {
        if (!_isRegistered)
        {
            DVContainer.Instance.RegisterFactory(typeof(IDomainChartToolbarProvider), () =>
        {
            return new DataPieChartToolbarProvider();
        });
            _isRegistered = true;
        }
    }
}
