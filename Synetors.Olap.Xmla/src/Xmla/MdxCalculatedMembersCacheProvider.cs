/*
 * Builds one calculated-members cache from the pivot's column, row, filter and measure areas when
 * the provider is constructed. Every GetCalculatedMembersCache call returns that same instance.
 * The nested builder scans the areas in that order and registers each calculated item it finds.
 */
using System.Collections.Generic;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
	public class MdxCalculatedMembersCacheProvider : IMdxCalculatedMembersCacheProvider
	{
		private MdxCalculatedMembersCache _membersCache;

		public MdxCalculatedMembersCacheProvider(IList<IAreaItemViewModel> columns, IList<IAreaItemViewModel> rows, IList<IAreaItemViewModel> filters, IList<IAreaItemViewModel> measures)
		{
			// The cache is filled only here, so later changes to the area lists are not reflected
			// in it.
			_membersCache =
				MdxCalculatedMembersCacheBuilder.CreateCalculatedMembersCache(columns, rows, filters, measures);
		}

		public MdxCalculatedMembersCache GetCalculatedMembersCache()
		{
			return _membersCache;
		}

		private static class MdxCalculatedMembersCacheBuilder
		{
			public static MdxCalculatedMembersCache CreateCalculatedMembersCache(IList<IAreaItemViewModel> columns,
																				 IList<IAreaItemViewModel> rows,
																				 IList<IAreaItemViewModel> filters,
																				 IList<IAreaItemViewModel> measures)
			{
				MdxCalculatedMembersCache cache = new MdxCalculatedMembersCache();
				ExtractCalculatedMembers(columns, cache);
				ExtractCalculatedMembers(rows, cache);
				ExtractCalculatedMembers(filters, cache);
				ExtractCalculatedMembers(measures, cache);
				return cache;
			}

			private static void ExtractCalculatedMembers(IList<IAreaItemViewModel> areaItemsCollection,MdxCalculatedMembersCache calculatedMembersCache)
			{
				foreach (var areaItemViewModel in areaItemsCollection)
				{
					var calculatedItemViewModel = areaItemViewModel as ICalculatedItemViewModel;
					if (calculatedItemViewModel != null)
					{
						var member = calculatedItemViewModel.Member;
						// The unique name serves as both key and alias. If the same name appears
						// in two areas, the expression from the area scanned first is kept.
						calculatedMembersCache.AddMember(member.UniqueName, member.UniqueName, member.Expression);
					}
				}
			}
		}

	}
}
