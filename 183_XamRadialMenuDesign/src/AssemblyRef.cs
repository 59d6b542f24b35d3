/// <summary>
/// Holds constant strings for the design assembly: its assembly name, product, description, an
/// empty title suffix, the resource base name and a name suffix.
/// </summary>
internal class AssemblyRef
{
	internal	const		string	AssemblyName							= "LordeDex.Controls.Menus.XamRadialMenu.v15.1.Design.VS2012";
	internal	const		string	AssemblyProduct							= "Synetors Ultimate";
	internal	const		string	AssemblyDescriptionBase					= "RadialMenu Component for WPF - Design Assembly";

	internal const string ProductTitleSuffix = "";

	public const	string	BaseResourceName = "Synetors.Controls.Menus.Design.strings";

	private const string DesignAssemblyNameSuffix = ".Design.VS2012";
}
