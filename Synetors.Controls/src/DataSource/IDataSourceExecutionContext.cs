using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Provides an interface for concrete execution contexts to dispatch calls with context
	/// in mind to return them via callbacks.
	/// </summary>
	[TSWidget]
	[DontHide]
	public interface IDataSourceExecutionContext
	{
		/// <summary>
		/// Runs the callback within this execution context.
		/// </summary>
		[JsonAPISuppressWidgetMember]
		void Execute(DataSourceExecutionContextExecuteCallback callback);

		/// <summary>
		/// Queues the callback to run later in this context.
		/// </summary>
		[JsonAPISuppressWidgetMember]
		void EnqueueAction(DataSourceExecutionContextExecuteCallback callback);

		/// <summary>
		/// Runs the callback after the given delay in milliseconds.
		/// </summary>
		[JsonAPISuppressWidgetMember]
		void ExecuteDelayed(DataSourceExecutionContextExecuteCallback callback, int delayMilliseconds);
	}
}
