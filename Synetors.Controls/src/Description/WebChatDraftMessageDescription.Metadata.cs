/*
 * Registers WebChatDraftMessage, which has a string Text and an array of attachments.
 * EnsureMetadata fills the map once. On a context's first visit it marks the map seen and
 * registers WebChatMessageAttachmentDescriptionMetadata, the element type of Attachments. The map
 * includes both __isPlainObject and __marshalByValue, and the description class keeps a matching
 * static flag and alias.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;
namespace Synetors.Controls.Description
{
	/// <summary>
	///  Provides metadata for the WebChatDraftMessage.
	/// </summary>
	public class WebChatDraftMessageDescriptionMetadata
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
			WebChatMessageAttachmentDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ChatDraftMessage";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__marshalByValue"] = "Boolean";
			metadata["Text"] = "String";
			// Names WebChatMessageAttachmentDescription as the element type and
			// ChatMessageAttachment as its name, the same pair that WebChatMessage uses for its
			// attachments.
			metadata["Attachments"] = "Array:WebChatMessageAttachmentDescription:ChatMessageAttachment";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebChatDraftMessage",()=> new WebChatDraftMessageDescription() );
			context.Register("WebChatDraftMessage", _metadata);
		}
	}
}
