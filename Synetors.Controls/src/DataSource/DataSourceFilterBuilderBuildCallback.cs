using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Callback to build a filter
	/// </summary>
	[DontHide]
	public delegate FilterExpression DataSourceFilterBuilderBuildCallback(FilterFactory b);
}
