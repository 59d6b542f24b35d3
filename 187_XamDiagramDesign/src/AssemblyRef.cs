/*
 * Holds string constants describing the design assembly; the feedback code strips a suffix from
 * AssemblyDescriptionBase to get the control name it puts in each request.
 */
#region Using directives


#endregion

#region AssemblyRef Class

internal class AssemblyRef
{
	#region Member Variables

	private const string	DesignAssemblyNameSuffix	= ".Design";

	internal const string	AssemblyName				= "LordeDex.Controls.Charts.XamDiagram.v15.1.Design";
	internal const string	AssemblyProduct				= "Synetors Ultimate";
	internal const string	AssemblyDescriptionBase		= "XamDiagram Component for WPF - Design Assembly";

	internal const string	ProductTitleSuffix			= "";

	#endregion // Member Variables
}

#endregion // AssemblyRef Class
