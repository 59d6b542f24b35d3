/*
 * Explicit values make priorities compare numerically, Low lowest, High highest.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[TSWidget]
	[DontHide]
	public enum DataSourcePageRequestPriority
	{
		Low = 0,
		Normal = 1,
		High = 2
	}
}
