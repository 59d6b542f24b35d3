/*
 * Holds one value with a name and a category for display as a property. The value is set at
 * construction, and Name and Category are assigned afterwards. Each setter stores its value and
 * then raises OnPropertyChanged, even when the value is unchanged.
 */
using PropertyGrid.Source;

namespace PropertyGrid.ViewModel.PropertyInspector
{
    /// <summary>
    /// One list item shown as a property: its name, category and value.
    /// </summary>
    public class ParameterViewModel : GenericPropertyChanged
    {
        private string name;
        private string category;
        private object value;

        /// <summary>
        /// Stores the value without raising a change notification.
        /// </summary>
        public ParameterViewModel(object value)
        {
            this.value = value;
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; this.OnPropertyChanged(); }
        }

        public string Category
        {
            get { return this.category; }
            set { this.category = value; this.OnPropertyChanged(); }
        }

        public object Value
        {
            get { return this.value; }
            set { this.value = value; this.OnPropertyChanged(); }
        }
    }
}
