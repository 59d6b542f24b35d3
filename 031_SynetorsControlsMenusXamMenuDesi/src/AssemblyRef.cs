/*
 * Registers this design assembly's string resource base name through the assembly-level
 * StringResourceLocation attribute, and keeps the assembly's name, product and description strings
 * as compile-time constants.
 */
using Synetors;

[assembly:StringResourceLocation(Synetors.Controls.Menus.XamMenu.Design.AssemblyRef.BaseResourceName)]

namespace Synetors.Controls.Menus.XamMenu.Design
{
	using System.Reflection;
	using System.Resources;

	/// <summary>
	/// Wrapper class for getting assembly version information.
	/// </summary>
	//***************************************************************
	internal class AssemblyRef
	{
		/// <summary>
		/// Must stay a const, because an attribute argument has to be a compile-time constant.
		/// </summary>
		public const string BaseResourceName = "Synetors.Controls.Menus.XamMenu.Design.strings";

		#region Private Constants

		/// <summary>
		/// Appended to the base assembly name to form AssemblyName.
		/// </summary>
		private const string DesignAssemblyNameSuffix = ".Design";

		#endregion // Private Constants
		
		#region Internal Constants

		// For general referencing
		internal const string AssemblyName             = "TeldeNix.Controls.Menus.XamMenu" + DesignAssemblyNameSuffix;
		internal const string AssemblyProduct          = "Synetors Ultimate";
		internal const string AssemblyDescriptionBase  = "Menu Component for WPF - Design Assembly";

		#endregion // Internal Constants
	}
}
