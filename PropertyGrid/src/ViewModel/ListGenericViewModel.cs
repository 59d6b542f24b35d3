using System.Collections.Generic;
using System.ComponentModel;
using PropertyGrid.ViewModel.PropertyInspector;

namespace PropertyGrid.ViewModel
{
    /// <summary>
    /// Custom TypeDescriptor for list items.
    /// </summary>
    public class ListGenericViewModel : CustomTypeDescriptorViewModel
    {
        private PropertyDescriptorCollection propertyDescriptorCollection;

        /// <summary>
        /// Holder itens.
        /// </summary>
        private List<ParameterViewModel> properties = new List<ParameterViewModel>();

        /// <summary>
        /// Replacing the whole list raises a change notification, but adding to or editing entries
        /// in the list does not.
        /// </summary>
        public List<ParameterViewModel> Properties
        {
            get
            {
                return this.properties;
            }

            set
            {
                this.properties = value;
                this.OnPropertyChanged("Properties");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListGenericViewModel" /> class.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        public ListGenericViewModel(string prefix)
        {
            // Add order decides descriptor order and the index the button relies on; both entries
            // share one category, so the inspector groups them together.
            this.Properties.Add(new ParameterViewModel(prefix) { Value = prefix, Name = "First Name", Category = "Personal Data" });
            this.Properties.Add(new ParameterViewModel("Doe") { Value = "Doe", Name = "Last Name", Category = "Personal Data" });
        }

        /// <summary>
        /// Returns TypeDescriptor representing the list.
        /// </summary>
        /// <returns></returns>
        public override PropertyDescriptorCollection GetProperties()
        {
            // Create a collection object to hold property descriptors
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

            // Iterate the list
            foreach (ParameterViewModel item in this.Properties)
            {
                // Create a property descriptor for the item and add to the property descriptor collection
                pds.Add(new PropertyDescriptor.ParameterPropertyDescriptor(item));
            }

            // return
            return pds;
        }

        /// <summary>
        /// Gets the property owner.
        /// </summary>
        /// <param name="pd">The pd.</param>
        /// <returns></returns>
        public override object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
        {
            // Other descriptor types give null, meaning no owner is reported for them.
            PropertyDescriptor.ParameterPropertyDescriptor listItemDescriptor = pd as PropertyDescriptor.ParameterPropertyDescriptor;

            // Reports the parameter's stored value as the owner, not this view model or the
            // ParameterViewModel.
            return listItemDescriptor != null ? listItemDescriptor.model.Value : null;
        }
    }
}
