using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Attached property for exposing the value of templated parent.
    /// </summary>
    /// <remarks>
    /// Intended for next usage:
    /// <code>
    /// var parent = TemplatedParentHelper.GetTemplatedParent(VisualTreeHelper.GetParent(this));
    /// </code>
    /// </remarks>
	public static class TemplatedParentHelper
	{
		/// <summary>
		/// Gets the value of attached <see cref="TemplatedParentProperty"/> of given <paramref name="obj"/>.
		/// </summary>
		/// <param name="obj">DependencyObject object.</param>
		/// <returns>Stored value of the attached <see cref="TemplatedParentProperty"/>.</returns>
		public static object GetTemplatedParent(DependencyObject obj)
		{
			// This returns only the value stored through SetTemplatedParent. It is a separate
			// property from FrameworkElement.TemplatedParent.
			return obj.GetValue(TemplatedParentProperty);
		}

		/// <summary>
		/// Sets the value of attached <see cref="TemplatedParentProperty"/> at the given <paramref name="obj"/>.
		/// </summary>
		/// <param name="obj">DependencyObject object.</param>
		/// <param name="value">Value that will be assigned to attached <see cref="TemplatedParentProperty"/> of given <paramref name="obj"/>.</param>
		public static void SetTemplatedParent(DependencyObject obj, object value)
		{
			obj.SetValue(TemplatedParentProperty, value);
		}


		/// <summary>
		/// Identifies the TemplatedParent attached property. 
		/// </summary>
		public static readonly DependencyProperty TemplatedParentProperty =
			DependencyProperty.RegisterAttached("TemplatedParent",
        	    typeof(object), typeof(TemplatedParentHelper), null);


		/// <summary>
		/// Attempts to locate templated parent of given type in visual ancestors, beginning at the current element's visual parent. 
		/// </summary>
		/// <typeparam name="T">Type of the templated parent attempts to be found.</typeparam>
		/// <param name="parentPart">DependencyObject part of the template. TemplatedParent attached property will be accessed to find the templated parent.</param>
		/// <returns>Found instance of the specified type or default value of the type.</returns>
		public static T GetTemplatedParentInstance<T>(DependencyObject parentPart) where T : class
		{
			// Using the connection between visual root node and its ControlTemplate, move up the visual tree until the templated parent is reached.
			// Return of null occurs when root of the visual tree is reached and no templated parent was found;
			while (parentPart != null)
			{
				// A stored value of another type fails the as cast and is skipped, so the walk
				// continues to the next ancestor.
				T parentInstance = TemplatedParentHelper.GetTemplatedParent(parentPart) as T;
				if (parentInstance != null)
				{
					return parentInstance;
				}
				// VisualTreeHelper.GetParent returns null at the root of the visual tree, which
				// ends the loop. A null parentPart returns at once.
				parentPart = VisualTreeHelper.GetParent(parentPart);
			}

			// Because T is constrained to a class, default(T) is null.
			return default(T);
		}
	}
}
