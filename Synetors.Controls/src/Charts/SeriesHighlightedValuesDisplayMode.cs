using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Describes how highlighted values of a series are displayed.
	/// </summary>
	[DontHide]
	[Widget]
	public enum SeriesHighlightedValuesDisplayMode
	{
		/// <summary>
		/// The display is chosen automatically.
		/// </summary>
		Auto,

		/// <summary>
		/// Highlighted values are hidden.
		/// </summary>
		Hidden,

		/// <summary>
		/// Highlighted values are shown as an overlay.
		/// </summary>
		Overlay
	}
}
