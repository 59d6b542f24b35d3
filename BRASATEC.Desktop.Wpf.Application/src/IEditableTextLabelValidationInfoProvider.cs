/*
 * Contract for validating text: the result is a bool, and any error message comes back through the
 * out parameter.
 */
namespace BRASATEC.Desktop.Wpf.Application
{
    public interface IEditableTextLabelValidationInfoProvider
    {
       bool ValidateText( string text, out string? error );
    }
}
