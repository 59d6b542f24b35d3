/*
 * Describes the event arguments of a grid exporter, whose single Detail property holds a
 * WebExporterEventArgsDetailDescription, and registers that shape under WebExporterEventArgs.
 * Register first makes sure the static metadata dictionary exists and the detail type is
 * registered with the context. It then adds a factory and the dictionary.
 */
using System.Runtime.CompilerServices;
using Synetors.Web.ClientSurface;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebExporterEventArgsDescription : Description
	{

		private WebExporterEventArgsDetailDescription _detail;

		public virtual string Type
		{
			get
			{
				return "WebExporterEventArgs";
			}
		}

		public WebExporterEventArgsDescription() : base() { }

		[ClientName("detail")]
		public WebExporterEventArgsDetailDescription Detail
		{
			get
			{
				return this._detail;
			}
			set
			{
				this._detail = value;
				MarkDirty("Detail");
			}
		}

		/// <summary>
		/// Marshal-by-value is set to true in this static field, while the metadata records only
		/// its type, Boolean. The alias equals the qualified client name without its String:
		/// prefix.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;

		[DontObfuscate]
		private static string __marshalByValueAlias = "ExporterEventArgs";

	}
	public class WebExporterEventArgsDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
			WebExporterEventArgsDetailDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ExporterEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			// The import override and the types import point to different module paths in the same
			// package.
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebExporterEventArgsDetail";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebExporterEventArgs", () =>
			{
				return new WebExporterEventArgsDescription();
			});
			context.Register("WebExporterEventArgs", _metadata);
		}
	}
}
