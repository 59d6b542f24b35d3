/*
 * Registers metadata and a factory for the WebTile description, along with the two event argument
 * types its events carry. The table lists grid placement numbers, boolean flags and eight event
 * references. EnsureMetadata builds it once into a shared static dictionary, marks it on the
 * context and then registers both args metadata classes. Those classes reach back to this one
 * through their Detail chains, so the marking order is what keeps the registration from looping.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="igc-tile")]
    /// Represents a tile in the [[TileManager]].
    /// </summary>
    public class WebTileDescriptionMetadata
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
            // Marked first because both args registrations below come back to
            // WebTileDescriptionMetadata.Register. On that nested visit, EnsureMetadata stops at
            // the HasMetadata check, assuming the context then reports the table.
            context.MarkSeen(_metadata);
            WebTileChangeStateEventArgsDescriptionMetadata.Register(context);
            WebTileComponentEventArgsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"]="String:Tile";
            metadata["__tagNameWC"]="String:igc-tile";
            metadata["__skipModuleRegisterWebComponents"]="Boolean";
            metadata["__importTypesWebComponents"]="String:igniteui-webcomponents";
            // Span and start values are all typed "Number:double", as is Position below.
            metadata["ColSpan"]="Number:double";
            metadata["RowSpan"]="Number:double";
            metadata["ColStart"]="Number:double";
            metadata["RowStart"]="Number:double";
            metadata["Maximized"]="Boolean";
            metadata["DisableResize"]="Boolean";
            metadata["DisableFullscreen"]="Boolean";
            metadata["DisableMaximize"]="Boolean";
            metadata["Position"]="Number:double";
            // Each event entry reads "EventRef:handler type:client event name", and its "@args"
            // companion names the argument type. Here, fullscreen and maximize use the
            // state-change args.
            metadata["TileFullscreenRef"]="EventRef:TileChangeStateEventHandler:tileFullscreen";
            metadata["TileFullscreenRef@args"]="TileChangeStateEventArgs";
            metadata["TileMaximizeRef"]="EventRef:TileChangeStateEventHandler:tileMaximize";
            metadata["TileMaximizeRef@args"]="TileChangeStateEventArgs";
            // The six drag and resize events, from start to cancel, all use
            // TileComponentEventHandler with TileComponentEventArgs.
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
        /// Registers type, constructor and metadata for WebTileDescription with context.
        /// </summary>
        /// <param name="context">The context used to register type information.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // The factory builds a new WebTileDescription each time the context invokes it under
            // the "WebTile" key.
            context.RegisterDescriptionConstructor("WebTile", delegate()
            {
                return new WebTileDescription();
            }
            );
            
            context.Register("WebTile", _metadata);
        }
    }
}
