using System.Diagnostics.CodeAnalysis;


// This file contains definitions that are included by ALL files in DataVisualizationCore.Design.VS2012 directory.
// It exists to make reference to the assembly being currently compiled.
internal class AssemblyRef
{
	private const string DesignAssemblyNameSuffix = ".Design.VS2012";
	/// <summary>
	/// Evaluates to "LordeDex.DataVisualization.v15.1.Design.VS2012"; changing the suffix constant
	/// changes this compile-time name everywhere it is referenced.
	/// </summary>
	internal const string AssemblyName = "LordeDex.DataVisualization.v15.1" + DesignAssemblyNameSuffix;
	internal const string AssemblyProduct = "Synetors Ultimate";


	/// <summary>
	/// Kept separate from ProductTitleSuffix so a suffix can be appended later; the suffix is
	/// currently empty.
	/// </summary>
	internal const string AssemblyDescriptionBase = "DataVisualization Shared Components for WPF - Design Assembly";
	internal const string ProductTitleSuffix = "";
}
