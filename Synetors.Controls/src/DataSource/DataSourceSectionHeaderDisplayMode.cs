using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Describes how section headers are displayed when multiple group descriptions are specified.
	/// Combined is 0 and is the default value.
	/// </summary>
	[XamWidget]
    [UwpWidget]
	[DontObfuscate]
	[DontHide]
	public enum DataSourceSectionHeaderDisplayMode
	{
		/// <summary>
		/// Specifies that all the header descriptions will be combined into a single header.
		/// </summary>
		Combined = 0,

		/// <summary>
		/// Specifies that each header description will be a separate header.
		/// </summary>
		Split = 1
	}
}
