using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Synetors.Windows;
using Synetors.Windows.DockManager;
using System.Windows.Interactivity;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    /// <summary>
    /// Gives a content pane a 1-pixel border when it sits inside a floating PaneToolWindow, and
    /// none when it is docked in the main window.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ContentPaneToolWindowBorderBehavior : Behavior<ContentPane>
    {
        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        /// <remarks>
        /// Override this to hook up functionality to the AssociatedObject.
        /// </remarks>
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.MouseEnter += MouseEnter;
            // DragEnter shares the handler, so a pane dragged over also gets its border refreshed.
            // Moving between floating and docked does not fire MouseEnter.
            AssociatedObject.DragEnter += MouseEnter;
        }

        /// <summary>
        /// Called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
        /// </summary>
        /// <remarks>
        /// Override this to unhook functionality from the AssociatedObject.
        /// </remarks>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.MouseEnter -= MouseEnter;
            AssociatedObject.DragEnter -= MouseEnter;
        }

        /// <summary>
        /// The border is set on each enter rather than once, because the pane can move between
        /// floating and docked while attached. The ancestor lookup runs every time.
        /// </summary>
        private void MouseEnter(object sender, RoutedEventArgs e)
        {
            // Depending on if the contentPane is located in a FloatingWindow or the main window, set the 
            //   ContentPane.BorderThickness to a colored outline when it is in a FloatingWindow, otherwise it is set to be transparent
            //   because it is in the main window of the application.
            if (Utilities.GetAncestorFromType(AssociatedObject, typeof(PaneToolWindow), true) != null)
            {
                AssociatedObject.BorderThickness = new Thickness(1d);
            }
            else
            {
                AssociatedObject.BorderThickness = new Thickness(0d);
            }
        }
    }
}
