/// <summary>
/// Holds compile-time string constants that name the design assembly, its product and description,
/// and the base name of its string resources.
/// </summary>
internal class AssemblyRef
{
	public const string BaseResourceName = "Synetors.Windows.Design.DockManager.strings";

	private const string DesignAssemblyNameSuffix = ".Design";

	internal const string AssemblyName = "LordeDex.DockManager.v15.1" + DesignAssemblyNameSuffix;
	internal const string AssemblyProduct = "Synetors Ultimate";

	internal const string AssemblyDescriptionBase = "Docking Component for WPF - Design Assembly";
	internal const string ProductTitleSuffix = "";
} // class AssemblyRef
