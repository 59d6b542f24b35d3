/*
 * Creates label managers by forwarding the case, suffix-handling and suffix settings to the
 * concrete constructor, passing null as its first argument.
 */
namespace BRASATEC.Shared.UniqueLabelManager
{
    public class UniqueLabelManagerFactory : IUniqueLabelManagerFactory
    {
        public IUniqueLabelManager Create(bool caseSensitive = false, bool onlyHandleSuffixes = false, string suffix = null)
        {
            return new BRASATEC.Shared.UniqueLabelManager.UniqueLabelManager(null, caseSensitive, onlyHandleSuffixes, suffix);
        }
    }
}
