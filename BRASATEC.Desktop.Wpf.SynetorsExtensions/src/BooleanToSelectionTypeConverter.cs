/*
 * Maps a bound boolean to a Synetors SelectionType for one-way bindings: true selects Single and
 * false selects Range.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System;
    using System.Windows.Data;

    using Synetors.Windows.Controls;

    /// <summary>Converts a boolean value to a selection type.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class BooleanToSelectionTypeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) 
        {
            if (value is bool)
            {
                bool b = (bool)value;
                return b ? SelectionType.Single : SelectionType.Range;
            }

            // Any non-boolean input, including null, returns the boolean false rather than a
            // SelectionType value.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) 
        { 
            // Binding.DoNothing leaves the source untouched, so the binding only works from source
            // to target.
            return Binding.DoNothing; 
        }

        #endregion
    }
}
