/// <summary>
/// Holds the identity strings for the slider design assembly, all compile-time constants.
/// </summary>
internal class AssemblyRef
{
	// Design Assembly name suffix.
	private const string DesignAssemblyNameSuffix = ".Design.VS2012";


	#region Internal Constants
	/// <summary>
	/// Full name of the design assembly
	/// </summary>
	internal const string AssemblyName = "TeldeNix"
			+ "."                    // [.]
			+ "Controls.Editors"  // [{product2}.]
			+ "."                    // [.]
			+ "XamSlider"     // [{productkey}]
			+ DesignAssemblyNameSuffix;      // [{AssemblyType}]




	internal const string AssemblyProduct = "Synetors Ultimate";


	/// <summary>
	/// The product name followed by a design assembly marker, e.g. "Slider Component for WPF -
	/// Design Assembly".
	/// </summary>
	internal const string AssemblyDescriptionBase = "Slider Component for WPF"+ " - "
			+ "Design Assembly";
	#endregion // Internal Constants       
}
