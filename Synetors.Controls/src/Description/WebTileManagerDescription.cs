using System;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="igc-tile-manager")]
    /// Represents Tile Manager component, displaying tiles in grid layout and provides drag and resize support.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebTileManagerDescription : Description
    {

        /// <summary>
        /// The metadata class registers the factory under this key. Renaming it on one side alone
        /// breaks the lookup.
        /// </summary>
        public virtual string Type
        {
            get
            {
               return "WebTileManager";
            }
        }
        /// <summary>
        /// Represents Tile Manager component, displaying tiles in grid layout and provides drag and resize support.
        /// </summary>
        public WebTileManagerDescription() { }
        /// <summary>
        /// Defines the resize mode for the tiles within the Tile Manager.
        /// Default value is `Hover`.
        /// </summary>
        [ClientName("resizeMode")]
        public string ResizeMode
        {
            get
            {
               return this._resizeMode;
            }
            
            // Every setter stores the value unchecked and calls MarkDirty, even when the value is
            // unchanged. The listed resize modes are None, Hover and Always.
            set
            {
                this._resizeMode = value;
                this.MarkDirty("ResizeMode");
            }
        }

        private string _resizeMode;
        /// <summary>
        /// Defines the drag mode for the tiles within the Tile Manager.
        /// Default value is `TileHeader`.
        /// </summary>
        [ClientName("dragMode")]
        public string DragMode
        {
            get
            {
               return this._dragMode;
            }
            
            // The listed drag modes are None, TileHeader and Tile. Nothing here rejects other
            // strings.
            set
            {
                this._dragMode = value;
                this.MarkDirty("DragMode");
            }
        }

        private string _dragMode;
        /// <summary>
        /// Defines the number of columns for the tile manager grid.
        /// By default columnCount is auto calculated based on the minColumnWidth and MinRowHeight
        /// properties which are defaulted to 200px and 100px respectively.
        /// Requires a number >= 1.
        /// Default value is `0`.
        /// </summary>
        [ClientName("columnCount")]
        public double ColumnCount
        {
            get
            {
               return this._columnCount;
            }
            
            // Values below 1 pass through unchanged. The field's default of 0 is the documented
            // default, under which the column count is calculated automatically.
            set
            {
                this._columnCount = value;
                this.MarkDirty("ColumnCount");
            }
        }

        private double _columnCount;
        /// <summary>
        /// The minimum width for each column in the tile manager with relevance to its gap value.
        /// </summary>
        [ClientName("minColumnWidth")]
        public string MinColumnWidth
        {
            get
            {
               return this._minColumnWidth;
            }
            
            // Kept as a string so a length with units, such as `200px`, passes through unparsed.
            // MinRowHeight and Gap work the same way.
            set
            {
                this._minColumnWidth = value;
                this.MarkDirty("MinColumnWidth");
            }
        }

        private string _minColumnWidth;
        /// <summary>
        /// The minimum row height for each row in the tile manager with relevance to its gap value.
        /// </summary>
        [ClientName("minRowHeight")]
        public string MinRowHeight
        {
            get
            {
               return this._minRowHeight;
            }
            
            set
            {
                this._minRowHeight = value;
                this.MarkDirty("MinRowHeight");
            }
        }

        private string _minRowHeight;
        /// <summary>
        /// Defines the gap between the tiles.
        /// </summary>
        [ClientName("gap")]
        public string Gap
        {
            get
            {
               return this._gap;
            }
            
            set
            {
                this._gap = value;
                this.MarkDirty("Gap");
            }
        }

        private string _gap;
        /// <summary>
        /// Emmitted when the fullscreen state of a tile changes
        /// </summary>
        [NativeProperty]
        [ClientName("tileFullscreenRef")]
        public string TileFullscreenRef
        {
            get
            {
               return this._tileFullscreen;
            }
            
            // Holds a reference name for a handler, not a delegate. The metadata maps it to the
            // client event tileFullscreen with TileChangeStateEventArgs.
            set
            {
                this._tileFullscreen = value;
                this.MarkDirty("TileFullscreenRef");
            }
        }

        /// <summary>
        /// The backing fields drop the Ref suffix, but MarkDirty always uses the property name,
        /// because that is the metadata key.
        /// </summary>
        private string _tileFullscreen;
        /// <summary>
        /// Emmitted when the maximized state of a tile changes
        /// </summary>
        [NativeProperty]
        [ClientName("tileMaximizeRef")]
        public string TileMaximizeRef
        {
            get
            {
               return this._tileMaximize;
            }
            
            // Maximize shares the change-state args, whose detail carries both the tile and a
            // boolean state.
            set
            {
                this._tileMaximize = value;
                this.MarkDirty("TileMaximizeRef");
            }
        }

        private string _tileMaximize;
        /// <summary>
        /// Emitted when a tile is dragged
        /// </summary>
        [NativeProperty]
        [ClientName("tileDragStartRef")]
        public string TileDragStartRef
        {
            get
            {
               return this._tileDragStart;
            }
            
            // The drag start, end and cancel references use TileComponentEventArgs, whose Detail
            // is the tile itself.
            set
            {
                this._tileDragStart = value;
                this.MarkDirty("TileDragStartRef");
            }
        }

        private string _tileDragStart;
        /// <summary>
        /// Emitted when a tile is dragged
        /// </summary>
        [NativeProperty]
        [ClientName("tileDragEndRef")]
        public string TileDragEndRef
        {
            get
            {
               return this._tileDragEnd;
            }
            
            set
            {
                this._tileDragEnd = value;
                this.MarkDirty("TileDragEndRef");
            }
        }

        private string _tileDragEnd;
        /// <summary>
        /// Emitted when a tile is dragged and last moved position is invalid
        /// </summary>
        [NativeProperty]
        [ClientName("tileDragCancelRef")]
        public string TileDragCancelRef
        {
            get
            {
               return this._tileDragCancel;
            }
            
            set
            {
                this._tileDragCancel = value;
                this.MarkDirty("TileDragCancelRef");
            }
        }

        private string _tileDragCancel;
        /// <summary>
        /// Emitted when a tile is resized
        /// </summary>
        [NativeProperty]
        [ClientName("tileResizeStartRef")]
        public string TileResizeStartRef
        {
            get
            {
               return this._tileResizeStart;
            }
            
            // The resize start, end and cancel references also use TileComponentEventArgs,
            // matching the tile's metadata entries.
            set
            {
                this._tileResizeStart = value;
                this.MarkDirty("TileResizeStartRef");
            }
        }

        private string _tileResizeStart;
        /// <summary>
        /// Emitted when a tile is resized
        /// </summary>
        [NativeProperty]
        [ClientName("tileResizeEndRef")]
        public string TileResizeEndRef
        {
            get
            {
               return this._tileResizeEnd;
            }
            
            set
            {
                this._tileResizeEnd = value;
                this.MarkDirty("TileResizeEndRef");
            }
        }

        private string _tileResizeEnd;
        /// <summary>
        /// Emitted when a tile is resized and last moved position is invalid
        /// </summary>
        [NativeProperty]
        [ClientName("tileResizeCancelRef")]
        public string TileResizeCancelRef
        {
            get
            {
               return this._tileResizeCancel;
            }
            
            set
            {
                this._tileResizeCancel = value;
                this.MarkDirty("TileResizeCancelRef");
            }
        }

        private string _tileResizeCancel;
    }
}
