using System.Reflection;

/// <summary>
/// The internal class that contains all contants validated at runtime against the version of the assembly
/// </summary>
class AssemblyRef
{
	/// <summary>
	/// Constant value name of the assembly
	/// </summary>
	internal const string AssemblyName = "LordeDex.Data.AnnotationsDataManager.v12.2";
	/// <summary>
	/// Constant value of name of the assembly product
	/// </summary>
	internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
	/// <summary>
	/// Constant the describes the assembly
	/// </summary>
	internal const string AssemblyDescriptionBase = "Synetors AnnotationsDataManager for WPF";
	/// <summary>
	/// Constant value that is appended to product title
	/// </summary>
	internal const string ProductTitleSuffix = "";
}
