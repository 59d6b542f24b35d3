/*
 * Builds one calculated-members cache at construction by scanning the column, row, filter and
 * measure item lists for ICalculatedItemViewModel entries, and returns that same instance on every
 * request. Each calculated item is registered with its unique name as both the unique name and the
 * query alias, so the generated MDX refers to the member by that name.
 */
namespace Synetors.Olap.Xmla
{
    using System.Collections.Generic;
    using Synetors.Olap.Data;

    public class MdxCalculatedMembersCacheProvider : IMdxCalculatedMembersCacheProvider
    {
        private MdxCalculatedMembersCache _membersCache;
        public MdxCalculatedMembersCacheProvider(
            IList<IAreaItemViewModel> columns,
            IList<IAreaItemViewModel> rows,
            IList<IAreaItemViewModel> filters,
            IList<IAreaItemViewModel> measures)
        {
            // The lists are read only here, so items added to them afterwards are not in the
            // cache.
            this._membersCache = MdxCalculatedMembersCacheProvider.MdxCalculatedMembersCacheBuilder.CreateCalculatedMembersCache(columns, rows, filters, measures);
        }

        public MdxCalculatedMembersCache GetCalculatedMembersCache()
        {
            return _membersCache;
        }

        private static class MdxCalculatedMembersCacheBuilder
        {
            public static MdxCalculatedMembersCache CreateCalculatedMembersCache(
                IList<IAreaItemViewModel> columns,
                IList<IAreaItemViewModel> rows,
                IList<IAreaItemViewModel> filters,
                IList<IAreaItemViewModel> measures)
            {
                var cache = new MdxCalculatedMembersCache();
                // Areas are scanned in the order columns, rows, filters, measures; because
                // AddMember keeps the first expression per alias, a member found in several areas
                // takes its expression from the earliest area in this order.
                MdxCalculatedMembersCacheBuilder.ExtractCalculatedMembers(columns, cache);
                MdxCalculatedMembersCacheBuilder.ExtractCalculatedMembers(rows, cache);
                MdxCalculatedMembersCacheBuilder.ExtractCalculatedMembers(filters, cache);
                MdxCalculatedMembersCacheBuilder.ExtractCalculatedMembers(measures, cache);
                return cache;
            }

            private static void ExtractCalculatedMembers(IList<IAreaItemViewModel> areaItemsCollection, MdxCalculatedMembersCache calculatedMembersCache)
            {
                foreach (var item in areaItemsCollection)
                {
                    // Items that are not calculated are skipped; passing a null list throws when
                    // foreach enumerates it.
                    if (item is ICalculatedItemViewModel)
                    {
                        var calculatedMember = (item as ICalculatedItemViewModel).Member;
                        calculatedMembersCache.AddMember(calculatedMember.UniqueName, calculatedMember.UniqueName, calculatedMember.Expression);
                    }
                }
            }
        }
    }
}
