internal class AssemblyRef
{
	#region Constants
	private const string DesignAssemblyNameSuffix = ".Design.VS2012";
	/// <summary>
	/// Composed at compile time, e.g. "LordeDex.Controls.Maps.XamOrgChart.v15.1.Design.VS2012";
	/// changing the suffix changes the name.
	/// </summary>
	internal const string AssemblyName = "LordeDex.Controls.Maps.XamOrgChart.v" + "15.1" + AssemblyRef.DesignAssemblyNameSuffix;
	internal const string AssemblyProduct = "Synetors Ultimate";
	internal const string AssemblyDescriptionBase = "OrgChart Component for WPF - Design Assembly";
	internal const string ProductTitleSuffix = "";
	#endregion
}
