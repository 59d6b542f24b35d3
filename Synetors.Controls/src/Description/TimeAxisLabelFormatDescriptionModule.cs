/*
 * Provides a single static entry point that registers time-axis label format metadata with a
 * TypeDescriptionContext by forwarding the call to
 * TimeAxisLabelFormatDescriptionMetadata.Register.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
    public class TimeAxisLabelFormatDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
		{
			TimeAxisLabelFormatDescriptionMetadata.Register(context);
		}
    }
}
