/*
 * Holds constant strings giving this design assembly's name, product and description as
 * compile-time values.
 */
using System;

internal class AssemblyRef {
	internal const String AssemblyName = "LordeDex.Controls.Menus.XamTagCloud.v15.1";
	internal const String AssemblyProduct = "Synetors Ultimate";
	internal const String AssemblyDescriptionBase = "TagCloud Component for WPF - Design Assembly";
	internal const String ProductTitleSuffix = "";
	public AssemblyRef(){
	}
}
