using System.Collections.Generic;
using GetDescription = System.Func<object>;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Represents WebRadioDescriptionMetadata.
	/// </summary>
	public class WebRadioDescriptionMetadata
	{
		#region Type Identifiers

		#endregion Type Identifiers

		#region Static Vars

		// For performance - share Metadata amongst runs of this processor.
		private static Dictionary<string, string> _metadata;

		#endregion Static Vars

		#region Description State Metadata

		#endregion Description State Metadata

		#region Methods
		/// <summary>
		/// Builds the shared dictionary once per process. Event-argument types are registered only
		/// the first time a context sees this metadata.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			// Marked before registering event-argument types, so a path leading back here returns
			// early.
			context.MarkSeen(_metadata);


            // ChangeRef Event Args
            WebRadioChangeEventArgsDescriptionMetadata.Register(context);

            // FocusRef Event Args
            VoidEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Description for the this object
			metadata["__qualifiedNameTS"] = "String:Radio";
			metadata["__tagNameWC"] = "String:igc-radio";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";

			// Description of the item types.
			// The client name for this value is required
			metadata["Required"] = "Boolean";
			// The client name for this value is value
			metadata["Value"] = "String";
			// The client name for this value is checked
			metadata["Checked"] = "Boolean";
			// The client name for this value is labelPosition
			metadata["LabelPosition"] = "ExportedType:string:ToggleLabelPosition";
			// Same semicolon-separated form as Variant: names without @constantValues, so After
			// and Before carry no numbers here.
			metadata["LabelPosition@stringUnion"] = "WebComponents;React";
			metadata["LabelPosition@names"] = "After;Before";
			// The client name for this value is disabled
			metadata["Disabled"] = "Boolean";
			// The client name for this value is defaultChecked
			metadata["DefaultChecked"] = "Boolean";
			// The client name for this value is name
			metadata["Name"] = "String";
			// The client name for this value is invalid
			metadata["Invalid"] = "Boolean";
			// The client name for this value is changeRef
			metadata["ChangeRef"] = "EventRef:RadioChangeEventHandler:change";
			// The client name for this value is changeRef
			metadata["ChangeRef@args"] = "RadioChangeEventArgs";
			// The client name for this value is focusRef
			metadata["FocusRef"] = "EventRef:VoidHandler:focus:skipWCPrefix";
			// The client name for this value is focusRef
			metadata["FocusRef@args"] = "VoidEventArgs";
			// The client name for this value is blurRef
			metadata["BlurRef"] = "EventRef:VoidHandler:blur:skipWCPrefix";
			// The client name for this value is blurRef
			metadata["BlurRef@args"] = "VoidEventArgs";

		}

		/// <summary>
		/// Registers the TypeScript and WebComponents Explicit Events and WebComponents Descriptions for the WebRadio type.
		/// </summary>
		/// <param name="context">The context used to register the type.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The factory returns a new WebRadioDescription each time it is invoked.
			context.RegisterDescriptionConstructor("WebRadio", ((GetDescription)(() =>
			{
				return new WebRadioDescription();
			})));
			// Registered on every call, even for a context that had already seen the metadata.
			context.Register("WebRadio", _metadata);
		}
		#endregion Methods
	}
}
