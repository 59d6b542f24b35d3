/*
 * Declares a single parameterless method that returns an MdxCalculatedMembersCache.
 */
namespace Synetors.Olap.Xmla
{
	public interface IMdxCalculatedMembersCacheProvider
	{
		MdxCalculatedMembersCache  GetCalculatedMembersCache();
	}
}
