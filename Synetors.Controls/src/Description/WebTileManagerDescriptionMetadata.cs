/*
 * Registers metadata and a factory for the WebTileManager description. The table covers layout
 * settings, two string-union modes and the same eight tile event references that WebTile declares.
 * EnsureMetadata builds it once into a shared static dictionary, marks it on the context and
 * registers both event argument metadata classes. Those classes in turn bring in WebTile and the
 * state-change detail type. Nothing registered here leads back to this class, so the HasMetadata
 * check guards only against repeated calls, not a cycle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="igc-tile-manager")]
    /// Represents Tile Manager component, displaying tiles in grid layout and provides drag and resize support.
    /// </summary>
    public class WebTileManagerDescriptionMetadata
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
            context.MarkSeen(_metadata);
            // Registering the args here also brings in WebTile through their Detail metadata. The
            // manager's event payloads are therefore described even if WebTileDescriptionModule
            // was not registered.
            WebTileChangeStateEventArgsDescriptionMetadata.Register(context);
            WebTileComponentEventArgsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"]="String:TileManager";
            metadata["__tagNameWC"]="String:igc-tile-manager";
            metadata["__skipModuleRegisterWebComponents"]="Boolean";
            metadata["__importTypesWebComponents"]="String:igniteui-webcomponents";
            // ResizeMode and DragMode are string unions for WebComponents and React. For example,
            // splitting the semicolon list shows that DragMode accepts None, TileHeader or Tile.
            metadata["ResizeMode"]="ExportedType:string:TileManagerResizeMode";
            metadata["ResizeMode@stringUnion"]="WebComponents;React";
            metadata["ResizeMode@names"]="None;Hover;Always";
            metadata["DragMode"]="ExportedType:string:TileManagerDragMode";
            metadata["DragMode@stringUnion"]="WebComponents;React";
            metadata["DragMode@names"]="None;TileHeader;Tile";
            // ColumnCount is the only numeric entry; MinColumnWidth, MinRowHeight and Gap are
            // declared as plain strings.
            metadata["ColumnCount"]="Number:double";
            metadata["MinColumnWidth"]="String";
            metadata["MinRowHeight"]="String";
            metadata["Gap"]="String";
            // The event entries match WebTile's key for key, including the handler and @args
            // types, so both descriptions expose the same tile events.
            metadata["TileFullscreenRef"]="EventRef:TileChangeStateEventHandler:tileFullscreen";
            metadata["TileFullscreenRef@args"]="TileChangeStateEventArgs";
            metadata["TileMaximizeRef"]="EventRef:TileChangeStateEventHandler:tileMaximize";
            metadata["TileMaximizeRef@args"]="TileChangeStateEventArgs";
            metadata["TileDragStartRef"]="EventRef:TileComponentEventHandler:tileDragStart";
            metadata["TileDragStartRef@args"]="TileComponentEventArgs";
            metadata["TileDragEndRef"]="EventRef:TileComponentEventHandler:tileDragEnd";
            metadata["TileDragEndRef@args"]="TileComponentEventArgs";
            metadata["TileDragCancelRef"]="EventRef:TileComponentEventHandler:tileDragCancel";
            metadata["TileDragCancelRef@args"]="TileComponentEventArgs";
            metadata["TileResizeStartRef"]="EventRef:TileComponentEventHandler:tileResizeStart";
            metadata["TileResizeStartRef@args"]="TileComponentEventArgs";
            metadata["TileResizeEndRef"]="EventRef:TileComponentEventHandler:tileResizeEnd";
            metadata["TileResizeEndRef@args"]="TileComponentEventArgs";
            metadata["TileResizeCancelRef"]="EventRef:TileComponentEventHandler:tileResizeCancel";
            metadata["TileResizeCancelRef@args"]="TileComponentEventArgs";
        }
        /// <summary>
        /// Registers type, constructor and metadata for WebTileManagerDescription with context.
        /// </summary>
        /// <param name="context">The context used to register type information.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // On the first call _metadata is null until EnsureMetadata runs, so it has to precede
            // context.Register.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebTileManager", delegate()
            {
                return new WebTileManagerDescription();
            }
            );
            
            context.Register("WebTileManager", _metadata);
        }
    }
}
