/*
 * Groups compile-time string constants that name and describe the assembly, visible only inside
 * it.
 */
#region reference

internal class AssemblyRef {
	internal const string AssemblyName = "TeldeNix.Controls.Maps.XamMap";

	internal const string AssemblyProduct = "Synetors Ultimate";
	internal const string AssemblyDescriptionBase = "Map Component for WPF";
}

#endregion reference
