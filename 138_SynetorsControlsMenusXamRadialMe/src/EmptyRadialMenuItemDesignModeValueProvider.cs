/*
 * Gives radial menu items a design-time minimum size by registering the FrameworkElement MinWidth
 * and MinHeight properties, whose values the designer then passes through TranslatePropertyValue.
 */
using Microsoft.Windows.Design.Model;
using Synetors.Controls.Menus;
using Microsoft.Windows.Design.Metadata;

namespace Synetors.Controls.Menus.XamRadialMenuDesign
{
    internal class EmptyRadialMenuItemDesignModeValueProvider<T> : DesignModeValueProvider
         where T : RadialMenuItemBase
    {
        internal EmptyRadialMenuItemDesignModeValueProvider()
        {
            // Only properties added to Properties here are handed to TranslatePropertyValue.
            TypeIdentifier frameworkElement = new TypeIdentifier("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "FrameworkElement");
            base.Properties.Add(frameworkElement, "MinWidth");
            base.Properties.Add(frameworkElement, "MinHeight");         
        }

        public override object TranslatePropertyValue(ModelItem item, PropertyIdentifier identifier, object value)
        {
            if (identifier.Name == "MinWidth" || identifier.Name == "MinHeight")
            {
                // An explicit value, even zero, passes through unchanged; only an unset size is
                // shown as 40.
                if (!item.Properties[identifier].IsSet)
                {
                    return 40.0;
                }
            }
            // Other properties, and set sizes, fall through to the base translation.
            return base.TranslatePropertyValue(item, identifier, value);


        }

    }
}
