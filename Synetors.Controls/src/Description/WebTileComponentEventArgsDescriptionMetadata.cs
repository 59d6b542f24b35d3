/*
 * Registers metadata and a factory for tile drag and resize event arguments under the key
 * "WebTileComponentEventArgs". It also registers WebTile metadata, because Detail is declared as
 * ExportedType:WebTile.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="", MarshalByValueAlias="TileComponentEventArgs")]
    /// </summary>
    public class WebTileComponentEventArgsDescriptionMetadata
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
            // Must precede WebTileDescriptionMetadata.Register, because that call registers this
            // class again from its own EnsureMetadata. The repeated EnsureMetadata here ends at
            // the HasMetadata check only if the context reports the marked table, which breaks the
            // cycle. The inner call still registers the factory and table, so the outer Register
            // sends them a second time.
            context.MarkSeen(_metadata);
            WebTileDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"]="String:TileComponentEventArgs";
            metadata["__skipModuleRegisterWebComponents"]="Boolean";
            metadata["__importTypesWebComponents"]="String:igniteui-webcomponents";
            metadata["__marshalByValue"]="Boolean";
            metadata["Detail"]="ExportedType:WebTile";
        }
        /// <summary>
        /// Registers type, constructor and metadata for WebTileComponentEventArgsDescription with context.
        /// </summary>
        /// <param name="context">The context used to register type information.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebTileComponentEventArgs", delegate()
            {
                return new WebTileComponentEventArgsDescription();
            }
            );
            
            context.Register("WebTileComponentEventArgs", _metadata);
        }
    }
}
