using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Synetors.ColorTuner.Primitives
{
    /// <summary>
    /// A list box with built in support for multi-selection check boxes.
    /// </summary>
    public class CheckListBox : ListBox
    {
        /// <summary>
        /// Identifies the IsCheckedMemberPath dependency property. 
        /// </summary>
        /// <value><see cref="DependencyProperty"/> object.</value>
        public static readonly DependencyProperty IsCheckedMemberPathProperty = DependencyProperty.Register(
            "IsCheckedMemberPath",
            typeof(string),
            typeof(CheckListBox),
            new PropertyMetadata(IsCheckedMemberPathChanged));

        /// <summary>
        /// True only while CheckSelected runs. Check changes made by that loop then reach
        /// IsCheckedChanged on selected items, and this flag keeps them from calling CheckSelected
        /// again.
        /// </summary>
        private bool _isSelecting;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckListBox"/> class.
        /// </summary>
        public CheckListBox()
        {
            // Virtualization is off so every item keeps a realized container. CheckSelected finds
            // items through ContainerFromItem, which returns null for unrealized items, so those
            // items would not be checked.
            VirtualizingStackPanel.SetIsVirtualizing(this, false);
        }

        /// <summary>
        /// Gets or sets the member path of the source property for whether the item is checked.
        /// </summary>
        /// <value>The member path of the source property for whether the item is checked.</value>
        public string IsCheckedMemberPath
        {
            get { return (string)GetValue(IsCheckedMemberPathProperty); }
            set { SetValue(IsCheckedMemberPathProperty, value); }
        }

        /// <summary>
        /// The path is read only when a container is prepared, so containers already generated keep
        /// the binding they were given.
        /// </summary>
        private static void IsCheckedMemberPathChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Creates the element that is used to display an item.
        /// </summary>
        /// <returns>A new <see cref="CheckBoxListItem"/>.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new CheckBoxListItem();
        }

        /// <summary>
        /// Determines if the specified item is (or is eligible to be) its own container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>true if the item is (or is eligible to be) its own container; otherwise, false.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is CheckBoxListItem;
        }

        /// <summary>
        /// <see cref="ItemsControl.PrepareContainerForItemOverride(DependencyObject, object)"/>
        /// </summary>
        /// <param name="element">The container element.</param>
        /// <param name="item">The item shown by the container.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // An item that is itself a CheckBoxListItem is its own container and gets no bindings.
            // Only data items are bound through the member paths.
            CheckBoxListItem listBoxItem = item as CheckBoxListItem;

            if (listBoxItem == null)
            {
                listBoxItem = (CheckBoxListItem)element;

                if (!string.IsNullOrEmpty(DisplayMemberPath))
                {
                    Binding displayMemeberBinding = new Binding(DisplayMemberPath);
                    displayMemeberBinding.Source = item;
                    displayMemeberBinding.Mode = BindingMode.OneWay;

                    listBoxItem.SetBinding(CheckBoxListItem.ContentProperty, displayMemeberBinding);
                }

                if (!string.IsNullOrEmpty(IsCheckedMemberPath))
                {
                    Binding isCheckedMemberBinding = new Binding(IsCheckedMemberPath);
                    isCheckedMemberBinding.Source = item;
                    // Two-way, so checking the box writes back to the data item's property.
                    isCheckedMemberBinding.Mode = BindingMode.TwoWay;

                    listBoxItem.SetBinding(CheckBoxListItem.IsCheckedProperty, isCheckedMemberBinding);
                }
            }

            // Owner is set for every container, including items that are their own container,
            // because the key and check handlers call back into this list through it.
            listBoxItem.Owner = this;
            base.PrepareContainerForItemOverride(element, item);
        }

        internal bool IsSelecting
        {
            get { return _isSelecting; }
        }

        /// <summary>
        /// Sets IsChecked to the given value on every selected item that has a container. The flag
        /// is held for the whole loop so the change handlers do not start the loop again.
        /// </summary>
        internal void CheckSelected(bool value)
        {
            _isSelecting = true;

            foreach (var item in SelectedItems)
            {
                CheckBoxListItem listItem = (this.ItemContainerGenerator.ContainerFromItem(item)) as CheckBoxListItem;
                if (listItem != null)
                {
                    listItem.IsChecked = value;
                }
            }

            _isSelecting = false;
        }
    }
}
