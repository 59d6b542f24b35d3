namespace Synetors.Controls
{
	/// <summary>
	/// A base interface for all <see cref="IDataSourceDataProvider"/> implementations which must define common capabilities for derived interfaces.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public interface IDataSourceDataProvider : ISupportsDataChangeNotifications
	{
		/// <summary>
		/// A helper method that returns the value of the item at the specified index as identified by the string name of the value to retrieve.
		/// </summary>
		/// <param name="item">The item for which to return its value.</param>
		/// <param name="valueName">The name of the value to retrieve for the specified item.</param>
		/// <exception cref="DataProviderNotInitializedException">Thrown if the item cannot be retrieved because the <see cref="IDataSourceDataProvider"/> has not been initialized.</exception>
		object GetItemValue( object item, string valueName );

		/// <summary>
		/// Event that occurs when the <see cref="IDataSourceDataProvider"/> has completed initialization.
		/// </summary>
		event DataSourceDataProviderInitializedHandler Initialized;

		/// <summary>
		/// Returns whether this <see cref="IDataSourceDataProvider"/> has been initialized.
		/// </summary>
		bool IsInitialized { get; }

		/// <summary>
		/// Returns the total number of records num-able via the <see cref="GetItemAtIndex"/> method.
		/// </summary>
		int GetCount();

		/// <summary>
		/// Returns the schema that describes the strongly-typed values that each record represents.
		/// </summary>
		IDataSourceSchema GetSchema();

		/// <summary>
		/// Returns/sets the context within which notifications will be handled.
		/// </summary>
		IDataSourceExecutionContext ExecutionContext { get; set; }

		/// <summary>
		/// Returns/sets the notifier that can be notified when changes to the underlying data occur.
		/// </summary>
		IDataSourceDataProviderUpdateNotifier UpdateNotifier { get; set; }
	}
}
