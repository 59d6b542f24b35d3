using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents the method that will be called when parsing of a filterString has detected errors.
    /// </summary>
    /// <param name="sender">The series that detected the error.</param>
    /// <param name="args">Event arguments to indicate the errors and the filterString being parsed.</param>
    [DontObfuscate()]
    [WFWidget]
    [XamWidget]
    [UwpWidget]
    public delegate void FilterStringErrorsParsingEventHandler(object sender, FilterStringErrorsParsingEventArgs args);
}
