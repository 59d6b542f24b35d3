using System;
using System.ComponentModel;

namespace Synetors.Windows.DataPresenter.DataSources
{
    //This file is so that if an item were to get passed to a class that were expecting a 'regular' .NET object would still be able
    //to get that information via the type description provider without reflection.
    internal class DynamicDataItemTypeDescriptionProvider : TypeDescriptionProvider
    {
        private static TypeDescriptionProvider defaultTypeProvider = TypeDescriptor.GetProvider(typeof(DynamicDataItem));
        public DynamicDataItemTypeDescriptionProvider() : base(defaultTypeProvider) 
        {
        }

        /// <summary>
        /// Only an actual item gets the schema-based descriptor; queries with no instance fall back
        /// to the default provider's descriptor.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor parent = base.GetTypeDescriptor(objectType, instance);
            if (instance != null)
            {
                return new DynamicDataItemTypeDescriptor(parent, instance);
            }

            return parent;
        }
    }
}
