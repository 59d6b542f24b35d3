/*
 * Describes the detail payload of an exporter event: the exporter, its options, the grid being
 * exported and a Cancel flag. Each setter stores the value and passes its C# name to MarkDirty.
 * The Metadata class registers the three referenced description types from EnsureMetadata before
 * this type itself is added under WebExporterEventArgsDetail.
 */
using System.Runtime.CompilerServices;
using Synetors.Web.ClientSurface;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebExporterEventArgsDetailDescription : Description
	{

		private WebBaseExporterDescription _exporter;
		private WebExporterOptionsBaseDescription _options;
		private WebGridBaseDirectiveDescription _grid;
		/// <summary>
		/// Cancel is a plain bool that is stored and marked dirty like the other properties;
		/// nothing in this class reads it.
		/// </summary>
		private bool _cancel;

		public virtual string Type
		{
			get
			{
				return "WebExporterEventArgsDetail";
			}
		}

		public WebExporterEventArgsDetailDescription() : base() { }

		/// <summary>
		/// Exporter, Options and Grid hold references to other description objects. Assigning a new
		/// object marks this property dirty, while changing a value inside the held object goes
		/// through that object's own setter.
		/// </summary>
		[ClientName("exporter")]
		public WebBaseExporterDescription Exporter
		{
			get
			{
				return this._exporter;
			}
			set
			{
				this._exporter = value;
				MarkDirty("Exporter");
			}
		}

		[ClientName("options")]
		public WebExporterOptionsBaseDescription Options
		{
			get
			{
				return this._options;
			}
			set
			{
				this._options = value;
				MarkDirty("Options");
			}
		}

		[ClientName("grid")]
		public WebGridBaseDirectiveDescription Grid
		{
			get
			{
				return this._grid;
			}
			set
			{
				this._grid = value;
				MarkDirty("Grid");
			}
		}

		[ClientName("cancel")]
		public bool Cancel
		{
			get
			{
				return this._cancel;
			}
			set
			{
				this._cancel = value;
				MarkDirty("Cancel");
			}
		}

		[DontObfuscate]
		private static bool __marshalByValue = true;

		[DontObfuscate]
		private static string __marshalByValueAlias = "ExporterEventArgsDetail";

	}
	public class WebExporterEventArgsDetailDescriptionMetadata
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

			// The seen mark comes first, so a referenced type that registered this one back would
			// stop at the HasMetadata check.
			context.MarkSeen(_metadata);
			WebBaseExporterDescriptionMetadata.Register(context);
			// WebExporterOptionsBase registers metadata only, with no constructor, because its
			// description class is abstract.
			WebExporterOptionsBaseDescriptionMetadata.Register(context);
			WebGridBaseDirectiveDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ExporterEventArgsDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Exporter"] = "ExportedType:WebBaseExporter";
			metadata["Options"] = "ExportedType:WebExporterOptionsBase";
			metadata["Grid"] = "ExportedType:WebGridBaseDirective";
			metadata["Cancel"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebExporterEventArgsDetail", () =>
			{
				return new WebExporterEventArgsDetailDescription();
			});
			context.Register("WebExporterEventArgsDetail", _metadata);
		}
	}
}
