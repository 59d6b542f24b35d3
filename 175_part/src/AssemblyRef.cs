/*
 * Holds compile-time string constants naming a design-time assembly, its resource base name,
 * description and product text.
 */
using System.Reflection;

internal class AssemblyRef 
{
	public const string BaseResourceName = "Synetors.Controls.Editors.Design.strings";
	const string DesignAssemblyNameSuffix = ".Design";
	
	
	/// <summary>
	/// Joined with the suffix constant at compile time, so this name always ends in ".Design".
	/// </summary>
	internal const string AssemblyName = "LordeDex.Controls.Editors.XamCalendar.v12.2" + DesignAssemblyNameSuffix;
	internal const string AssemblyDescriptionBase = "Calendar Component for WPF - Design Assembly";
	internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
	
	internal const string ProductTitleSuffix = ""; 
}
