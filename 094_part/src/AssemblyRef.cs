/// <summary>
/// Holds compile-time string constants for an assembly's name, product and description, forming the
/// name by joining a base string with a private suffix constant.
/// </summary>
internal class AssemblyRef
{
	private const string DesignAssemblyNameSuffix = ".Design.VS2012";

	internal const string AssemblyName = "LordeDex.Controls.Editors.XamComboEditor.v12.2" + DesignAssemblyNameSuffix;

	internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";

	internal const string AssemblyDescriptionBase = "Synetors XamComboEditor Design for WPF";

	internal const string ProductTitleSuffix = "";
}
