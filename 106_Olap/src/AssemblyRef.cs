/// <summary>
/// Class AssemblyRef
/// </summary>
internal class AssemblyRef
{
	/// <summary>
	/// The assembly name
	/// </summary>
	internal const string AssemblyName = "TeldeNix.Olap.Adomd";
	/// <summary>
	/// The assembly product
	/// </summary>
	internal const string AssemblyProduct = "Synetors Ultimate";
	/// <summary>
	/// The assembly description base
	/// </summary>
	internal const string AssemblyDescriptionBase = "Olap Adomd for WPF";
}
