/*
 * A ListBoxItem whose keyboard focus drives selection: when it or any element inside it gets
 * focus, the owning ListBox selects this item and scrolls it into view.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    public class FocusableListBoxItem : ListBoxItem
    {
        public FocusableListBoxItem()
        {
            GotFocus += FocusableListBoxItem_GotFocus;
        }

        void FocusableListBoxItem_GotFocus(object sender, RoutedEventArgs e)
        {
            var lb = ItemsControl.ItemsControlFromItemContainer(this) as ListBox;
            // ItemFromContainer maps the container back to its data item, which is what
            // SelectedItem and ScrollIntoView expect when the list is bound to data.
            var eee = lb.ItemContainerGenerator.ItemFromContainer(this);
            lb.SelectedItem = eee;
            lb.ScrollIntoView(eee);
        }
    }
}
