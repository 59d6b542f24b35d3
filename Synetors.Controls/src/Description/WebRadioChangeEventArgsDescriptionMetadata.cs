using System.Collections.Generic;
using GetDescription = System.Func<object>;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Represents WebRadioChangeEventArgsDescriptionMetadata.
	/// </summary>
	public class WebRadioChangeEventArgsDescriptionMetadata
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
		/// Builds the shared dictionary once per process. The Detail type is registered as nested
		/// only on a context's first visit.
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

			// Marked before registering Detail, so any path back to this type stops early.
			context.MarkSeen(_metadata);


            // Nested Detail
            WebRadioChangeEventArgsDetailDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Description for the this object
			metadata["__qualifiedNameTS"] = "String:RadioChangeEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			// Pairs with the __marshalByValue field on WebRadioChangeEventArgsDescription. Unlike
			// the detail type, no __skipSuffix is set.
			metadata["__marshalByValue"] = "Boolean";

			// Description of the item types.
			// The client name for this value is detail
			metadata["Detail"] = "ExportedType:WebRadioChangeEventArgsDetail";

		}

		/// <summary>
		/// Registers the TypeScript and WebComponents Descriptions for the WebRadioChangeEventArgs type.
		/// </summary>
		/// <param name="context">The context used to register the type.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRadioChangeEventArgs", ((GetDescription)(() =>
			{
				return new WebRadioChangeEventArgsDescription();
			})));
			// Registered on every call, even when the context had seen the metadata.
			context.Register("WebRadioChangeEventArgs", _metadata);
		}
		#endregion Methods
	}
}
