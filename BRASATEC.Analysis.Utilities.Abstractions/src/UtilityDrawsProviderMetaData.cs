/*
 * Adds the number of draws to the base provider metadata.
 */
namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public class UtilityDrawsProviderMetaData : UtilityProviderMetaData
    {
        public int DrawCount { get; set; }
    }
}
