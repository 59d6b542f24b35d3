using System;
using System.ComponentModel;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
	/// <summary>
	/// Event data associated with <see cref="DataSourceBase.ExecuteCommandCompleted"/> event.
	/// </summary>
	public class ExecuteCommandCompletedEventArgs : AsyncCompletedEventArgs
	{
		/// <summary>
		/// Stored as given; on error or cancellation this holds whatever the caller passed, which
		/// may be null.
		/// </summary>
		private readonly IResult _result;

		public ExecuteCommandCompletedEventArgs(IResult result, Exception exception, bool canceled, object userState)
			: base(exception, canceled, userState)
		{
			_result = result;
		}

		/// <summary>
		/// Returns raw data returned by a datasource in case of successful execution of the Query. Returns null if error occured. 
		/// </summary>
		public IResult Result
		{
			// Unlike the other completed-event args here, this getter does not call
			// RaiseExceptionIfNecessary, so reading it after a failure returns the stored value
			// instead of throwing.
			get { return _result; }
		}
	}

	/// <summary>
	/// Event data associated with the <see cref="DataSourceBase.DiscoverCommandCompleted"/> event.
	/// </summary>
	public class DiscoverCommandCompletedEventArgs : AsyncCompletedEventArgs
	{
		private readonly IResult _result;

		public DiscoverCommandCompletedEventArgs(IResult result, Exception exception, bool canceled, object userState)
			: base(exception, canceled, userState)
		{
			_result = result;
		}

		/// <summary>
		/// Returns a raw result of a schema discover command. 
		/// <exception>In case of error, getter raise the same error again to user. It should be handle by user. </exception>
		/// </summary>
		public IResult Result
		{
			get
			{
				// Throws a TargetInvocationException wrapping Error if the operation failed, or
				// InvalidOperationException if it was cancelled, before the result is exposed.
				RaiseExceptionIfNecessary();
				return _result;	
			}
		}
	}

	/// <summary>
	/// Event data associated with the <see cref="DataSourceBase.LoadSchemaCompleted"/> event.
	/// </summary>
	public class LoadSchemaCompletedEventArgs : AsyncCompletedEventArgs
	{
		private readonly ISchema _schema;

		public LoadSchemaCompletedEventArgs(ISchema schema, Exception exception, bool canceled, object userState)
			: base(exception, canceled, userState)
		{
			_schema = schema;
		}

		/// <summary>
		/// Returns <see cref="Synetors.Olap.Data.Schema"/>. 
		/// <exception>In case of error, getter raise the same error again to user. It should be handle by user. </exception>
		/// </summary>
		public ISchema Result
		{
			get
			{
				// Reading the schema after a failed or cancelled load throws rather than returning
				// a partial schema.
				RaiseExceptionIfNecessary();
				return _schema;
			}
		}
	}

	/// <summary>
	/// Event data associated with the <see cref="DataSourceBase.LoadCubesCompleted"/> event.
	/// </summary>
	public class LoadCubesCompletedEventArgs : AsyncCompletedEventArgs
	{
		private readonly ISchema _schema;

		public LoadCubesCompletedEventArgs(ISchema schema, Exception exception, bool canceled, object userState)
			: base(exception, canceled, userState)
		{
			_schema = schema;
		}

		/// <summary>
		/// Returns <see cref="Synetors.Olap.Data.Schema"/>. 
		/// <exception>In case of error, getter raise the same error again to user. It should be handle by user. </exception>
		/// </summary>
		public ISchema Result
		{
			get
			{
				// Same rule as the schema load: an error or cancellation is rethrown on access.
				RaiseExceptionIfNecessary();
				return _schema;
			}
		}
	}

	/// <summary>
	/// Event data associated with the <see cref="DataSourceBase.ResultChanged"/> event.
	/// </summary>
	public class ResultChangedEventArgs : AsyncCompletedEventArgs
	{
		/// <summary>
		/// Both properties are plain reads; Error and Cancelled from the base class must be checked
		/// separately because nothing here rethrows.
		/// </summary>
		public DataSourceBase.DataSourceState SourceState { get; private set; }
		public IResult Result { get; private set; }

		public ResultChangedEventArgs(IResult result, DataSourceBase.DataSourceState sourceState,
			Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{	
			Result = result;
			SourceState = sourceState;
		}
	}

	/// <summary>
	/// Event data associated with the <see cref="IOlapViewModel.DataProviderSourceChanged"/> event.
	/// </summary>
	public class DataProviderSourceChangedEventArgs : EventArgs
	{
		public DataProviderSourceChangedEventArgs(DataProviderSourceChangedInfo changeInfo)
		{
			ChangeInfo = changeInfo;
		}

		public DataProviderSourceChangedInfo ChangeInfo { get; private set; }
	}

	/// <summary>
	/// Event data associated with the <see cref="XamSlicer.ItemSelectionChanged"/> event.
	/// </summary>
	public class XamSlicerItemSelectionChangedEventArgs : EventArgs
	{
		public XamSlicerItemSelectionChangedEventArgs(IPivotDataSlicerItem slicerItem)
		{
			SlicerItem = slicerItem;
		}

		public IPivotDataSlicerItem SlicerItem { get; private set; }
	}

	/// <summary>
	/// Event data associated with the <see cref="XamMetadataTree.ItemExpandUnload"/> and <see cref="XamMetadataTree.ItemExpandLoad"/> events.
	/// </summary>
	public class MetadataTreeEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Setting Cancel on these args is how a handler can veto the expand load or unload.
		/// </summary>
		public MetadataTreeEventArgs(HierarchicalItem hierarchicalItem)
		{
			Item = hierarchicalItem;
		}

		public HierarchicalItem Item { get; private set; }
	}
}
