using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Synetors.ColorTuner.Primitives
{
    /// <summary>
    /// A list box item that supports checking states.
    /// </summary>
    public class CheckBoxListItem : ListBoxItem
    {
        /// <summary>
        /// Identifies the IsChecked dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked",
            typeof(bool),
            typeof(CheckBoxListItem),
            new PropertyMetadata(IsCheckedChanged));

        /// <summary>
        /// Points the default style key at this type so the item gets its own default template
        /// instead of the one for ListBoxItem.
        /// </summary>
        static CheckBoxListItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckBoxListItem), new FrameworkPropertyMetadata(typeof(CheckBoxListItem)));
        }

        /// <summary>
        /// Override for KeyDown event. 
        /// </summary>
        /// <param name="e">KeyEventArgs object.</param>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Marking Space as handled on key down keeps the list box's own Space handling from
            // acting on it. The check toggle happens on key up instead.
            if (!e.Handled && e.Key == Key.Space)
            {
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Override for KeyUp event.
        /// </summary>
        /// <param name="e">KeyEventArgs object.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (!e.Handled && e.Key == Key.Space)
            {
                // Toggles based on this item's state and applies the result to every selected
                // item. Owner is set when the container is prepared.
                Owner.CheckSelected(!IsChecked);
                e.Handled = true;
            }

            base.OnKeyUp(e);
        }

        /// <summary>
        /// Override for MouseDoubleClick event.
        /// </summary>
        /// <param name="e">MouseButtonEventArgs object.</param>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            // Runs after the base handler and flips the check only if nothing handled the click.
            // If this item is selected, the change handler then spreads the new state to the other
            // selected items.
            if (!e.Handled)
            {
                IsChecked = !IsChecked;
            }
        }

        internal CheckListBox Owner { get; set; }

        /// <summary>
        /// Gets or sets whether the item is checked.
        /// </summary>
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        private static void IsCheckedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            CheckBoxListItem item = (CheckBoxListItem)obj;
            bool? isChecked = e.NewValue as bool?;

            // Only a change on a selected item spreads to the selection, and only when it does not
            // come from CheckSelected itself. Changes on unselected items stay local.
            if (item.Owner != null && !item.Owner.IsSelecting && item.IsSelected)
            {
                item.Owner.CheckSelected(isChecked == true);
            }
        }
    }
}
