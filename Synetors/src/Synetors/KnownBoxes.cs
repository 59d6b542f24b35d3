using System.Windows;

namespace Synetors
{
	/// <summary>
	/// Boxed values shared by coerce callbacks and property defaults, so returning them allocates nothing.
	/// </summary>
	public static class KnownBoxes
	{
		public static readonly object VisibilityVisibleBox = Visibility.Visible;
		public static readonly object FalseBox = false;
		public static readonly object TrueBox = true;
	}
}
