using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace BRASATEC.Desktop.Wpf.Application
{
    // This class helps work around problems with binding in WPF to resolve inherited properties from the DataContext or other parent
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable requires this to return a new instance of the derived type for cloning.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        /// <summary>
        /// EditableTextLabel binds this to itself so its validation rule, which sits outside the
        /// element tree, can still reach ValidationProvider.
        /// </summary>
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(nameof(Data), typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        public object Data
        {
            get
            {
                return GetValue(DataProperty);
            }
            set
            {
                SetValue(DataProperty, value);
            }
        }
    }
}
