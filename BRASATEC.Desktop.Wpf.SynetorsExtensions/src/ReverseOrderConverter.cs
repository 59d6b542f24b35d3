/*
 * Presents a sequence of CategoricalChartDataItem in reverse order for a binding. Any other value
 * passes through unchanged, and converting back throws, so the converter only works one way.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using Synetors.Controls.Charts;

    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    [ExcludeFromCodeCoverage]
    public class ReverseOrderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var list = value as IEnumerable<CategoricalChartDataItem>;
            if (list == null)
            {
                return value;
            }

            // LINQ Reverse returns a new sequence, so the bound list keeps its own order.
            return list.Reverse();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
