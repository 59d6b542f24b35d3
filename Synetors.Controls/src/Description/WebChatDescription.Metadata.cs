/*
 * Registers the WebChat description with a type description context. FillMetadata lists the
 * messages array, the draft message, the options and seven event references. Each EventRef value
 * pairs a handler type with an event name, and a matching key with the suffix @args names the
 * event-args type. On a context's first visit, EnsureMetadata registers the message, draft and
 * options descriptions and the six distinct event-args types, so one WebChat registration brings
 * in the other chat descriptions.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;
namespace Synetors.Controls.Description
{
	/// <summary>
	///  Provides metadata for the WebChat.
	/// </summary>
	public class WebChatDescriptionMetadata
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
			WebChatMessageDescriptionMetadata.Register(context);
			WebChatDraftMessageDescriptionMetadata.Register(context);
			WebChatOptionsDescriptionMetadata.Register(context);
			WebChatMessageEventArgsDescriptionMetadata.Register(context);
			WebChatMessageReactionEventArgsDescriptionMetadata.Register(context);
			WebChatMessageAttachmentEventArgsDescriptionMetadata.Register(context);
			WebComponentBoolValueChangedEventArgsDescriptionMetadata.Register(context);
			// InputFocus and InputBlur share VoidEventArgs, so this one call covers both events.
			VoidEventArgsDescriptionMetadata.Register(context);
			WebComponentValueChangedEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:Chat";
			metadata["__tagNameWC"] = "String:igc-chat";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			// An Array value gives the element description type, and after the second colon the
			// name of each element. Here WebChatMessageDescription pairs with ChatMessage, which
			// is also the __qualifiedNameTS of that type.
			metadata["Messages"] = "Array:WebChatMessageDescription:ChatMessage";
			metadata["DraftMessage"] = "ExportedType:WebChatDraftMessage";
			metadata["Options"] = "ExportedType:WebChatOptions";
			// For example, MessageCreatedRef maps to the handler ChatMessageEventHandler and the
			// event messageCreated, and MessageCreatedRef@args maps to ChatMessageEventArgs. The
			// key matches the MessageCreatedRef property on WebChatDescription.
			metadata["MessageCreatedRef"] = "EventRef:ChatMessageEventHandler:messageCreated";
			metadata["MessageCreatedRef@args"] = "ChatMessageEventArgs";
			metadata["MessageReactRef"] = "EventRef:ChatMessageReactionEventHandler:messageReact";
			metadata["MessageReactRef@args"] = "ChatMessageReactionEventArgs";
			metadata["AttachmentClickRef"] = "EventRef:ChatMessageAttachmentEventHandler:attachmentClick";
			metadata["AttachmentClickRef@args"] = "ChatMessageAttachmentEventArgs";
			metadata["TypingChangeRef"] = "EventRef:ComponentBoolValueChangedEventHandler:typingChange";
			metadata["TypingChangeRef@args"] = "ComponentBoolValueChangedEventArgs";
			metadata["InputFocusRef"] = "EventRef:VoidHandler:inputFocus";
			metadata["InputFocusRef@args"] = "VoidEventArgs";
			metadata["InputBlurRef"] = "EventRef:VoidHandler:inputBlur";
			metadata["InputBlurRef@args"] = "VoidEventArgs";
			metadata["InputChangeRef"] = "EventRef:ComponentValueChangedEventHandler:inputChange";
			metadata["InputChangeRef@args"] = "ComponentValueChangedEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebChat",()=> new WebChatDescription() );
			context.Register("WebChat", _metadata);
		}
	}
}
