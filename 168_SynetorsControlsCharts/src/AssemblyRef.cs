/*
 * Gathers internal string constants for the assembly name, product and description, read through
 * the type itself.
 */
using System.Reflection;

internal class AssemblyRef
{
    internal const string AssemblyName = "LordeDex.Controls.Charts.XamTreemap.v12.2";
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase = "Synetors Treemap for WPF";
    internal const string ProductTitleSuffix = "";

}
