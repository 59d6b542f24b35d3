/*
 * Builds the metadata map for the date-time input and registers it with a factory under
 * WebDateTimeInput. FillMetadata copies in the base input's keys, then adds the tag name, the
 * Value property and four event references. Register registers the base metadata first.
 * EnsureMetadata registers the event-args types that those references name.
 */
using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDateTimeInputDescriptionMetadata
	{
		//Metadata map to avoid circular references
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// check if this type with same settings already registered for that layout, in that case skip the rest of metadata registration
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);

			// These three calls cover every @args type in the map. VoidEventArgs is registered
			// once and serves both focus and blur.
			WebComponentValueChangedEventArgsDescriptionMetadata.Register(context);
			WebComponentDateValueChangedEventArgsDescriptionMetadata.Register(context);
			VoidEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base keys go in first. For example, the base sets __qualifiedNameTS to
			// String:DateTimeInputBase, and the next line overwrites it with String:DateTimeInput.
			WebDateTimeInputBaseDescriptionMetadata.FillMetadata(metadata);
			// ** These lines are generated **
			metadata["__qualifiedNameTS"] = "String:DateTimeInput";
			metadata["__tagNameWC"] = "String:igc-date-time-input";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Value"] = "Date";
			// Each event reference tag lists EventRef, the handler type and the client event name,
			// separated by colons. The matching @args key names the event-args type.
			metadata["InputOcurredRef"] = "EventRef:ComponentValueChangedEventHandler:inputOcurred";
			metadata["InputOcurredRef@args"] = "ComponentValueChangedEventArgs";
			metadata["ChangeRef"] = "EventRef:ComponentDateValueChangedEventHandler:change";
			metadata["ChangeRef@args"] = "ComponentDateValueChangedEventArgs";
			// Focus and blur share VoidHandler and VoidEventArgs, and each adds a fourth segment,
			// skipWCPrefix.
			metadata["FocusRef"] = "EventRef:VoidHandler:focus:skipWCPrefix";
			metadata["FocusRef@args"] = "VoidEventArgs";
			metadata["BlurRef"] = "EventRef:VoidHandler:blur:skipWCPrefix";
			metadata["BlurRef@args"] = "VoidEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			WebDateTimeInputBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDateTimeInput", () =>
			{
				return new global::Synetors.Controls.Description.WebDateTimeInputDescription();
			});

			context.Register("WebDateTimeInput", _metadata);
		}
	}
}
