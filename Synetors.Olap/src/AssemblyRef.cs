/*
 * Holds compile-time string constants for the assembly name, product name, description base and an
 * empty product-title suffix.
 */
using System.Reflection;
using System.Windows;

internal class AssemblyRef
{
    // Product name
    internal const string AssemblyName = "LordeDex.Olap.v12.2";
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase = "Synetors Olap for WPF";
    internal const string ProductTitleSuffix = "";
}
