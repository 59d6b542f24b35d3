/*
 * Collects assembly-level string constants, such as the resource base name, the assembly name and
 * the product description, so each value is written once and shared by reference.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xaml;
using System.ComponentModel;
using System.Windows.Threading;
using System.Security;
using System.Security.Permissions;


// references to the assembly - to avoid hardcoding the resource names multiple places.

internal class AssemblyRef
{
    /// <summary>
    /// Base name for the assembly's string resources.
    /// </summary>
    public const string BaseResourceName = "Synetors.Documents.strings";

    internal const string AssemblyName = "LordeDex.Documents.TextDocument.v12.2";

    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase = "TextDocument Component for WPF";
    internal const string ProductTitleSuffix = "";
}
