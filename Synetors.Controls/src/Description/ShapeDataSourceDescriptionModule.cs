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
	/// Registers types supplied by ShapeDataSourceDescriptionModule.
	/// </summary>
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class ShapeDataSourceDescriptionModule
	{

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// The module only forwards registration to the metadata class.
			ShapeDataSourceDescriptionMetadata.Register(context);
		}
	}
}
