using System;
using System.Linq;
using System.ComponentModel;
using Synetors.Controls.DataSource;

namespace Synetors.Windows.DataPresenter.DataSources
{
    //To show properties on an object with design-time information needs to implement ICustomTypeDescriptor
    //so the design time information can be queried successfully versus relying on reflection.  This class
    //provides the service-locator (PropertyDescriptorCollection) for DynamicDataItem's type which allows
    //elements of variable types to be databound to items from the same ItemsSource that don't unanimously
    //share the same property descriptors.
    internal class DynamicDataItemContext
    {
        private IDataSourceSchema _currentSchema;
        private PropertyDescriptorCollection _currentPropertyDescriptors;
        private string[] _desiredProperties; //optimization specifying which properties to cache PropertyDescriptor

        internal DynamicDataItemContext(IDataSourceSchema currentSchema, string[] desiredProperties)
        {
            this._currentSchema = currentSchema;
            this._desiredProperties = desiredProperties;
        }

        /// <summary>
        /// Built on first access and cached after that, so a later change to the schema is not
        /// picked up. Each PropertyID is the position in this filtered collection, not in the
        /// schema: with schema A, B, C and only A and C desired, C gets ID 1.
        /// </summary>
        internal PropertyDescriptorCollection PropertyDescriptors
        {
            get
            {
                if (_currentPropertyDescriptors == null)
                {
                    _currentPropertyDescriptors = new PropertyDescriptorCollection(null);
                    string[] propertyNames = _currentSchema.PropertyNames;
                    DataSourceSchemaPropertyType[] propertyTypes = _currentSchema.PropertyTypes;
                    for(int i=0; i<propertyNames.Count(); ++i)
                    {
                        string prop = propertyNames[i];
                        
                        if(_desiredProperties == null || _desiredProperties.Contains(prop))
                        {
                        DynamicDataItemPropertyDescriptor desc = new DynamicDataItemPropertyDescriptor(prop, DataSourceSchemaPropertyTypeMapper.MapToFrameworkType(propertyTypes[i]), _currentPropertyDescriptors.Count);
                        _currentPropertyDescriptors.Add(desc);
                        }
                    }
                }

                return _currentPropertyDescriptors;
            }
        }

        internal IDataSourceSchema Schema
        {
            get { return _currentSchema; }
        }

        /// <summary>
        /// Returns -1 for a name that is not in the filtered collection, including schema
        /// properties left out of the desired list.
        /// </summary>
        internal int GetPropertyDescriptorOrdinalPositionFromPropertyName(string propertyName)
        {
            DynamicDataItemPropertyDescriptor pd = PropertyDescriptors[propertyName] as DynamicDataItemPropertyDescriptor;
            if (pd == null)
                return -1;

            return pd.PropertyID;
        }
    }
}
