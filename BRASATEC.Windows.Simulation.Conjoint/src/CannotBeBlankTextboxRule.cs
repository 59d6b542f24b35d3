/*
 * WPF validation rule that fails for any bound value that is not a string or is null, empty or
 * only whitespace, and reports the settable ErrorText as the failure message.
 */
namespace BRASATEC.Windows.Simulation.Conjoint
{
    using System.Globalization;
    using System.Windows.Controls;

    class CannotBeBlankTextboxRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var result = new ValidationResult(true, null);

            string text = value as string;
            if (string.IsNullOrWhiteSpace(text))
            {
                result = new ValidationResult(false, ErrorText);
            }

            return result;
        }

        public string ErrorText { get; set; } = "The text cannot be blank.";
    }
}
