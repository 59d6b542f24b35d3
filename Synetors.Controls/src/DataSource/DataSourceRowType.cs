using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Describes the type of rows that this provider is capable of producing.
	/// </summary>
	[DontHide]
	[XamWidget]
	[UwpWidget]
    public enum DataSourceRowType
	{
		/// <summary>
		/// Specifies a normal row which represents the items in the source collection.
		/// </summary>
		Normal = 0,

		DataItem = Normal,

		/// <summary>
		/// Specifies a section header row which represents the information about a section in a grouping.
		/// </summary>
		SectionHeader = 1,

		/// <summary>
		/// Specifies a section footer row which represents the summaries about a section in a grouping.
		/// </summary>
		SectionFooter = 2,

		/// <summary>
		/// Specifies a shifted row which represents a transformed version of a standard or header row.
		/// </summary>
		/// <remarks>
		/// For example, if <see cref="IDataSourceDataProvider.GroupDescriptions"/> has 3 group descriptions
		/// and <see cref="IDataSource.SectionHeaderDisplayMode"/> is <see cref="DataSourceSectionHeaderDisplayMode.Split"/>,
		/// then the 3rd group level normal row will actually have 3 standard/section header shifted by various indexes.
		/// </remarks>
		ShiftedRow = 3,

		/// <summary>
		/// Specifies a summary row for the root of the data (i.e. not part of a group).
		/// </summary>
		SummaryRowRoot = 4,

		/// <summary>
		/// Specifies a summary row for a section of the data (i.e. part of a group).
		/// </summary>
		SummaryRowSection = 5,

		/// <summary>
		/// Specifies a summary for a data point unrelated to original items of the source collection.
		/// </summary>
		Custom
	}
}
