/*
 * Converts between an observable collection of prohibition row items and an array for WPF binding.
 * Convert copies the collection into an array, and ConvertBack copies an object array into a new
 * collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class ObjectArrayToProhibitionRowItemCollectionConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return ((ObservableCollection<ProhibitionRowItem>)value).ToArray();
        }



        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            var collection = new ObservableCollection<ProhibitionRowItem>();
            // A null value gives an empty collection, not null.
            if (value != null)
            {
                foreach (ProhibitionRowItem obj in (object[])value)
                {
                    collection.Add(obj);
                }
            }
            return collection;
        }
    }
}
