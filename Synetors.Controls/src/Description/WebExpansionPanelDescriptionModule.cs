/*
 * Registers both expansion panel description types with a context, event args first; each Register
 * also pulls in the other.
 */
using System.Runtime.CompilerServices;
using Synetors.Web.ClientSurface;
namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class WebExpansionPanelDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			WebExpansionPanelComponentEventArgsDescriptionMetadata.Register(context);
			WebExpansionPanelDescriptionMetadata.Register(context);
		}
	}
}
