using System;
using System.Reflection;

/// <summary>
/// Members are const so they can be used as attribute arguments, which must be compile-time
/// constants.
/// </summary>
internal class AssemblyRef {

    // Embedded resource base name specification so that it can be accessed from any assembly component 
    public const String BaseResourceName = "Synetors.Controls.Editors.strings";

    // Main settings for version resource to be displayed in Properties.
    internal const string AssemblyName = "LordeDex.Controls.Editors.XamCalendar.v12.2";
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase = "XamCalendar Component for WPF";
    internal const string ProductTitleSuffix = "";
}
