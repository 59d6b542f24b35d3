/*
 * Registers the chat description types with a TypeDescriptionContext: first three event-args
 * types, each of which registers the types it refers to, then WebChatDescriptionMetadata.
 */
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebChatDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebChatMessageEventArgsDescriptionMetadata.Register(context);
            WebChatMessageReactionEventArgsDescriptionMetadata.Register(context);
            WebChatMessageAttachmentEventArgsDescriptionMetadata.Register(context);

            WebChatDescriptionMetadata.Register(context);
        }
    }}
