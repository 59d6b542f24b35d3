/*
 * Adds a file filter string to the utility provider description.
 */
namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public interface IUtilityProviderFileInfo : IUtilityProviderInfo
    {
        string FileFilter { get; }
    }
}
