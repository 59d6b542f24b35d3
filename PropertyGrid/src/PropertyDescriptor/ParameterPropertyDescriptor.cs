using System;
using System.ComponentModel;
using PropertyGrid.ViewModel.PropertyInspector;

namespace PropertyGrid.PropertyDescriptor
{
    /// <summary>
    /// Property descriptor for a list item.
    /// </summary>
    public class ParameterPropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        /// <summary>
        /// Every member below reads name, category and value from this instance, so the descriptor
        /// follows later changes to it.
        /// </summary>
        public ParameterViewModel model { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterPropertyDescriptor" /> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public ParameterPropertyDescriptor(ParameterViewModel model)
            : base(model.Name, new Attribute[0])
        {
            // The base constructor has already read model.Name, so a null model fails before this
            // line is reached.
            this.model = model;
        }

        /// <summary>
        /// When overridden in a derived class, gets the name that can be displayed in a window, such as a Properties window.
        /// </summary>
        /// <returns>The name to display for the member.</returns>
        public override string DisplayName
        {
            get
            {
                // Returns the model's current Name, while the name given to the base constructor
                // is fixed when the descriptor is built.
                return this.model.Name;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets the name of the category to which the member belongs, as specified in the <see cref="T:System.ComponentModel.CategoryAttribute" />.
        /// </summary>
        /// <returns>
        /// The name of the category to which the member belongs. If there is no <see cref="T:System.ComponentModel.CategoryAttribute" />, the category name is set to the default category, Misc.
        /// </returns>
        public override string Category
        {
            get
            {
                // Overrides the category base class logic, so no CategoryAttribute is needed; a
                // null Category falls under whatever default the grid uses.
                return this.model.Category;
            }
        }

        /// <summary>
        /// When overridden in a derived class, returns whether resetting an object changes its value.
        /// </summary>
        /// <param name="component">The component to test for reset capability.</param>
        /// <returns>
        /// true if resetting the component changes its value; otherwise, false.
        /// </returns>
        public override bool CanResetValue(object component)
        {
            // Tells callers that a reset is always allowed, whatever ResetValue does.
            return true;
        }

        /// <summary>
        /// When overridden in a derived class, gets the current value of the property on a component.
        /// </summary>
        /// <param name="component">The component with the property for which to retrieve the value.</param>
        /// <returns>
        /// The value of a property for a given component.
        /// </returns>
        public override object GetValue(object component)
        {
            // The component argument is ignored, so the value comes from the bound model whichever
            // object is passed in.
            return this.model.Value;
        }

        /// <summary>
        /// When overridden in a derived class, resets the value for this property of the component to the default value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be reset to the default value.</param>
        public override void ResetValue(object component)
        {
        }

        public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
        {
            // Child properties are taken from the ParameterViewModel rather than from the passed
            // instance, so nested rows describe the parameter object.
            return base.GetChildProperties(model, filter);
        }

        /// <summary>
        /// When overridden in a derived class, sets the value of the component to a different value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be set.</param>
        /// <param name="value">The new value.</param>
        public override void SetValue(object component, object value)
        {
            this.model.Value = value;
        }

        /// <summary>
        /// When overridden in a derived class, determines a value indicating whether the value of this property needs to be persisted.
        /// </summary>
        /// <param name="component">The component with the property to be examined for persistence.</param>
        /// <returns>
        ///   true if the property should be persisted; otherwise, false.
        /// </returns>
        public override bool ShouldSerializeValue(object component)
        {
            // Always reported as needing persistence, so it never counts as holding a default
            // value.
            return true;
        }

        /// <summary>
        /// When overridden in a derived class, gets the type of the component this property is bound to.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type" /> that represents the type of component this property is bound to. When the <see cref="M:System.ComponentModel.PropertyDescriptor.GetValue(System.Object)" /> or <see cref="M:System.ComponentModel.PropertyDescriptor.SetValue(System.Object,System.Object)" /> methods are invoked, the object specified might be an instance of this type.
        /// </returns>
        public override Type ComponentType
        {
            get
            {
                // The runtime type of the model, which here is ParameterViewModel or a subclass.
                return this.model.GetType();
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether this property is read-only.
        /// </summary>
        /// <returns>
        /// true if the property is read-only; otherwise, false.
        /// </returns>
        public override bool IsReadOnly
        {
            get
            {
                // Editable in the grid, since the descriptor never reports read-only.
                return false;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets the type of the property.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type" /> that represents the type of the property.
        /// </returns>
        public override Type PropertyType
        {
            get
            {
                // The type comes from the current Value, so Value must be non-null or this throws;
                // a string value makes the grid pick a string editor.
                return this.model.Value.GetType();
            }
        }
    }
}
