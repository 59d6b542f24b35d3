using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Synetors.Windows.Internal;

namespace Synetors.Windows
{
	/// <summary>
	/// Visual-tree, message and licence helpers shared by the suite's controls.
	/// </summary>
	public static class Utilities
	{
		/// <summary>
		/// Walks up the visual tree (or the logical tree where there is no visual parent) to the
		/// first element of the given type, starting at the element itself.
		/// </summary>
		public static DependencyObject GetAncestorFromType(DependencyObject descendant, Type type, bool allowSubclasses, DependencyObject stopAtVisual = null)
		{
			var current = descendant;
			while (current != null && current != stopAtVisual)
			{
				var t = current.GetType();
				if (t == type || (allowSubclasses && type.IsAssignableFrom(t)))
					return current;
				current = current is Visual ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current);
			}
			return null;
		}

		/// <summary>
		/// Depth-first search of the visual tree below the element for the first element of the type.
		/// </summary>
		public static DependencyObject GetDescendantFromType(DependencyObject ancestor, Type type, bool allowSubclasses)
		{
			if (ancestor == null)
				return null;
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(ancestor); i++)
			{
				var child = VisualTreeHelper.GetChild(ancestor, i);
				var t = child.GetType();
				if (t == type || (allowSubclasses && type.IsAssignableFrom(t)))
					return child;
				var found = GetDescendantFromType(child, type, allowSubclasses);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// A binding to the property of the source.
		/// </summary>
		public static System.Windows.Data.Binding CreateBindingObject(DependencyProperty property, System.Windows.Data.BindingMode mode, object source)
		{
			return new System.Windows.Data.Binding { Path = new PropertyPath(property), Mode = mode, Source = source };
		}

		public static bool IsNumericType(Type type)
		{
			switch (Type.GetTypeCode(Nullable.GetUnderlyingType(type) ?? type))
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		public static Rect RectFromPoints(Point point1, Point point2) => new Rect(point1, point2);

		public static MessageBoxResult ShowMessageBox(DependencyObject owner, string message, string caption, MessageBoxButton buttons, MessageBoxImage image)
		{
			var window = owner as Window ?? Window.GetWindow(owner);
			return window != null ? MessageBox.Show(window, message, caption, buttons, image) : MessageBox.Show(message, caption, buttons, image);
		}

		/// <summary>
		/// Invalidates the measure of the element and of each visual ancestor up to and including
		/// the given ancestor.
		/// </summary>
		public static void InvalidateMeasure(UIElement element, UIElement ancestor)
		{
			for (DependencyObject current = element; current != null; current = VisualTreeHelper.GetParent(current))
			{
				UIElement uiElement = current as UIElement;
				if (uiElement != null)
					uiElement.InvalidateMeasure();

				if (current == ancestor)
					break;
			}
		}

		/// <summary>
		/// Asks the licence provider named on the control's type for a licence. Without one the
		/// control runs as a trial: once loaded it carries the trial watermark, which cannot be
		/// hidden.
		/// </summary>
		public static void ValidateLicense(Type type, FrameworkElement element)
		{
			License license;
			if (LicenseManager.IsValid(type, element, out license))
			{
				license.Dispose();
				return;
			}

			RoutedEventHandler onLoaded = null;
			onLoaded = delegate
			{
				AdornerLayer layer = AdornerLayer.GetAdornerLayer(element);
				if (layer == null)
					return;

				element.Loaded -= onLoaded;
				layer.Add(new WatermarkAdorner(element));
			};
			element.Loaded += onLoaded;
		}
	}
}
