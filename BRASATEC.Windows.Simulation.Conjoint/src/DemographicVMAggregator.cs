/*
 * Bundles a demographic variable view model, a demographics view model and a window into one
 * object so that a WPF multi-binding can hand all three over as a single value. The converter
 * scans the bound values and assigns each one by its runtime type. ConvertBack throws, so the
 * binding can only run from source to target.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

using BRASATEC.Data.Conjoint;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Desktop.Wpf.Application;
using Microsoft.Win32;
using Synetors.Windows.Editors;

namespace BRASATEC.Windows.Simulation.Conjoint
{    
    /// <summary>
    /// A property stays null when the converter receives no value of its type, so consumers must
    /// check each one before use.
    /// </summary>
    internal class DemographicVMAggregator
    {
        public DemographicVariableViewModel VariableVM { get; set; } = null;
        public DemographicsViewModel InfoVM { get; set; } = null;
        public Window Window { get; set; } = null;
    }

     
    
    internal class DemographicVMAggregatorConverter : IMultiValueConverter
    {
        /// <summary>
        /// Matching is by type, not position, so the order of the bindings does not matter. Values
        /// of any other type, such as unset binding values, are skipped. If two values share a
        /// type, the later one overwrites the earlier.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            DemographicVMAggregator result = new DemographicVMAggregator();
            foreach (object val in values)
            {
                if (val is DemographicVariableViewModel)
                {
                    result.VariableVM = (DemographicVariableViewModel)val;
                }
                else if (val is DemographicsViewModel)
                {
                    result.InfoVM = (DemographicsViewModel)val;
                }
                else if (val is Window)
                {
                    result.Window = (Window)val;
                }
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
