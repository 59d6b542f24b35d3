/*
 * Reports design mode by reading the default value in FrameworkElement's metadata for the designer
 * IsInDesignMode property, looked up once and cached in a static nullable.
 */
using System.ComponentModel;

namespace Synetors.Controls.Maps
{
    public class DesignServices
    {
        public static bool IsInDesignModeStatic
        {
            get
            {
                if (!_isInDesignMode.HasValue)
                {
                    var prop = DesignerProperties.IsInDesignModeProperty;
                    _isInDesignMode = (bool)DependencyPropertyDescriptor.FromProperty(prop, typeof(System.Windows.FrameworkElement)).Metadata.DefaultValue;
                }
                return _isInDesignMode.Value;
            }
        }
        private static bool? _isInDesignMode;
    }
}
