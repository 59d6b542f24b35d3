using System.Reflection;
using System.Resources;
using System.Windows;

#region Assembly AssemblyDescription

/// <summary>
/// Holds only compile-time constants, so other code in this assembly can use them inside attribute
/// arguments.
/// </summary>
internal class AssemblyRef
{
	#region AssemblyName

	/// <summary>
	/// Propery name for AssemblyName
	/// </summary>
	private const string DesignAssemblyNameSuffix = ".Design.VS2012";
	/// <summary>
	/// Built at compile time by joining the base name and the suffix, so the result ends in
	/// ".Design.VS2012"; changing either part changes the name this package is labelled with.
	/// </summary>
	internal const string AssemblyName = "LordeDex.Controls.Charts.Olap.v15.1" + DesignAssemblyNameSuffix;

	#endregion // AssemblyName

	#region AssemblyProduct

	/// <summary>
	/// Propery name for AssemblyProduct
	/// </summary>
	internal const string AssemblyProduct = "Synetors Ultimate";

	#endregion // AssemblyProduct

	#region AssemblyTitle

	/// <summary>
	/// Propery name for AssemblyDescription
	/// </summary>

	internal const string AssemblyDescriptionBase = "Charts Olap Component for WPF" + " - Design Assembly";
	internal const string ProductTitleSuffix = "" + "" ;

	#endregion // AssemblyTitle
}

#endregion
