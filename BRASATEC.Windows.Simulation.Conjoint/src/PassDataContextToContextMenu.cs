/*
 * Each time the XamContextMenu opens, copies onto it the DataContext of the element it is placed
 * on. Bindings inside the menu then resolve against that element's data.
 */
using System.Windows;
using System.Windows.Interactivity;
using Synetors.Controls.Menus;

namespace BRASATEC.Windows.Simulation.Conjoint
{
	internal class PassDataContextToContextMenu : Behavior<XamContextMenu>
	{
        protected override void OnAttached()
        {
            this.AssociatedObject.Opened += AssociatedObject_Opened;
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.Opened -= AssociatedObject_Opened;
        }

        private void AssociatedObject_Opened(object sender, OpenedEventArgs e)
        {
            // The cast throws if the resolved placement target is not a FrameworkElement.
            FrameworkElement placeholder = (FrameworkElement)AssociatedObject.PlacementTargetResolved;
            AssociatedObject.DataContext = placeholder.DataContext;
        }
    }
}
