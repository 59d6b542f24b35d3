using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Provides an interface for concrete data providers to describe their unique
	/// feature set that a <see cref="IDataSource"/> can leverage to deliver
	/// a uniform experience regardless of their implementation.
	/// </summary>
	[DontHide]
	[TSWidget]
	public interface IDataSourceDataProvider : 
		ISupportsDataChangeNotifications,		
		IDataSourceSupportsCount
	{
		/// <summary>
		/// Returns the value of a given property on an item.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="valueName"></param>
		/// <returns></returns>
		object GetItemValue(object item, string valueName);

		/// <summary>
		/// Sets the value of a given property on an item.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="valueName"></param>
		/// <param name="value"></param>
		void SetItemValue(object item, string valueName, object value);

		/// <summary>
		/// Removes an item from the underlying data source.
		/// </summary>
		/// <param name="item"></param>
		void RemoveItem(object item);

		/// <summary>
		/// Adds an item of the underlying type of the data source.
		/// </summary>
		/// <param name="item"></param>
		void AddItem(object item);

		/// <summary>
		/// Occurs when the schema of the <see cref="IDataSourceDataProvider"/> changes.
		/// </summary>
		event DataSourceDataProviderSchemaChangedHandler SchemaChanged;

		/// <summary>
		/// Gets the schema of this data provider.
		/// </summary>
		IDataSourceSchema ActualSchema { get; }

		/// <summary>
		/// Gets or sets an <see cref="IDataSourceExecutionContext"/> that controls how the 
		/// <see cref="IDataSourceDataProvider"/> can be set to execute it's data access functionality.
		/// </summary>
		IDataSourceExecutionContext ExecutionContext { get; set; }

		/// <summary>
		/// Notifier through which manual changes to the provider's data are reported.
		/// </summary>
		IDataSourceDataProviderUpdateNotifier UpdateNotifier { get; set; }

		/// <summary>
		/// Queues an automatic refresh.
		/// </summary>
		void QueueAutoRefresh();

		/// <summary>
		/// Defer auto refreshes caused by property changes until specifically asked to refresh
		/// via <see cref="IDataSourceDataProvider.FlushAutoRefresh"/>
		/// </summary>
		bool DeferAutoRefresh { get; set; }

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
		/// A determiner of whether or not the chosen provider supports sorting
		/// </summary>
		bool IsSortingSupported { get; }

		/// <summary>
		/// Meant to be used by the next data access layer to identify whether the
		/// underlying <see cref="IDataSourceDataProvider"/> allows for the specification of
		/// a series grouping.
		/// </summary>
		bool IsGroupingSupported { get; }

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
		/// A collection of filters that should be used to limit the set of values
		/// that this data provider is capable of producing.
		/// </summary>
		FilterExpressionCollection FilterExpressions { get; }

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
		/// Indicates whether or not the notifications that the provider emits will use source indexes
		/// rather than resolved indexes.
		/// </summary>
		bool NotifyUsingSourceIndexes { get; }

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
		/// actually call <see cref="IDataSourceDataProvider.IndexOfItem" /> if it would be inefficient to do so.
		/// </remarks>
		bool IsItemIndexLookupSupported { get; }

		/// <summary>
		/// Returns true if the underlying data provider allows for efficient index lookup by 
		/// key instance.
		/// </summary>
		/// <remarks>
		/// This is property is here to make it easier for a caller to decide if they want to
		/// actually call <see cref="IDataSourceDataProvider.IndexOfKey" /> if it would be inefficient to do so.
		/// </remarks>
		bool IsKeyIndexLookupSupported { get; }

		/// <summary>
		/// Resolves a schema property type by path for this item.
		/// </summary>
		/// <param name="propertyPath">The full property path to resolve.</param>
		/// <returns></returns>
		DataSourceSchemaPropertyType ResolveSchemaPropertyType(string propertyPath);
	}
}
