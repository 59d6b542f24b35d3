/*
 * Registers metadata and a factory for the tile state-change event arguments, and pulls in the
 * metadata of the nested Detail type. EnsureMetadata builds the shared static table once. On a
 * context that has not yet reported the table, it marks it seen and then registers
 * WebTileChangeStateEventArgsDetailDescriptionMetadata.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="", MarshalByValueAlias="TileChangeStateEventArgs")]
    /// </summary>
    public class WebTileChangeStateEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata) == true)
            {
                return;
            }
            // Marking before the nested Register matters. Detail leads to
            // WebTileDescriptionMetadata, which calls back into this class's Register. That inner
            // EnsureMetadata stops at the HasMetadata check instead of recursing again, provided
            // the context reports a marked table. The inner call then registers this type's
            // factory and table, and the outer call registers them a second time when it finishes.
            context.MarkSeen(_metadata);
            WebTileChangeStateEventArgsDetailDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"]="String:TileChangeStateEventArgs";
            metadata["__skipModuleRegisterWebComponents"]="Boolean";
            metadata["__importTypesWebComponents"]="String:igniteui-webcomponents";
            metadata["__marshalByValue"]="Boolean";
            metadata["Detail"]="ExportedType:WebTileChangeStateEventArgsDetail";
        }
        /// <summary>
        /// Registers type, constructor and metadata for WebTileChangeStateEventArgsDescription with context.
        /// </summary>
        /// <param name="context">The context used to register type information.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebTileChangeStateEventArgs", delegate()
            {
                return new WebTileChangeStateEventArgsDescription();
            }
            );
            
            context.Register("WebTileChangeStateEventArgs", _metadata);
        }
    }
}
