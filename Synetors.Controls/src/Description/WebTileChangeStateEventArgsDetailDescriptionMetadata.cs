/*
 * Registers metadata and a factory for the detail object of tile state-change events. It also
 * brings in WebTile metadata, because the Tile property is typed as ExportedType:WebTile. Unlike
 * the args table, this table also sets "__skipSuffix".
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="", MarshalByValueAlias="TileChangeStateEventArgsDetail")]
    /// </summary>
    public class WebTileChangeStateEventArgsDetailDescriptionMetadata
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
            // This is marked before WebTileDescriptionMetadata.Register because that call
            // registers WebTileChangeStateEventArgsDescriptionMetadata, which registers this class
            // again. The re-entrant EnsureMetadata then returns at the HasMetadata check, provided
            // the context reports a marked table, and no further nesting happens.
            context.MarkSeen(_metadata);
            WebTileDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"]="String:TileChangeStateEventArgsDetail";
            metadata["__skipModuleRegisterWebComponents"]="Boolean";
            metadata["__importTypesWebComponents"]="String:igniteui-webcomponents";
            metadata["__marshalByValue"]="Boolean";
            metadata["__skipSuffix"]="Boolean";
            metadata["Tile"]="ExportedType:WebTile";
            // State is a plain "Boolean" entry, while Tile names another registered description
            // type.
            metadata["State"]="Boolean";
        }
        /// <summary>
        /// Registers type, constructor and metadata for WebTileChangeStateEventArgsDetailDescription with context.
        /// </summary>
        /// <param name="context">The context used to register type information.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // EnsureMetadata must come first, because on the first call _metadata is null until it
            // runs.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebTileChangeStateEventArgsDetail", delegate()
            {
                return new WebTileChangeStateEventArgsDetailDescription();
            }
            );
            
            context.Register("WebTileChangeStateEventArgsDetail", _metadata);
        }
    }
}
