namespace Synetors.Controls
{
	/// <summary>
	/// An abstraction of an asynchronous context within which to execute a request.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public interface IDataSourceExecutionContext
	{
		/// <summary>
		/// Executes the <see cref="DataSourceExecutionContextExecuteCallback"/> within the context.
		/// </summary>
		/// <param name="callback">The callback to execute</param>
		void Execute( DataSourceExecutionContextExecuteCallback callback );

		/// <summary>
		/// Enqueues a callback to be executed without stopping the active one.
		/// </summary>
		/// <param name="callback">A <see cref="DataSourceExecutionContextExecuteCallback"/>.</param>
		void EnqueueAction(DataSourceExecutionContextExecuteCallback callback);

		/// <summary>
		/// Executes a callback in this context after a specified amount of time has passed.
		/// </summary>
		/// <param name="callback">The callback to execute.</param>
		/// <param name="delayMilliseconds">Number of milliseconds to wait before executing the callback.</param>
		void ExecuteDelayed(DataSourceExecutionContextExecuteCallback callback, int delayMilliseconds);
	}
}
