/// <summary>
/// Groups compile-time string constants that name and describe the WPF design assembly; const
/// values are copied into any code that reads them when it compiles.
/// </summary>
internal class AssemblyRef
{
	private const string DesignAssemblyNameSuffix = ".Design";

	internal const string AssemblyName = "LordeDex.DataVisualization.v15.1.Design";

	internal const string AssemblyProduct = "Synetors Ultimate";

	internal const string AssemblyDescriptionBase = "DataVisualization Shared Components for WPF - Design Assembly";

	internal const string ProductTitleSuffix = "";
}
