/*
 * Registers WebChatMessage, the element type of WebChat's Messages array. Its map lists four
 * string properties (Id, Text, Sender and Timestamp), an attachments array and a Reactions array
 * of strings. On a context's first visit, EnsureMetadata marks the map seen and registers
 * WebChatMessageAttachmentDescriptionMetadata for the attachment elements. Reactions needs no
 * registration because its elements are plain strings.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;
namespace Synetors.Controls.Description
{
	/// <summary>
	///  Provides metadata for the WebChatMessage.
	/// </summary>
	public class WebChatMessageDescriptionMetadata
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
			metadata["__qualifiedNameTS"] = "String:ChatMessage";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__marshalByValue"] = "Boolean";
			metadata["Id"] = "String";
			metadata["Text"] = "String";
			metadata["Sender"] = "String";
			// Timestamp is tagged String, not as a date type, so its value stays as text.
			metadata["Timestamp"] = "String";
			metadata["Attachments"] = "Array:WebChatMessageAttachmentDescription:ChatMessageAttachment";
			metadata["Reactions"] = "Array:string";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebChatMessage",()=> new WebChatMessageDescription() );
			context.Register("WebChatMessage", _metadata);
		}
	}
}
