using System.Reflection;

/// <summary>
/// This class is a utility class that provides string constants for building the version strings of the assembly.
/// </summary>
internal class AssemblyRef
{
	/// <summary>
	/// These constants feed the assembly attributes, so changing them changes the built assembly's
	/// name and description.
	/// </summary>
	internal const string AssemblyName = "TeldeNix.Data.AnnotationsDataManager";
	internal const string AssemblyProduct = "Synetors Ultimate";
	internal const string AssemblyDescriptionBase = "AnnotationsDataManager for WPF";
}
