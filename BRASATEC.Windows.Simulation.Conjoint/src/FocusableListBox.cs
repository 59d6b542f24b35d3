/*
 * A list box whose generated item containers select and scroll to their own item whenever they get
 * keyboard focus, while Tab cycles within the list.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    class FocusableListBoxItem : ListBoxItem
    {
        public FocusableListBoxItem()
        {
            this.GotFocus += FocusableListBoxItem_GotFocus;
        }

        void FocusableListBoxItem_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            ListBox parent =
                ItemsControl.ItemsControlFromItemContainer(this) as ListBox;
            // Mapping the container back to its data item lets focus and selection stay in step
            // when tabbing.
            var itm = parent.ItemContainerGenerator.ItemFromContainer(this);
            parent.SelectedItem = itm;
            parent.ScrollIntoView(itm);
        }
    }
    class FocusableListBox : ListBox
    {
        public FocusableListBox()
            : base()
        {
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);
        }

        /// <summary>
        /// Any item not already a FocusableListBoxItem gets wrapped in a new one, so every
        /// container carries the focus handler.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is FocusableListBoxItem;
        }
        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            return new FocusableListBoxItem();
        }

    }
}
