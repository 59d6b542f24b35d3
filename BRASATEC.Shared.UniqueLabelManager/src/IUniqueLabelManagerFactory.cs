/*
 * Abstracts construction of configured label managers, so callers never depend on the concrete
 * class.
 */
namespace BRASATEC.Shared.UniqueLabelManager
{
    public interface IUniqueLabelManagerFactory
    {
        IUniqueLabelManager Create(bool caseSensitive = false, bool onlyHandleSuffixes = false, string suffix = null);
    }
}
