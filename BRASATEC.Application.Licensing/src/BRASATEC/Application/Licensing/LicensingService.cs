namespace BRASATEC.Application.Licensing
{
    /// <summary>
    /// The licensing module (TortaVik) registers these with the host's container; no caller uses
    /// any of their members, so they have none.
    /// </summary>
    public interface IHubUIService
    {
    }

    public class LicensingService : IHubUIService
    {
    }

    public class ValletecLicensingViewModel
    {
    }
}
