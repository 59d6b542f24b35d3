/*
 * Describes the event arguments that an expansion panel raises, whose one Detail property points
 * back at a panel description, and registers that shape with a TypeDescriptionContext. The
 * Metadata class builds a static name-to-type-string dictionary once per process. On Register it
 * marks this type seen and registers the panel type, then gives the context a factory and the
 * dictionary under WebExpansionPanelComponentEventArgs.
 */
using System.Runtime.CompilerServices;
using Synetors.Web.ClientSurface;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebExpansionPanelComponentEventArgsDescription : Description
	{

		/// <summary>
		/// Detail starts null, and the setter accepts null without a check.
		/// </summary>
		private WebExpansionPanelDescription _detail;

		public virtual string Type
		{
			get
			{
				return "WebExpansionPanelComponentEventArgs";
			}
		}

		public WebExpansionPanelComponentEventArgsDescription() : base() { }

		[ClientName("detail")]
		public WebExpansionPanelDescription Detail
		{
			get
			{
				return this._detail;
			}
			set
			{
				// The change is recorded under the C# property name "Detail", not the client name
				// "detail".
				this._detail = value;
				MarkDirty("Detail");
			}
		}

		[DontObfuscate]
		private static bool __marshalByValue = true;

		[DontObfuscate]
		private static string __marshalByValueAlias = "ExpansionPanelComponentEventArgs";

	}
	public class WebExpansionPanelComponentEventArgsDescriptionMetadata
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

			// This type is marked seen before the panel is registered, because the panel's
			// metadata registers this type in turn; the HasMetadata check then ends that cycle.
			context.MarkSeen(_metadata);
			WebExpansionPanelDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ExpansionPanelComponentEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebExpansionPanel";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebExpansionPanelComponentEventArgs", () =>
			{
				return new WebExpansionPanelComponentEventArgsDescription();
			});
			context.Register("WebExpansionPanelComponentEventArgs", _metadata);
		}
	}
}
