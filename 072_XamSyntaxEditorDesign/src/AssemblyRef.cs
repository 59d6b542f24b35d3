/// <summary>
/// Compile-time string constants for the design assembly: the base name of its resource strings
/// plus the assembly name, product, description and title suffix. AssemblyName is formed by
/// appending the private suffix constant to a fixed prefix.
/// </summary>
class AssemblyRef
{
#region constants

#region Pertinent to Runtime too
	public const string BaseResourceName = "Synetors.Controls.Editors.Design.strings";
#endregion
#region Generic Product Name
	private const string DesignAssemblyNameSuffix = ".Design.VS2012";
#endregion	// Generic Product Name

#region Design Assembly Attributes
	internal const string AssemblyName = "LordeDex.Controls.Editors.XamSyntaxEditor.v15.1" + DesignAssemblyNameSuffix;
	internal const string AssemblyProduct = "Synetors Ultimate";
	internal const string AssemblyDescriptionBase = "SyntaxEditor Component for WPF - Design Assembly";
	internal const string ProductTitleSuffix = "";
#endregion	// Design Assembly Attributes

#endregion constants
}
