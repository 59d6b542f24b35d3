/*
 * Passes a type-description context straight on to the pane metadata registration, adding no logic
 * of its own.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	public class WebDockManagerPaneDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			WebDockManagerPaneDescriptionMetadata.Register(context);
		}
	}
}
