/*
 * Registers WebChatInputRenderContext with a type description context. Its map has type-level
 * flags and one string property, Value. EnsureMetadata builds the map on first use and marks it
 * seen, and it registers no dependents because Value refers to no exported type. Register then
 * adds a factory for WebChatInputRenderContextDescription and the map under the name
 * WebChatInputRenderContext.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;
namespace Synetors.Controls.Description
{
	/// <summary>
	///  Provides metadata for the WebChatInputRenderContext.
	/// </summary>
	public class WebChatInputRenderContextDescriptionMetadata
	{
		#region Members

		private static Dictionary<string, string> _metadata;

		#endregion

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
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ChatInputRenderContext";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__isPlainObject"] = "Boolean";
			metadata["Value"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebChatInputRenderContext",()=> new WebChatInputRenderContextDescription() );
			context.Register("WebChatInputRenderContext", _metadata);
		}
	}
}
