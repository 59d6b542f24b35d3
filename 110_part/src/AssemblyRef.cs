/// <summary>
/// Holds compile-time string constants naming the design assembly, its product and description, and
/// the base name of its string resources; the class has no behavior.
/// </summary>
internal class AssemblyRef
{
	public const string BaseResourceName = "Synetors.Controls.Menus.XamMenu.Design.strings";
	private const string DesignAssemblyNameSuffix = ".Design.VS2012";
	internal const string AssemblyName = "LordeDex.Controls.Menus.XamMenu.v12.2.Design.VS2012";
	internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
	internal const string AssemblyDescriptionBase = "Synetors XamMenu Design for WPF";
	internal const string ProductTitleSuffix = "";
}
