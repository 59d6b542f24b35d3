/*
 * Holds compile-time string constants that name and describe a design-time assembly.
 */
using System.Reflection;

internal class AssemblyRef
{
	private const string DesignAssemblyNameSuffix = ".Design";

	/// <summary>
	/// The compiler joins these constants into one, so this name always ends with the design
	/// suffix.
	/// </summary>
	internal const string AssemblyName = "LordeDex.Controls.Timelines.XamTimeline.v15.1" + DesignAssemblyNameSuffix;

	internal const string AssemblyProduct = "Synetors Ultimate";

	internal const string AssemblyDescriptionBase = "Timeline Component for WPF - Design Assembly";
	internal const string ProductTitleSuffix = "";
}
