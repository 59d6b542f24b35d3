/// <summary>
/// Holds only compile-time string constants that name and describe an assembly, its product and a
/// resource base name.
/// </summary>
internal class AssemblyRef
{
	internal const string AssemblyName =
		"LordeDex.Controls.Editors.XamSyntaxEditor.v12.2.Design.VS2012";
	internal const string AssemblyDescriptionBase = "SyntaxEditor Component for WPF - Design Assembly";

	internal const string AssemblyProduct = "Synetors NetAdvantage for Xaml";
	#region ProductTitle Constants
		internal const string ProductTitleSuffix = "";
	#endregion

	#region Clr Resource Constants
		private const string DesignAssemblyNameSuffix = ".Design.VS2012";
		/// <summary>
		/// Declared public, but only code in the same assembly can reach it, because the class that
		/// holds it is internal.
		/// </summary>
		public const string BaseResourceName = "Synetors.Controls.Editors.Design.strings";
	#endregion
}
