/*
 * Holds compile-time string constants that describe a design-time assembly, including a resource
 * base name, the assembly name and product text.
 */
using Microsoft.Windows.Design;
using System.ComponentModel;

internal class AssemblyRef
{
    public const string BaseResourceName = @"Synetors.Controls.Layouts.Design.strings";
    private const string DesignAssemblyNameSuffix = ".Design";

    #region Internally Used Constants

    /// <summary>
    /// Joining two constants still yields a const, so this name always ends with the design suffix
    /// above.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Layouts.XamTileManager.v12.2" + DesignAssemblyNameSuffix;
    internal const string AssemblyDescriptionBase = "TileManager Component for WPF - Design Assembly";
    internal const string AssemblyProduct = "Synetors NetAdvantage for Xaml";
	internal const string ProductTitleSuffix = "";

    #endregion //Internally Used Constants
}
