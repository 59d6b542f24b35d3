using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Provides methods to initialize a client side cache for calculated members
    /// evaluation.
    /// </summary>
    public interface IMdxCalculatedMembersCacheProvider
    {
        /// <summary>
        /// Returns a calculated members cache.
        /// </summary>
        /// <returns>Calculated members cache instance.</returns>
        /// <seealso cref="MdxCalculatedMembersCache"/>
        MdxCalculatedMembersCache GetCalculatedMembersCache();
    }
}
