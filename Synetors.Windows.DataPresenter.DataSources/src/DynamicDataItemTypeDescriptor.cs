using System.ComponentModel;
namespace Synetors.Windows.DataPresenter.DataSources
{
    //This file is so that if an item were to get passed to a class that were expecting a 'regular' .NET object would still be able
    //to get that information via the type description provider without reflection.
    internal class DynamicDataItemTypeDescriptor : CustomTypeDescriptor
    {
        private DynamicDataItem _dynamicDataItemInstance;
        /// <summary>
        /// Stays null when the instance is not a DynamicDataItem, and GetProperties then returns
        /// null.
        /// </summary>
        internal DynamicDataItemTypeDescriptor(ICustomTypeDescriptor parent, object instance) : base(parent)
        {
            this._dynamicDataItemInstance = instance as DynamicDataItem;
        }
        public override PropertyDescriptorCollection GetProperties()
        {
            if (_dynamicDataItemInstance != null)
            {
                return _dynamicDataItemInstance.Context.PropertyDescriptors;
            }
            return null;
        }
        /// <summary>
        /// The attribute filter is ignored and every schema property is returned.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            return GetProperties();
        }
        /// <summary>
        /// No events are described, whatever the item declares.
        /// </summary>
        public override EventDescriptorCollection GetEvents()
        {
            return null;
        }
        public override EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return null;
        }
    }
}
