using Synetors.Controls.Description;
using Synetors.Controls.Charts;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media.Effects;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Registers types supplied by SeriesMatcherDescriptionModule.
	/// </summary>
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class SeriesMatcherDescriptionModule
	{

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// Registering the module only forwards to the metadata class, which does the work.
			SeriesMatcherDescriptionMetadata.Register(context);
		}
	}
}
