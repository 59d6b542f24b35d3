/*
 * Holds constant strings naming the assembly, its product and description, the build
 * configuration, and the base name of its string resources.
 */
using System.CodeDom.Compiler;
using System.Resources;
using System.Runtime.CompilerServices;

internal class AssemblyRef
{
	/// <summary>
	/// Namespace-qualified name without a .resources extension, the form a ResourceManager base
	/// name takes.
	/// </summary>
	public const string BaseResourceName = "Synetors.Windows.DataPresenter.ExcelExporter.strings";
	internal const string AssemblyName = "LordeDex.DataPresenter.ExcelExporter.v12.2";
	internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
	internal const string AssemblyDescriptionBase = "Data Presentation Excel Exporting Component for WPF";
	internal const string Configuration = "Release";
	internal const string ProductTitleSuffix = "";
}
