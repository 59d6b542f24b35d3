using System.Windows;
using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class ControlPermissionLevels
    {
        /// <summary>
        /// Sets the permission level of access for any UIElement derived control in the UI.
        /// </summary>
        public static readonly DependencyProperty PermissionProperty =
            DependencyProperty.RegisterAttached("Permission",
            typeof(PermissionLevel), typeof(ControlPermissionLevels),
            new PropertyMetadata(Permission_Callback));

        /// <summary>
        /// Both attached properties share this callback, so it reads both values each time rather
        /// than using e.NewValue. This keeps the result the same whichever property is set first.
        /// </summary>
        private static void Permission_Callback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // A direct cast, so attaching these properties to a non-UIElement throws.
            var element = (UIElement)source;
            PermissionLevel permission = GetPermission(element);
            bool enableOnReadOnly = GetEnableOnReadOnly(element);

            switch (permission)
            {
                // show with access
                case PermissionLevel.Full:
                case PermissionLevel.Show:
                case PermissionLevel.Yes:
                    {
                        element.IsEnabled = true;
                        element.Visibility = Visibility.Visible;
                        break;
                    }
                // show without access
                case PermissionLevel.ReadOnly:
                {
                    element.IsEnabled = enableOnReadOnly;
                    element.Visibility = Visibility.Visible;
                    break;
                }
                // hide without access
                case PermissionLevel.Hide:
                case PermissionLevel.No:
                {
                    element.IsEnabled = false;
                    element.Visibility = Visibility.Collapsed;
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the permission level of the element.
        /// </summary>
        public static void SetPermission(UIElement element, PermissionLevel value)
        {
            element.SetValue(PermissionProperty, value);
        }

        /// <summary>
        /// Gets the permission level of the element.
        /// </summary>
        public static PermissionLevel GetPermission(UIElement element)
        {
            return (PermissionLevel)element.GetValue(PermissionProperty);
        }


        /// <summary>
        /// Sets a flag indicating whether a control should be enabled when its permission level is ReadOnly or not.
        /// A control with Show/Full always has its enable state active.
        /// Default is false.
        /// </summary>
        public static readonly DependencyProperty EnableOnReadOnlyProperty =
        DependencyProperty.RegisterAttached("EnableOnReadOnly",
        typeof(bool), typeof(ControlPermissionLevels),
        new UIPropertyMetadata(false, Permission_Callback));   // Note this Callback is shared by both properties

        public static void SetEnableOnReadOnly(UIElement element, bool value)
        {
            element.SetValue(EnableOnReadOnlyProperty, value);
        }

        /// <summary>
        /// Gets a flag indicating whether a control should be enabled when its permission level is ReadOnly or not.
        /// A control with Show/Full always has its enable state active.
        /// Default is false.
        /// </summary>
        public static bool GetEnableOnReadOnly(UIElement element)
        {
            return (bool)element.GetValue(EnableOnReadOnlyProperty);
        }
    }
}
