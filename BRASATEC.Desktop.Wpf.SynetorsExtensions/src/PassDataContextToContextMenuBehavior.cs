using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Synetors.Controls.Menus;
using System.Windows.Interactivity;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    /// <summary>
    /// Copy the outer DataContext to the XamContextMenu, or else XamContextMenu has a different one, because the behavior XAML might be defined 
    /// at the execution of XamContextMenu.Opened
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PassDataContextToContextMenuBehavior : Behavior<XamContextMenu>
    {
        protected override void OnAttached()
        {
            AssociatedObject.Opened += AssociatedObject_Opened;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Opened -= AssociatedObject_Opened;
        }

        /// <summary>
        /// The DataContext is copied each time the menu opens, so it follows the placement target's
        /// current DataContext. The cast throws if the resolved target is not a FrameworkElement.
        /// </summary>
        private void AssociatedObject_Opened(object sender, OpenedEventArgs e)
        {
            var parent = (FrameworkElement)AssociatedObject.PlacementTargetResolved;
            AssociatedObject.DataContext = parent.DataContext;
        }
    }
}
