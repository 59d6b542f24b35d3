/*
 * Registers the event-args description for a dimensions change under WebDimensionsChangeEventArgs,
 * with a factory and a static table built once. EnsureMetadata registers the detail metadata,
 * which in turn registers the pivot dimension metadata, so one call on a fresh context adds three
 * tables. On a context that already holds this table, the detail registration is skipped.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class containing method to register metadata for <see cref="Synetors.Controls.Description.WebDimensionsChangeEventArgsDescription" /> type.
	/// </summary>
	public partial class WebDimensionsChangeEventArgsDescriptionMetadata 
	{
		#region Type Metadata

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);

			WebDimensionsChangeDetailDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:DimensionsChangeEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			// The ExportedType entry points Detail at the type that the dependent registration in
			// EnsureMetadata adds as WebDimensionsChangeDetail.
			metadata["Detail"] = "ExportedType:WebDimensionsChangeDetail";
		}
		#endregion Type Metadata

		/// <summary>
		/// Registers metadata for <see cref="Synetors.Controls.Description.WebDimensionsChangeEventArgsDescription"/> type 
		/// </summary>
		/// <param name="context">A <see cref="TypeDescriptionContext"/> that contains registered types metadata.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDimensionsChangeEventArgs", () => new WebDimensionsChangeEventArgsDescription());
			context.Register("WebDimensionsChangeEventArgs", _metadata);
		}
	}
}
