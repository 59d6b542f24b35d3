using System;
using System.Windows.Data;
using Synetors.Olap;
using System.Windows;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// A converter that represents the DataObject of an Olap item (level, measure, member)
    /// </summary>
    public class ObjectTypeToDataObjectConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            HierarchicalItem item = value as HierarchicalItem;
            if (item != null)
            {
                switch (item.ItemType)
                {
                    // Object items follow the first-child chain until a child carries a
                    // DataObject, and return that child's. If the chain ends without one, the
                    // result is UnsetValue. The item's own DataObject is never used.
                    case ItemTypes.Object:
                        {
                            //the item represents an object (usually a dimension or a set object), navigate down to set item priorr to get the DataObject
                            while (item.Items.Count > 0 && item.Items[0].DataObject == null)
                            {
                                item = item.Items[0];
                            }

                            if (item.Items.Count > 0)
                                return item.Items[0].DataObject;
                        }
                        break;
                    // Set items descend to the deepest first child and return its DataObject,
                    // which may be null.
                    case ItemTypes.Set:
                        {
                            while (item.Items.Count > 0)
                            {
                                item = item.Items[0];
                            }
                            return item.DataObject;                            
                        }
                    default:
                        return item.DataObject;
                }
            }

            // Values that are not a HierarchicalItem, including null, yield UnsetValue, so the
            // binding falls back to its FallbackValue or default.
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: UnsetValue means nothing is written back to the source.
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
