/*
 * Holds compile-time string constants for the design assembly's name, its assembly attributes and
 * the base name of its string resources, with no runtime state.
 */
using System;
using System.Reflection;
using System.Resources;


internal class AssemblyRef // Utility Class
{
	private const String DesignAssemblyNameSuffix = ".Design.VS2012";

	/// <summary>
	/// Built by appending the suffix above, so changing that suffix changes this assembly name too.
	/// </summary>
	internal const String AssemblyName = "LordeDex.Controls.Schedules.v12.2" + DesignAssemblyNameSuffix;

	#region Assembly constants

	internal const String AssemblyProduct = "Synetors NetAdvantage for WPF";
	internal const String AssemblyDescriptionBase = "Calendar/Schedule Component for WPF - Design Assembly";
	internal const String ProductTitleSuffix = "";

	#endregion // Assembly constants

	#region Resource strings

    #region BaseResourceName

    public const System.String BaseResourceName = "Synetors.Controls.Schedule.Design.strings";

    #endregion BaseResourceName

    #endregion // Resource strings
}
