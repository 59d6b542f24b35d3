/*
 * Describes the detail object of a tile state-change event: the affected tile as a
 * WebTileDescription and a boolean State. Each setter stores the value and then passes the C#
 * property name to MarkDirty.
 */
using System;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="", MarshalByValueAlias="TileChangeStateEventArgsDetail")]
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebTileChangeStateEventArgsDetailDescription : Description
    {

        /// <summary>
        /// Not read anywhere in this class; the matching "__marshalByValue" key sits in the
        /// metadata table.
        /// </summary>
        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "TileChangeStateEventArgsDetail";
        public virtual string Type
        {
            get
            {
               return "WebTileChangeStateEventArgsDetail";
            }
        }
        public WebTileChangeStateEventArgsDetailDescription() { }
        [ClientName("tile")]
        public WebTileDescription Tile
        {
            get
            {
               return this._tile;
            }
            
            set
            {
                this._tile = value;
                this.MarkDirty("Tile");
            }
        }

        private WebTileDescription _tile;
        [ClientName("state")]
        public bool State
        {
            get
            {
               return this._state;
            }
            
            set
            {
                this._state = value;
                this.MarkDirty("State");
            }
        }

        /// <summary>
        /// A bool field defaults to false, so reading State cannot tell an unset value from an
        /// explicit false.
        /// </summary>
        private bool _state;
    }
}
