/*
 * Assembly name, product and description strings kept as compile-time constants; warning 1591 on
 * missing XML documentation is switched off.
 */
#pragma warning disable 1591

internal class AssemblyRef
{
	internal const string AssemblyName = "LordeDex.Olap.Xmla.v12.2";
	internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
	internal const string AssemblyDescriptionBase = "Synetors Olap Xmla for WPF";
	internal const string ProductTitleSuffix = "";
}
