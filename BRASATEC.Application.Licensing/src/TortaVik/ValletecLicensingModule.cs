/*
 * Prism module that registers the licensing view model and maps IHubUIService to LicensingService;
 * OnDemand false makes Prism load it at startup.
 */
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using BRASATEC.Application.Licensing;

namespace TortaVik
{
    [Module(ModuleName = "ValletecLicense", OnDemand = false)]
    public class ValletecLicensingModule : IModule
    {
        public void OnInitialized(IContainerExtension container)
        {
        }

        public void RegisterTypes(IContainerRegistry container)
        {
            container.Register<ValletecLicensingViewModel>();
            // Register is transient in Prism, so each resolve of IHubUIService yields a new
            // LicensingService.
            container.Register<IHubUIService, LicensingService>();
        }        
    }
}
