/*
 * Holds compile-time constant strings that name a design-time assembly and describe its product;
 * the class has no state or methods.
 */
#region Using directives


#endregion //Using directives

internal class AssemblyRef
{
    #region constants

    const string DesignAssemblyNameSuffix = ".Design";
    #endregion //constants

    #region fields

    /// <summary>
    /// The base name and the suffix are both constants, so they are joined at compile time and the
    /// result stays a constant.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Editors.XamSlider.v12.2" + DesignAssemblyNameSuffix;

    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase = "Synetors XamSlider Design for WPF";

    internal const string ProductTitleSuffix = "";
    #endregion fields
}
