/*
 * Describes one loaded page: its item count, items and values by property name, page index,
 * schema, group and summary details.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[DontHide]
	[TSWidget]
	[JsonAPIIgnore]
	public interface IDataSourcePage
	{
		int Count();

		object GetItemAtIndex(int index);

		object GetItemValueAtIndex(int index, string valueName);

		int PageIndex();

		IDataSourceSchema Schema();

		ISectionInformation[] GetGroupInformation();

		ISummaryResult[] GetSummaryInformation();
	}
}
