// A compile-only stand-in for the Synetors WPF core (utilities, command events, tab control),
// written from the members that 014, 240 and the DataPresenter (102) use. WPF does not run here.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

[assembly: System.Windows.Markup.XmlnsDefinition("http://synetors.com/Windows", "Synetors.Windows.Controls")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Charts")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Menus")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Grids")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Editors")]

namespace Synetors.Windows
{
    public static class Utilities
    {
        /// <summary>
        /// Walks up the visual tree (or the logical tree where there is no visual parent) to the
        /// first element of the given type, starting at the element itself when includeStart is set.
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
    }
}

namespace Synetors.Windows.Controls.Events
{
    public class ExecutingCommandEventArgs : RoutedEventArgs
    {
        public ExecutingCommandEventArgs(ICommand command)
        {
            Command = command;
        }

        public ICommand Command { get; }
        public bool Cancel { get; set; }
    }
}

namespace Synetors.Windows.Controls
{
    public enum SelectionType { Default, None, Single, Extended, ExtendedAutoDrag, Range }

    public class XamTabControl : TabControl
    {
    }

    public class TabItemEx : TabItem
    {
    }
}
