/*
 * Describes a utility provider by name, utility type and fit-statistic support.
 */
namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public interface IUtilityProviderInfo
    {
        string Name { get; }

        UtilityType UtilityType { get; }

        bool SupportsFitStatistic { get; }
    }
}
