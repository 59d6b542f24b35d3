using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Windows.Simulation;
using System.Windows.Controls;

namespace BRASATEC.Windows.Simulation
{
    /// <summary>
    /// A behavior that can be attached to a TextBox to set the caret position to the end when focus is gained.
    /// </summary>
    internal class TextBoxCaretIndexBehavior : System.Windows.Interactivity.Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.GotFocus += OnGotFocus;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.GotFocus -= OnGotFocus;
        }

        /// <summary>
        /// Without this, focus can leave the caret at the start or where it was last, and typed
        /// text would be inserted before the existing text.
        /// </summary>
        private void OnGotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            this.AssociatedObject.CaretIndex = this.AssociatedObject.Text.Length;
        }
    }
}
