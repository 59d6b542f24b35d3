/*
 * Settable snapshot of a provider's utility type, utility count and respondent count.
 */
namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public class UtilityProviderMetaData
    {
        public UtilityType UtilityType { get; set; }

        public int UtilityCount { get; set; }

        public int RespondentCount { get; set; }
    }
}
