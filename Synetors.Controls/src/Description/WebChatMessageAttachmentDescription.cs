/*
 * Describes a chat message attachment as a settable object whose changes are tracked, and
 * registers its metadata under the key "WebChatMessageAttachment". The description class stores
 * four string properties, and each setter records its own property name through MarkDirty. On
 * first use, the metadata class builds one shared static dictionary of type descriptors and passes
 * it to the context together with a constructor factory. Register must go through EnsureMetadata
 * first, because that is where the dictionary is created.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebChatMessageAttachmentDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Returns the same key that Register passes to the context for both the constructor
        /// factory and the metadata.
        /// </summary>
        public virtual string Type { get { return "WebChatMessageAttachment"; } }
        public WebChatMessageAttachmentDescription()
        {
        }

        private string _id;
        [ClientName("id")]
        public string Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = (string)value;
                // MarkDirty receives the property's C# name rather than its client name "id"; the
                // other setters in this class follow the same pattern.
                MarkDirty("Id");
            }
        }

        private string _url;
        [ClientName("url")]
        public string Url
        {
            get
            {
                return this._url;
            }
            set
            {
                this._url = (string)value;
                MarkDirty("Url");
            }
        }

        private string _attachmentType;
        [ClientName("attachmentType")]
        public string AttachmentType
        {
            get
            {
                return this._attachmentType;
            }
            set
            {
                this._attachmentType = (string)value;
                MarkDirty("AttachmentType");
            }
        }

        private string _thumbnail;
        [ClientName("thumbnail")]
        public string Thumbnail
        {
            get
            {
                return this._thumbnail;
            }
            set
            {
                this._thumbnail = (string)value;
                MarkDirty("Thumbnail");
            }
        }

        [DontObfuscate]
        private static 
        bool __marshalByValue = true;
        /// <summary>
        /// Matches the name after "String:" in the __qualifiedNameTS entry of the metadata.
        /// </summary>
        [DontObfuscate]
        private static 
        string __marshalByValueAlias = "ChatMessageAttachment";
    }
    public class WebChatMessageAttachmentDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Builds the dictionary only while _metadata is null, so later calls, for any context,
        /// reuse the same instance.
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

        /// <summary>
        /// Keys are either property names or, when they start with a double underscore, type-level
        /// flags; values are type descriptor strings.
        /// </summary>
        internal static void FillMetadata(Dictionary<string,string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:ChatMessageAttachment";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__isPlainObject"] = @"Boolean";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["Id"] = @"String";
            metadata["Name"] = @"String";
            metadata["Url"] = @"String";
            metadata["AttachmentType"] = @"(wc:Type)String";
            metadata["Thumbnail"] = @"String";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebChatMessageAttachment", () => new WebChatMessageAttachmentDescription());

            context.Register("WebChatMessageAttachment", _metadata);
        }
    }
}
