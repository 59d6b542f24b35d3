/*
 * Entry point that registers the date-time column description, which in turn pulls in the data
 * grid column base registration first.
 */
using System.Runtime.CompilerServices;
using Synetors.Serialization;
using Synetors.Controls.Description;

using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class DateTimeColumnDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
            DateTimeColumnDescriptionMetadata.Register(context);
		}
	}
}
