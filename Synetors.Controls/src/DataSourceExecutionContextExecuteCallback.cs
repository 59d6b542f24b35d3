using System;

namespace Synetors.Controls
{
	/// <summary>
	/// Delegate used to execute a callback within an <see cref="IDataSourceExecutionContext"/>
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public delegate void DataSourceExecutionContextExecuteCallback();
}
