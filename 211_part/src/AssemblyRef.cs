/*
 * Groups compile-time string constants for the assembly's name, product and base description.
 */
using System.Reflection;

internal class AssemblyRef
{
	#region Protected/Internal Fields
	/// <summary>
	/// Being const, callers compile these values in directly, so any code using them must be
	/// rebuilt after a change.
	/// </summary>
	internal const string AssemblyName = "TeldeNix.DragDrop";

	internal const string AssemblyProduct = "Synetors Ultimate";

	internal const string AssemblyDescriptionBase = "DragDrop Library for WPF";
	#endregion //Protected/Internal Fields
}
