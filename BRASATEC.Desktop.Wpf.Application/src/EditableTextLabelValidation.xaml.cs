/*
 * Validation rule that defers to an IEditableTextLabelValidationInfoProvider reached through a
 * DependencyObject wrapper. A ValidationRule is not a DependencyObject and so cannot be a binding
 * target, while the wrapper's Provider property can be bound; the rule's Wrapper property holds
 * that wrapper. Validation fails only when the provider rejects the text; a missing wrapper or
 * provider is traced and the value passes.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage] // Data class with no need for testing
    public class EditableTextLabelValidationInfoProviderWrapper : DependencyObject
    {
        public static readonly DependencyProperty ProviderProperty = DependencyProperty.Register(nameof(Provider), typeof(IEditableTextLabelValidationInfoProvider), typeof(EditableTextLabelValidationInfoProviderWrapper));

        public IEditableTextLabelValidationInfoProvider Provider
        {
            get { return (IEditableTextLabelValidationInfoProvider)GetValue(ProviderProperty); }
            set { SetValue(ProviderProperty, value); }
        }
    }

    [ExcludeFromCodeCoverage] // Simple class to leverage native functionality in a custom way
    public class EditableTextLabelValidationRule : ValidationRule
    {
        public object Wrapper { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (Wrapper is EditableTextLabelValidationInfoProviderWrapper validationWrapper)
            {
                IEditableTextLabelValidationInfoProvider validationProvider = validationWrapper.Provider;
                if(validationProvider != null)
                {
                    // A non-string value arrives as null, so the provider sees null; its error
                    // text becomes the ValidationResult's ErrorContent.
                    if (!validationProvider.ValidateText(value as string, out string error))
                    {
                        return new ValidationResult(false, error);
                    }
                }
                else
                {
                    Trace.WriteLine($"The provider isn't a {nameof(IEditableTextLabelValidationInfoProvider)} ({validationWrapper.Provider})");
                }
            }
            else
            {
                Trace.WriteLine($"The wrapper isn't a {nameof(EditableTextLabelValidationInfoProviderWrapper)} ({Wrapper})");
            }

            return new ValidationResult(true, null);
        }
    }
}
