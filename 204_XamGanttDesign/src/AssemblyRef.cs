using System.Windows;
using System.Reflection;
using System.Windows.Media.Animation;

using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Policy;

/// <summary>
/// These constants identify the design assembly and give the base name of the resource file that
/// holds its string resources.
/// </summary>
class AssemblyRef
{
	
	#region BaseResourceName

	/// <summary>
	/// This constant is the base name of the reource file containing design time string resources. 
	/// </summary>
	public const string BaseResourceName = "Synetors.Controls.Schedules.Design.strings";
	/// <summary>
	/// This constant is the suffix to the assembly name needed for design time assembly identification. 
	/// </summary>
	private const string DesignAssemblyNameSuffix = ".Design.VS2012";
	#endregion // BaseResourceName

	#region AssemblyName
	/// <summary>
	/// This constant is the name of our current assembly. 
	/// </summary>
	internal const string AssemblyName = "LordeDex.Controls.Schedules.XamGantt.v12.2.Design.VS2012";

	/// <summary>
	/// This constant is the assembly version description. 
	/// </summary>
	internal const string AssemblyDescriptionBase = "Gantt Component for WPF - Design Assembly";
	/// <summary>
	/// This constant is the assembly product. 
	/// </summary>
	internal const string AssemblyProduct = "Synetors NetAdvantage for Xaml";
	/// <summary>
	/// This constant is the shared portion of software title descriptive properties exported in visual design tools. 
	/// </summary>
	internal const string ProductTitleSuffix = "";
	#endregion // AssemblyName
}
