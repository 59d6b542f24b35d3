/*
 * Groups internal constant strings for assembly metadata: name, product, description and title
 * suffix.
 */
using System.Runtime.CompilerServices;

internal class AssemblyRef
{
    internal const string AssemblyName = "LordeDex.Olap.Xmla.Sap.v12.2";
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase = "Synetors Olap Xmla SAP for WPF";
    internal const string ProductTitleSuffix = "";
}
