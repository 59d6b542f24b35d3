/*
 * Registers WebChatAttachmentRenderContext, whose only property, Attachment, is an exported
 * WebChatMessageAttachment. EnsureMetadata builds the map once. On a context's first visit it
 * marks the map seen and registers WebChatMessageAttachmentDescriptionMetadata, so the referenced
 * type is registered too. Register then stores the factory for
 * WebChatAttachmentRenderContextDescription and the map under the same name.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;
namespace Synetors.Controls.Description
{
	/// <summary>
	///  Provides metadata for the WebChatAttachmentRenderContext.
	/// </summary>
	public class WebChatAttachmentRenderContextDescriptionMetadata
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
			// WebChatMessage and WebChatDraftMessage metadata register this same dependency, so
			// within one context this call may reach a type that is already marked seen.
			WebChatMessageAttachmentDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ChatAttachmentRenderContext";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__isPlainObject"] = "Boolean";
			metadata["Attachment"] = "ExportedType:WebChatMessageAttachment";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebChatAttachmentRenderContext",()=> new WebChatAttachmentRenderContextDescription() );
			context.Register("WebChatAttachmentRenderContext", _metadata);
		}
	}
}
