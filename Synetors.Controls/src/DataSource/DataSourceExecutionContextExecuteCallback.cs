/*
 * Parameterless void callback that execution contexts execute, enqueue or run delayed.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[TSWidget]
	[DontHide]
	public delegate void DataSourceExecutionContextExecuteCallback();
}
