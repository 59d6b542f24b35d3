using System.Reflection;

/// <summary>
/// Every member is const, so code that reads them compiles the values in. A change here takes
/// effect only in code rebuilt against this class. The class holds no instance state.
/// </summary>
internal class AssemblyRef
{

    #region Public Constants and Fields
    /// <summary>
    /// Base of the resource name that is frequently repeated in other resource entries. If no value is provided for a resource, a combination of the resource
    /// name and the BaseResourceName is used to retrieve the value.
    /// </summary>
    public const string BaseResourceName = "Synetors.Documents.Parsing.strings.CSharp";
    #endregion Public Constants and Fields

    #region Internal Constants and Fields
    /// <summary>
    /// Assembly name without product specific attributes.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Documents.TextDocument.CSharp.v15.1";
    /// <summary>
    /// Synetors product name.
    /// </summary>
    internal const string AssemblyProduct = "Synetors Ultimate";
    /// <summary>
    /// Assembly description (without product specific attributes).
    /// </summary>
    internal const string AssemblyDescriptionBase = "C# Language Definition for WPF";
    internal const string ProductTitleSuffix = "";
    #endregion Internal Constants and Fields

}
