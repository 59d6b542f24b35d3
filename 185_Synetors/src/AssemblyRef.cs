// Shadow assembly/product information for inclusion across all assemblies of a product. This is done so that we can update
// 1 file per product and copy it to all directories in the product.
internal class AssemblyRef {
	/// <summary>
	/// These constants must be edited together: the assembly name ends with this suffix.
	/// </summary>
	private const string DesignAssemblyNameSuffix = ".Design.VS2012";
	internal const string AssemblyName = "LordeDex.Controls.Grids.XamGrids.v12.2.Design.VS2012";
	internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
	internal const string AssemblyDescriptionBase = "Synetors XamGrid Design for WPF";
	internal const string ProductTitleSuffix = "";
}
