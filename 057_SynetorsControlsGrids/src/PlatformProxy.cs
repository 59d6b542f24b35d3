/*
 * Returns the topmost visual for an element: the hosting Window when one is found, otherwise the
 * last UIElement reached by walking up the visual tree.
 */
using System.Windows;
using System.Windows.Media;


namespace Synetors.Controls.Grids
{
	internal static class PlatformProxy
	{
		public static UIElement GetRootVisual(DependencyObject dependencyObject)
		{
            UIElement root = Window.GetWindow(dependencyObject);
            if (root == null)
            {
                // Window is not present - this is loose element
                DependencyObject parent = VisualTreeHelper.GetParent(dependencyObject);
                // Each step overwrites root with the current ancestor, so a topmost ancestor that
                // is not a UIElement leaves root null.
                while (parent != null)
                {
                    root = parent as UIElement;
                    parent = VisualTreeHelper.GetParent(parent);
                }
            }

			return root;
		}
	}
}
