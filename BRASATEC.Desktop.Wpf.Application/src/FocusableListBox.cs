/*
 * A ListBox whose Tab key cycles through its items rather than leaving the list at the last one,
 * and whose item containers are FocusableListBoxItem.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    public class FocusableListBox : ListBox
    {
        public FocusableListBox()
        {
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);
        }

        /// <summary>
        /// Items that are already FocusableListBoxItem serve as their own containers; any other
        /// item gets a new one from GetContainerForItemOverride.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is FocusableListBoxItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new FocusableListBoxItem();
        }
    }
}
