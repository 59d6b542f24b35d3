using System;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Raised by a data provider when it has resolved a new schema for its items.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class DataSourceDataProviderSchemaChangedEventArgs : EventArgs
	{
		public DataSourceDataProviderSchemaChangedEventArgs(IDataSourceSchema schema, int count)
		{
			this.Schema = schema;
			this.Count = count;
		}

		public IDataSourceSchema Schema { get; private set; }

		public int Count { get; private set; }
	}

	/// <summary>
	/// Raised by a data source once its refresh has taken a new schema.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class DataSourceSchemaChangedEventArgs : EventArgs
	{
		public DataSourceSchemaChangedEventArgs(IDataSourceSchema schema, int count)
		{
			this.Schema = schema;
			this.Count = count;
		}

		public IDataSourceSchema Schema { get; private set; }

		public int Count { get; private set; }
	}

	[System.Runtime.CompilerServices.DontHideAttribute]
	public class DataSourceRowExpansionChangedEventArgs : EventArgs
	{
		public DataSourceRowExpansionChangedEventArgs(int rowIndex, bool oldState, bool newState)
		{
			this.RowIndex = rowIndex;
			this.OldState = oldState;
			this.NewState = newState;
		}

		public int RowIndex { get; private set; }

		public bool OldState { get; private set; }

		public bool NewState { get; private set; }
	}

	[System.Runtime.CompilerServices.DontHideAttribute]
	public class DataSourceRootSummariesChangedEventArgs : EventArgs
	{
	}

	[System.Runtime.CompilerServices.DontHideAttribute]
	public class DataSourcePropertiesRequestedChangedEventArgs : EventArgs
	{
	}
}
