using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Synetors
{
	/// <summary>
	/// Keyboard and visual-tree helpers shared by the suite's controls.
	/// </summary>
	public static class PresentationUtilities
	{
		/// <summary>
		/// The key pressed, looking through the system key (Alt+key) and IME processing.
		/// </summary>
		public static Key GetKey(KeyEventArgs args)
		{
			switch (args.Key)
			{
				case Key.System:
					return args.SystemKey;
				case Key.ImeProcessed:
					return args.ImeProcessedKey;
				default:
					return args.Key;
			}
		}

		/// <summary>
		/// The first visual descendant of the type (breadth first) that passes the optional test.
		/// </summary>
		public static T GetVisualDescendant<T>(DependencyObject ancestor, Func<T, bool> match = null) where T : DependencyObject
		{
			if (ancestor == null)
				return null;

			var pending = new System.Collections.Generic.Queue<DependencyObject>();
			pending.Enqueue(ancestor);
			while (pending.Count > 0)
			{
				DependencyObject current = pending.Dequeue();
				int count = current is Visual || current is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(current) : 0;
				for (int i = 0; i < count; i++)
				{
					DependencyObject child = VisualTreeHelper.GetChild(current, i);
					T candidate = child as T;
					if (candidate != null && (match == null || match(candidate)))
						return candidate;

					pending.Enqueue(child);
				}
			}

			return null;
		}
	}
}
