using System.Windows;

namespace Synetors
{
	/// <summary>
	/// Boxed values shared by coerce callbacks, so returning them allocates nothing.
	/// </summary>
	internal static class KnownBoxes
	{
		internal static readonly object VisibilityVisibleBox = Visibility.Visible;
	}
}
