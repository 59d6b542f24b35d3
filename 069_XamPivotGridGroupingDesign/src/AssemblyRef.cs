/// <summary>
/// Holds compile-time string constants naming and describing the design-time assembly.
/// </summary>
internal class AssemblyRef
{
	#region Constants

	private const string DesignAssemblyNameSuffix = ".Design";
	/// <summary>
	/// Joining two constants yields a constant, so this suffixed name remains usable in attribute
	/// arguments.
	/// </summary>
	internal const string AssemblyName = "LordeDex.Controls.Grids.XamPivotGridGrouping.v15.1" + DesignAssemblyNameSuffix;
	internal const string AssemblyProduct = "Synetors Ultimate";
	internal const string AssemblyDescriptionBase = "PivotGridGrouping Component for WPF - Design Assembly";
	internal const string ProductTitleSuffix = "";

	#endregion // Constants
}
