using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// A provider that can supply series adapters with enumerable
	/// sources of items.
	/// </summary>
	[DontHide]
	[TSWidget]
	public interface IDataSource : 
		ISupportsDataChangeNotifications, 
		IDataSourceSupportsIndexedAccess,
		IDataSourceSupportsCount
	{
		/// <summary>
		/// Occurs when the schema of the <see cref="IDataSource"/> changes.
		/// </summary>
		event DataSourceSchemaChangedHandler SchemaChanged;

		/// <summary>
		/// Occurs when the expansion state of a row has changed in a hierarchical source.
		/// </summary>
		event DataSourceRowExpansionChangedHandler RowExpansionChanged;

		/// <summary>
		/// Occurs when the summaries for the root rows change.
		/// </summary>
		event DataSourceRootSummariesChangedHandler RootSummariesChanged;

        /// <summary>
        /// Occurs when the requested properties on the data provider have changed.
        /// </summary>
        event DataSourcePropertiesRequestedChangedHandler PropertiesRequestedChanged;

        /// <summary>
        /// Gets an <see cref="IDataSourceDataProvider"/> which represents the real data provider of
        /// this <see cref="IDataSource"/>, which may include other providers involved for summaries and other features.
        /// </summary>
        IDataSourceDataProvider ResolvedDataProvider { get; }

        /// <summary>
		/// Determines if the item is a placeholder which has not yet been fetched from the resolved data provider.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		bool IsPlaceholderItem(int index);

		/// <summary>
		/// Returns the value of a property on the <see cref="IDataSource"/> by index, which may be a calculated
		/// value not part of the real data provider (i.e. <see cref="IDataSourceSupportsIndexedAccess.GetItemAtIndex"/>).
		/// </summary>
		/// <param name="index"></param>
		/// <param name="valueName"></param>
		/// <returns></returns>
		object GetItemPropertyAtIndex(int index, string valueName);

		/// <summary>
		/// Returns the value of a property on the <see cref="IDataSource"/> for an item by value, which may be a
		/// calculated value not part of the real data provider (i.e. <see cref="IDataSourceSupportsIndexedAccess.GetItemAtIndex"/>).
		/// </summary>
		/// <param name="item"></param>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		object GetItemProperty(object item, string propertyName);

		/// <summary>
		/// Notifier through which manual changes to the data are reported to this source.
		/// </summary>
		IDataSourceUpdateNotifier UpdateNotifier { get; set; }

		/// <summary>
		/// An <see cref="IDataSourceExecutionContext"/> that controls how the 
		/// <see cref="IDataSourceDataProvider"/> that serves data to this series.
		/// can be set to execute it's data access functionality.
		/// </summary>
		IDataSourceExecutionContext ExecutionContext { get; }

		/// <summary>
		/// Gets the schema of this data source.
		/// </summary>
		IDataSourceSchema ActualSchema { get; }

		/// <summary>
		/// Gets or sets the view of the data surrounding the index visible.
		/// </summary>
		int FirstVisibleIndexRequested { get; set; }

		/// <summary>
		/// Gets or sets the view of the data surrounding the index visible.
		/// </summary>
		int LastVisibleIndexRequested { get; set; }

		/// <summary>
		/// Determines whether this source can not be enumerated directly and
		/// relies on paging through an execution context for data.
		/// </summary>
		bool IsVirtual { get; }

		/// <summary>
		/// A determiner of whether or not the chosen provider supports sorting
		/// </summary>
		bool IsSortingSupported { get; }

		/// <summary>
		/// An ordered collection of descriptions of the sorts that this provider
		/// will be asked to perform.
		/// </summary>
		SortDescriptionCollection SortDescriptions { get; }

		/// <summary>
		/// An ordered collection of descriptions of the groupings that this provider
		/// will be asked to perform.
		/// </summary>
		SortDescriptionCollection GroupDescriptions { get; }

		/// <summary>
		/// An ordered collection of descriptions of the summaries that this provider
		/// will be asked to perform.
		/// </summary>
		SummaryDescriptionCollection SummaryDescriptions { get; }


		/// <summary>
		/// Gets or sets the parts of the data which will be summarized.
		/// </summary>
		DataSourceSummaryScope SummaryScope { get; set; }

		/// <summary>
		/// An indicator of whether filtering is supported or not.
		/// </summary>
		bool IsFilteringSupported { get; }

		/// <summary>
		/// Indicates whether or not the notifications that the provider emits will use source indexes
		/// rather than resolved indexes.
		/// </summary>
		bool NotifyUsingSourceIndexes { get; }

		/// <summary>
		/// A collection of filters that should be used to limit the set of values
		/// that this data provider is capable of producing.
		/// </summary>
		FilterExpressionCollection FilterExpressions { get; }

		/// <summary>
		/// Queues an automatic refresh.
		/// </summary>
		void QueueAutoRefresh();

		/// <summary>
		/// Defer auto refreshes caused by property changes until specifically asked to refresh
		/// via <see cref="IDataSourceDataProvider.FlushAutoRefresh"/>
		/// </summary>
		bool DeferAutoRefresh
		{
			// When true, auto refreshes are held until FlushAutoRefresh is called.
			get;
			// Setting false restores automatic refreshes.
			set;
		}

		/// <summary>
		/// Causes any property changes that caused an auto refresh to have an 
		/// auto refresh queued to flush out changes. This is only useful when <see cref="DeferAutoRefresh"/> is true.
		/// </summary>
		void FlushAutoRefresh();

		/// <summary>
		/// Performs a refresh.
		/// </summary>
		void Refresh();

		/// <summary>
		/// Sets the primary key on the data from the underlying property.
		/// </summary>
		string[] PrimaryKey { get; set; }

		/// <summary>
		/// Gets the actual primary key of the underlying data as it was
		/// resolved.
		/// </summary>
		string[] ActualPrimaryKey { get; }

		/// <summary>
		/// Gets or sets the exact properties required for plotting and the data providers runs should match.
		/// </summary>
		string[] PropertiesRequested { get; set; }

        /// <summary>
        /// Gets or sets the exact list of properties to include in the schema for this data source,
        /// even if they are not "requested", which can be empty indicating all properties will be included.
        /// </summary>        
        string[] SchemaIncludedProperties { get; set; }

		/// <summary>
		/// Returns the index position of the item in the underlying data provider.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		int IndexOfItem(object item);

		/// <summary>
		/// Returns the index position of the item by it's key in the underlying data provider.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		int IndexOfKey(object[] key);

		/// <summary>
		/// Returns true if the underlying data provider allows for efficient index lookup by 
		/// plain item instance.
		/// </summary>
		/// <remarks>
		/// This is property is here to make it easier for a caller to decide if they want to
		/// actually call <see cref="IDataSource.IndexOfItem"/> if it would be inefficient to do so.
		/// </remarks>
		bool IsItemIndexLookupSupported { get; }

		/// <summary>
		/// Returns true if the underlying data provider allows for efficient index lookup by 
		/// key instance.
		/// </summary>
		/// <remarks>
		/// This is property is here to make it easier for a caller to decide if they want to
		/// actually call <see cref="IDataSource.IndexOfKey" /> if it would be inefficient to do so.
		/// </remarks>
		bool IsKeyIndexLookupSupported { get; }

		/// <summary>
		/// Meant to be used by the next data access layer to identify whether the
		/// underlying <see cref="IDataSourceDataProvider"/> allows for the specification of
		/// a series grouping.
		/// </summary>
		bool IsGroupingSupported { get; }

		/// <summary>
		/// Gets or sets a value which specifies how the section headers are displayed when
		/// multiple <see cref="IDataSourceDataProvider.GroupDescriptions"/> are specified.
		/// </summary>
		DataSourceSectionHeaderDisplayMode SectionHeaderDisplayMode { get; set; }

		/// <summary>
		/// Gets or sets whether sections are collapsible.
		/// </summary>
		bool IsSectionCollapsable { get; set; }

		/// <summary>
		/// Gets or sets whether sections are expanded by default.
		/// </summary>
		bool IsSectionExpandedDefault { get; set; }

		/// <summary>
		/// Gets or sets a value which determines whether the section summaries are included in the hierarchy.
		/// </summary>
		bool IncludeSummaryRowsInSection { get; set; }

		/// <summary>
		/// Gets or sets a value which determines whether the section summaries appear above or below the section content.
		/// </summary>
		bool IsSectionSummaryRowsAtBottom { get; set; }

		/// <summary>
		/// Returns whether the section header row should be normal.
		/// </summary>
		bool IsSectionHeaderNormalRow { get; set; }

		/// <summary>
		/// Returns whether the section content should be visible.
		/// </summary>
		bool IsSectionContentVisible { get; set; }

		/// <summary>
		/// Returns the type of row where the row at the index which are capable of hold a data point.
		/// </summary>
		/// <param name="rowIndex"></param>
		DataSourceRowType GetRowType(int rowIndex);

		/// <summary>
		/// Returns the property path to the main value on the item at a row/item index based on the given type of the row.
		/// </summary>
		/// <param name="rowType"></param>
		/// <returns></returns>
		string GetMainValuePath(DataSourceRowType rowType);

		/// <summary>
		/// Gets the indexes of any rows that are suppose to be sticky.
		/// </summary>
		/// <returns></returns>
		[JsonAPISuppressWidgetMember]
		int[] GetStickyRows();

		/// <summary>
		/// Gets the indexes of any rows that are suppose to be sticky in the given range.
		/// </summary>
		/// <param name="firstRowIndex">The first row index in the range to find the sticky rows for.</param>
		/// <param name="lastRowIndex">The last row index in the range to find the sticky rows for</param>
		/// <returns></returns>
		[JsonAPISuppressWidgetMember]
		int[] GetStickyRowsInRange(int firstRowIndex, int lastRowIndex);

		/// <summary>
		/// Returns the index of the row which is at the header of its level.
		/// </summary>
		/// <param name="row"></param>
		/// <returns>A negative value if the row is not sticky.</returns>
		int GetStickyRowPriority(int row);

		/// <summary>
		/// Determines whether the row is exclusively sticky (can the row be re-ordered by a data operation).
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		bool IsExclusivelySticky(int row);

		/// <summary>
		/// Determines whether the row is spanning (can the row itself be re-ordered by a data operation).
		/// </summary>
		/// <param name="rowType"></param>
		/// <returns></returns>
		bool IsRowSpanning(DataSourceRowType rowType);

		/// <summary>
		/// Pins a row by the key for the item (not the index since it's probably the scope of the index that has changed).
		/// </summary>
		/// <param name="key"></param>
		void PinRow(object[] key);

		/// <summary>
		/// Unpins a row by the key for the item.
		/// </summary>
		/// <param name="key"></param>
		void UnpinRow(object[] key);

		/// <summary>
		/// Clears any explict pinning.
		/// </summary>
		void ClearPinnedRows();

		/// <summary>
		/// Returns whether a given row is pinned or not.
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		bool IsRowPinned(int row);

		/// <summary>
		/// Gets or sets whether or not to emit section headers in the normalized
		/// hierarchical rows.
		/// </summary>
		bool ShouldEmitSectionHeaders { get; set; }

		/// <summary>
		/// Gets or sets whether or not to emit section footers in the normalized
		/// hierarchical rows.
		/// </summary>
		bool ShouldEmitSectionFooters { get; set; }

		/// <summary>
		/// Gets or sets whether or not to emit shifted rows in the normalized
		/// hierarchical rows.
		/// </summary>
		bool ShouldEmitShiftedRows { get; set; }

		/// <summary>
		/// Gets or sets whether or not to emit section summary rows in the normalized
		/// hierarchical rows.
		/// </summary>
		bool ShouldEmitSummaryRows { get; set; }

		/// <summary>
		/// Resolves a schema property type by path for this item.
		/// </summary>
		/// <param name="propertyPath">The full property path to resolve.</param>
		/// <returns></returns>
		DataSourceSchemaPropertyType ResolveSchemaPropertyType(string propertyPath);

		/// <summary>
		/// Sets the expanded state of a row.
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="isExpanded"></param>
		void SetIsRowExpandedAtIndex(int rowIndex, bool isExpanded);

		/// <summary>
		/// Returns the expanded state of a row.
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <returns></returns>
		bool GetIsRowExpandedAtIndex(int rowIndex);

		/// <summary>
		/// Returns the level of a row in the hierarchy.
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <returns></returns>
		int GetRowLevel(int rowIndex);

		/// <summary>
		/// Returns the number of extra rows produced by the root summary.
		/// </summary>
		/// <returns></returns>
		int GetRootSummaryRowCount();

		/// <summary>
		/// Returns the results of the root summaries directly.
		/// </summary>
		/// <returns></returns>
		ISummaryResult[] GetRootSummaryResults();

		/// <summary>
		/// Returns the results of external summaries of a given section index.
		/// </summary>
		/// <param name="sectionIndex"></param>
		/// <returns></returns>
		ISummaryResult[][] GetSectionSummaryResults(int sectionIndex);

		/// <summary>
		/// Creates an independent copy of this <see cref="IDataSource"/>.
		/// </summary>
		/// <returns></returns>
		IDataSource Clone();
	}
}
