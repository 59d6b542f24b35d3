using System;
using System.ComponentModel;
using PropertyGrid.Source;

namespace PropertyGrid.ViewModel
{
    /// <summary>
    /// Base for view models that describe their own properties to the grid. Everything but the
    /// property list and the property owner comes from the class's own type information.
    /// </summary>
    public abstract class CustomTypeDescriptorViewModel : GenericPropertyChanged, ICustomTypeDescriptor
    {
        public abstract PropertyDescriptorCollection GetProperties();

        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return this.GetProperties();
        }

        public abstract object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd);

        public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);

        public string GetClassName() => TypeDescriptor.GetClassName(this, true);

        public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);

        public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);

        public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);

        public System.ComponentModel.PropertyDescriptor GetDefaultProperty() => null;

        public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);

        public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);

        public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
    }
}
