/// <summary>
/// Assembly level references.
/// </summary>
internal class AssemblyRef
{
    /// <summary>
    /// Kept private and not combined with AssemblyName below, so renaming the suffix here does not
    /// change the name that is actually used.
    /// </summary>
    private const string DesignAssemblyNameSuffix = ".Design";

    #region AssemblyName

        /// <summary>
        /// Assembly name reference.
        /// </summary>
        internal const string AssemblyName =
"LordeDex.Controls.Editors.XamColorPicker.v15.1.Design";

        #endregion //AssemblyName

    #region AssemblyProduct

        /// <summary>
        /// Assembly product name.
        /// </summary>
        internal const string AssemblyProduct =
            "Synetors Ultimate"
            ;

        #endregion //AssemblyProduct

    #region AssemblyDescriptionBase

        /// <summary>
        /// Assembly description base.
        /// </summary>
        internal const string AssemblyDescriptionBase =
"ColorPicker Component for WPF" + " - Design Assembly"
;

        #endregion //AssemblyDescriptionBase

    #region AssemblyProductTitleSuffix

        /// <summary>
        /// Assembly Product Title Suffix
        /// </summary>
        internal const string ProductTitleSuffix =
"";

        #endregion // AssemblyProductTitleSuffix
}
