/*
 * Lets a string assigned to an area-items property become an AreaItemsCollection that holds the
 * raw text.
 */
using System;
using System.ComponentModel;

namespace Synetors.Olap
{
    /// <summary>
    /// Converts an area member string representation (e.g. [Sales], [Customers].[City]) into an AreaItemsCollection instance
    /// </summary>
    public class StringToAreaMemberCollectionConverter : TypeConverter
    {
        #region Overrides

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Each conversion gets its own new UniqueItemsCollectionsGroup. The text is stored as
            // InitialValue and is not split into items here.
            AreaItemsCollection columns = new AreaItemsCollection(new UniqueItemsCollectionsGroup<AreaItemsCollection>())
            {
                InitialValue = value.ToString()
            };
            return columns; 
        }

        #endregion
    }
}
