/*
 * Holds the metadata for the set of chat renderers, registered under "WebChatRenderers" with a
 * WebChatRenderersDescription factory. Every property entry is a template reference that follows
 * the same descriptor pattern, one for each replaceable part of the chat, such as messages,
 * attachments, input actions and the send button. Unlike the chat metadata classes that refer to
 * exported types, this EnsureMetadata registers no dependency, since no entry names an
 * ExportedType.
 */
using System;
using System.Collections.Generic;
using Synetors;
using Synetors.Controls;
using Synetors.Controls.Description;
using Synetors.Controls.Charts;
using Synetors.Controls.Query;
using Synetors.Controls.Charts.Primitives;


namespace Synetors.Controls.Description
{
    public class WebChatRenderersDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Creates the dictionary on the first call only and records it as seen in the context;
        /// there is nothing further to register.
        /// </summary>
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

        internal static void FillMetadata(Dictionary<string,string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:ChatRenderers";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__isPlainObject"] = @"Boolean";
            // Each key ends in Ref, and its value repeats the key without that suffix twice inside
            // the parentheses, followed by the TemplateRef descriptor.
            metadata["AttachmentRef"] = @"(w:Attachment,p:Attachment)TemplateRef::object";
            metadata["AttachmentContentRef"] = @"(w:AttachmentContent,p:AttachmentContent)TemplateRef::object";
            metadata["AttachmentHeaderRef"] = @"(w:AttachmentHeader,p:AttachmentHeader)TemplateRef::object";
            metadata["InputRef"] = @"(w:Input,p:Input)TemplateRef::object";
            metadata["InputActionsRef"] = @"(w:InputActions,p:InputActions)TemplateRef::object";
            metadata["InputActionsEndRef"] = @"(w:InputActionsEnd,p:InputActionsEnd)TemplateRef::object";
            metadata["InputActionsStartRef"] = @"(w:InputActionsStart,p:InputActionsStart)TemplateRef::object";
            metadata["MessageRef"] = @"(w:Message,p:Message)TemplateRef::object";
            metadata["MessageActionsRef"] = @"(w:MessageActions,p:MessageActions)TemplateRef::object";
            metadata["MessageAttachmentsRef"] = @"(w:MessageAttachments,p:MessageAttachments)TemplateRef::object";
            metadata["MessageContentRef"] = @"(w:MessageContent,p:MessageContent)TemplateRef::object";
            metadata["MessageHeaderRef"] = @"(w:MessageHeader,p:MessageHeader)TemplateRef::object";
            metadata["SendButtonRef"] = @"(w:SendButton,p:SendButton)TemplateRef::object";
            metadata["SuggestionPrefixRef"] = @"(w:SuggestionPrefix,p:SuggestionPrefix)TemplateRef::object";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // EnsureMetadata must come first so that _metadata is not null when it is passed to
            // context.Register.
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebChatRenderers", () => new WebChatRenderersDescription());

            context.Register("WebChatRenderers", _metadata);
        }
    }
}
