using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Windows.Controls.Primitives;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// A toggle button that opens its context menu below itself while checked.
    /// </summary>
    internal class MenuButton : ToggleButton
    {
        public static readonly DependencyProperty MenuProperty =
            DependencyProperty.Register("Menu", typeof(ContextMenu), typeof(MenuButton),
                new PropertyMetadata(null, OnMenuChanged));

        public ContextMenu Menu
        {
            get { return (ContextMenu)GetValue(MenuProperty); }
            set { SetValue(MenuProperty, value); }
        }

        // Handle the dependency property changing, and pass
        // the work off to the non-static worker method.
        private static void OnMenuChanged(DependencyObject sender,
                                          DependencyPropertyChangedEventArgs e)
        {
            ((MenuButton)sender).OnMenuChanged(e);
        }

        /// <summary>
        /// Every change of Menu adds a new set of handlers. The Checked and Unchecked handlers read
        /// Menu when they fire, so they act on whichever menu is current.
        /// </summary>
        private void OnMenuChanged(DependencyPropertyChangedEventArgs e)
        {
            if (Menu != null)
            {
                // The menu is positioned relative to this button and opens below it.
                Menu.PlacementTarget = this;
                Menu.Placement = PlacementMode.Bottom;

                // Bidirectional synchronization between button and
                // context menu is handled by these event handlers.
                Checked += delegate { Menu.IsOpen = true; };
                Unchecked += delegate { Menu.IsOpen = false; };
                // Closing the menu from outside, by clicking elsewhere or choosing an item,
                // unchecks the button so the toggle state stays in step with the menu.
                Menu.Closed += delegate { IsChecked = false; };
            }
        }

        /// <summary>
        /// MenuSource could be bound with an ObservableCollection of MenuItem
        /// </summary>
        public static readonly DependencyProperty MenuSourceProperty =
            DependencyProperty.Register("MenuSource", typeof(IEnumerable), typeof(MenuButton),
                new PropertyMetadata(null, OnMenuSourceChanged));

        // Convenient way to populate a context menu declaratively
        public IEnumerable MenuSource
        {
            get { return (IEnumerable)GetValue(MenuSourceProperty); }
            set { SetValue(MenuSourceProperty, value); }
        }

        // Handle the dependency property changing, and pass
        // the work off to the non-static worker method.
        private static void OnMenuSourceChanged(DependencyObject sender,
                                                DependencyPropertyChangedEventArgs e)
        {
            ((MenuButton)sender).OnMenuSourceChanged(e);
        }

        /// <summary>
        /// If Menu is assigned after MenuSource, that menu replaces the one created here and does
        /// not receive these items.
        /// </summary>
        private void OnMenuSourceChanged(DependencyPropertyChangedEventArgs e)
        {
            // Setting Menu here goes through OnMenuChanged, so the new menu is wired to the button
            // before its items are assigned.
            if (Menu == null)
            {
                // Create a menu so that its ItemsSource can be set.
                Menu = new ContextMenu();
            }
            // A cleared or non-enumerable source gives null, which empties the menu.
            Menu.ItemsSource = e.NewValue as IEnumerable;
        }
    }
}
