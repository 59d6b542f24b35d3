/*
 * Groups constant strings used to name and describe the assembly; the product constant also
 * supplies the assembly title attribute.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle(AssemblyRef.AssemblyProduct)]

internal class AssemblyRef
{
    internal const string AssemblyName = "LordeDex.Controls.Maps.XamOrgChart.v15.1";
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "OrgChart Component for WPF";
    internal const string ProductTitleSuffix = "";
}
