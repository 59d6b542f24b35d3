/*
 * Holds compile-time string constants for the design assembly's name, product and description
 * text; the class has no methods or state.
 */
using System.Resources;
using System.Reflection;

using System.Windows;
using System.Windows.Markup;

// AssemblyRef
internal class AssemblyRef
{
	private const string DesignAssemblyNameSuffix = ".Design";

	/// <summary>
	/// As a const, this value is compiled into each place that uses it.
	/// </summary>
	internal const string AssemblyName = "LordeDex.Controls.Charts.Olap.v15.1.Design";
    
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Charts Olap Component for WPF - Design Assembly";
    internal const string ProductTitleSuffix = "";
}
