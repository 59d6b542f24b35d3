/// <summary>
/// Compile-time string constants naming this assembly, its product and its description base, plus a
/// title suffix.
/// </summary>
internal class AssemblyRef
{
	internal const string AssemblyName = "LordeDex.Controls.Maps.XamGeographicMap.v12.2";
	internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
	internal const string AssemblyDescriptionBase = "Synetors DataChart for WPF";
	internal const string ProductTitleSuffix = "";
}
