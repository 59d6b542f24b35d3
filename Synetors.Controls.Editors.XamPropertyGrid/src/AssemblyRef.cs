/*
 * Groups constant strings for the assembly name, the product and description text, and the base
 * name of the string resources.
 */
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Markup;

internal class AssemblyRef
{
    internal const string AssemblyName = "LordeDex.Controls.Editors.XamPropertyGrid.v15.1";

    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "PropertyGrid Component for WPF";
    internal const string ProductTitleSuffix = "";

    public const string BaseResourceName = "Synetors.Controls.Editors.strings";

}
