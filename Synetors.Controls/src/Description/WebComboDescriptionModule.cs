using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using System.Windows.Automation;

#pragma warning disable 1591
namespace Synetors.Controls.Description
{
[SwiftExposedToObjC]
[DontObfuscate]
public class WebComboDescriptionModule
{
	#region Register
	/// <summary>
	/// Registers descriptions and controls defined in the WebCombo module with the specified context.
	/// </summary>
	/// <param name="context">The registration context.</param>
	public static void Register(TypeDescriptionContext context)
	{
		
		WebBaseComboBoxDescriptionModule.Register(context);
		WebIconDescriptionModule.Register(context);
		WebInputDescriptionModule.Register(context);
		WebComboChangeEventArgsDescriptionMetadata.Register(context);
		// The dependent modules and the change args are registered before the combo. The combo's
		// EnsureMetadata also reaches the change-args Register on a first visit.
		WebComboDescriptionMetadata.Register(context);
		      
	}
	#endregion

}
}

#pragma warning restore 1591
