/*
 * Packs a utility run summary and its hosting ribbon window into one DeleteUtilityRunInfo, so a
 * single multi-binding can pass both; conversion is one way only.
 */
using System;
using System.Windows.Data;
using System.Windows;
using Synetors.Controls.Grids;
using System.Windows.Controls;
using Synetors.Windows.Ribbon;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    // used in utilityrunslistview.xaml
    class DeleteUtilityRunConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Casts are unchecked, so value[0] and value[1] must arrive in this order and with
            // these types or the cast throws.
            ProjectViewModel.DeleteUtilityRunInfo ret = new ProjectViewModel.DeleteUtilityRunInfo()
            {
                RunInfo = (ProjectViewModel.UtilityRunSummaryInfo)value[0],
                Window = (XamRibbonWindow)value[1]
            };

            return ret;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
