/// <summary>
/// Holds compile-time constant strings for the assembly name, product, base description and an
/// empty product title suffix.
/// </summary>
internal class AssemblyRef
{
	internal const string AssemblyName = "LordeDex.Controls.Maps.XamNetworkNode.v15.1";
	internal const string AssemblyProduct = "Synetors Ultimate";
	internal const string AssemblyDescriptionBase = "NetworkNode Component for WPF";
	internal const string ProductTitleSuffix = "";
}
