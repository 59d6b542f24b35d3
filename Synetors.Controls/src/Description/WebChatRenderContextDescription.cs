/*
 * Describes a render context that refers back to a whole chat instance and registers its metadata
 * under "WebChatRenderContext". The Instance property holds a WebChatDescription, which the
 * metadata lists as ExportedType:WebChat. For that reason EnsureMetadata registers
 * WebChatDescriptionMetadata with the same context after marking this type seen.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebChatRenderContextDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type { get { return "WebChatRenderContext"; } }
        public WebChatRenderContextDescription()
        {
        }

        /// <summary>
        /// Set through Instance, whose setter marks "Instance" dirty on every assignment.
        /// </summary>
        private WebChatDescription _instance;
        [ClientName("instance")]
        public WebChatDescription Instance
        {
            get
            {
                return this._instance;
            }
            set
            {
                this._instance = (WebChatDescription)value;
                MarkDirty("Instance");
            }
        }
    }
    public class WebChatRenderContextDescriptionMetadata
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
            {
                return;
            }

            context.MarkSeen(_metadata);

            // The chat type is registered only after this dictionary is marked seen, so that step
            // is skipped whenever the context already has this type.
            WebChatDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string,string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:ChatRenderContext";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__isPlainObject"] = @"Boolean";
            // Type-level flags start with a double underscore; Instance is the only property
            // entry.
            metadata["Instance"] = @"ExportedType:WebChat";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebChatRenderContext", () => new WebChatRenderContextDescription());

            // Registered after the constructor factory, under the same key that Type returns.
            context.Register("WebChatRenderContext", _metadata);
        }
    }
}
