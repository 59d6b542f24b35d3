/*
 * Registers everything the date-range picker depends on. It first calls seven component modules,
 * then registers the value event-args metadata, and registers the picker's own metadata last.
 */
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC]
	[DontObfuscate()]
	public class WebDateRangePickerDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			WebComboBoxBaseLikeDescriptionModule.Register(context);
			WebCalendarDescriptionModule.Register(context);
			WebDateTimeInputDescriptionModule.Register(context);
			WebDialogDescriptionModule.Register(context);
			WebIconDescriptionModule.Register(context);
			WebChipDescriptionModule.Register(context);
			WebInputDescriptionModule.Register(context);
			
			
			// The detail type is registered along with this call, because the event-args
			// EnsureMetadata calls WebDateRangeValueDetailDescriptionMetadata.Register whenever
			// HasMetadata does not report its map.
			WebDateRangeValueEventArgsDescriptionMetadata.Register(context);
			
			WebDateRangePickerDescriptionMetadata.Register(context);
		}
	}
}
