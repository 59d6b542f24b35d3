/*
 * Two WPF binding ValidationRules for text boxes. Both pass everything until Enabled is true, and
 * on failure they return ErrorText as the error content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Controls;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    public class TextBoxCannotBeBlankValidationRule : ValidationRule
    {
        public bool Enabled { get; set; }
        public string ErrorText { get; set; } = "The text cannot be blank.";

        public override ValidationResult Validate(
            object value, CultureInfo cultureInfo)
        {
            // A value that is not a string becomes null here and so counts as blank.
            var strVal = value as string;
            if (Enabled && string.IsNullOrWhiteSpace(strVal))
            {
                return new ValidationResult(false, ErrorText);
            }
            return new ValidationResult(true, null);
        }
    }
    [ExcludeFromCodeCoverage]
    public class TextBoxCannotMatchValidationRule : ValidationRule
    {
        public bool Enabled { get; set; }
        public string MatchText { get; set; }

        public string ErrorText { get; set; } = "Invalid text.";

        public override ValidationResult Validate(
            object value, CultureInfo cultureInfo)
        {
            var strVal = value as string;
            // The comparison ignores case, so with MatchText "Admin" the text "admin" is also
            // rejected.
            if (Enabled && string.Compare(strVal, MatchText, true) == 0)
            {
                return new ValidationResult(false, ErrorText);
            }
            return new ValidationResult(true, null);
        }
    }
}
