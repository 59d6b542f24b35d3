using System.Reflection;

/// <summary>
/// Holds assembly naming constants as compile-time values.
/// </summary>
internal class AssemblyRef
{
	// Suffix is used to indicate that this assembly contains VS integration code.
	private const string DesignAssemblyNameSuffix = ".Design.VS2012";

	/// <summary>
	/// Compile-time constant: the suffix is folded in, so this name always ends with
	/// ".Design.VS2012".
	/// </summary>
	internal const string AssemblyName = "TeldeNix.Controls.Charts.XamGauge" + DesignAssemblyNameSuffix;
	internal const string AssemblyProduct = "Synetors Ultimate";
	internal const string AssemblyDescriptionBase = "Gauge Components for WPF - Design Assembly";
	internal const string ProductTitleSuffix = "";

	public AssemblyRef()
	{
	}
}
