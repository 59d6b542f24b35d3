/*
 * Describes the event arguments that carry an expression tree detail, and registers that shape
 * under WebExpressionTreeEventArgs. The single Detail property holds a
 * WebExpressionTreeDetailDescription, and its setter marks Detail dirty. Register builds the
 * static dictionary once and registers the detail type when the context has not seen this one. It
 * then adds a factory and the dictionary.
 */
using System.Runtime.CompilerServices;
using Synetors.Web.ClientSurface;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebExpressionTreeEventArgsDescription : Description
	{

		/// <summary>
		/// Detail starts null, and the setter accepts null without a check.
		/// </summary>
		private WebExpressionTreeDetailDescription _detail;

		public virtual string Type
		{
			get
			{
				return "WebExpressionTreeEventArgs";
			}
		}

		public WebExpressionTreeEventArgsDescription() : base() { }

		[ClientName("detail")]
		public WebExpressionTreeDetailDescription Detail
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

		[DontObfuscate]
		private static bool __marshalByValue = true;

		[DontObfuscate]
		private static string __marshalByValueAlias = "ExpressionTreeEventArgs";

	}
	public class WebExpressionTreeEventArgsDescriptionMetadata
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
			// Registering the detail type also brings in the operand element type through the
			// detail's own EnsureMetadata.
			WebExpressionTreeDetailDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ExpressionTreeEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			// There is no __skipSuffix entry here, unlike the exporter event args and exporter
			// detail types.
			metadata["__marshalByValue"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebExpressionTreeDetail";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebExpressionTreeEventArgs", () =>
			{
				return new WebExpressionTreeEventArgsDescription();
			});
			context.Register("WebExpressionTreeEventArgs", _metadata);
		}
	}
}
