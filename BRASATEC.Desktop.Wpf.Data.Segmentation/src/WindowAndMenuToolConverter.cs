/*
 * Packs the Window and MenuTool found among multi-binding values into one object, so both can
 * travel through a single binding.
 */
using Synetors.Windows.Ribbon;
using System;
using System.Windows.Data;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    public class WindowAndMenuToolObject
    {
        public System.Windows.Window Window { get; set; }
        public MenuTool Tool { get; set; }
    }

    public class WindowAndMenuToolConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var returnTool = new WindowAndMenuToolObject();

            // Values are matched by type, not position. Unmatched values are ignored, a later
            // value of the same type overwrites an earlier one, and a missing type stays null.
            foreach (var value in values)
            {
                if (value is System.Windows.Window)
                {
                    returnTool.Window = value as System.Windows.Window;
                }
                else if (value is MenuTool)
                {
                    returnTool.Tool = value as MenuTool;
                }
            }

            return returnTool;

        }
       
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
