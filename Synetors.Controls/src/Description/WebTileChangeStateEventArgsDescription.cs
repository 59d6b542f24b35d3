/*
 * Describes the payload of a tile state-change event. It is a Description with one property,
 * Detail, which nests a WebTileChangeStateEventArgsDetailDescription carrying the tile and its
 * state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="", MarshalByValueAlias="TileChangeStateEventArgs")]
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebTileChangeStateEventArgsDescription : Description
    {

        /// <summary>
        /// Static flag with no reader in this class; the metadata table carries a matching
        /// "__marshalByValue" entry.
        /// </summary>
        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "TileChangeStateEventArgs";
        public virtual string Type
        {
            get
            {
               return "WebTileChangeStateEventArgs";
            }
        }
        public WebTileChangeStateEventArgsDescription() { }
        [ClientName("detail")]
        public WebTileChangeStateEventArgsDetailDescription Detail
        {
            get
            {
               return this._detail;
            }
            
            set
            {
                this._detail = value;
                // MarkDirty gets the C# name "Detail", not the client name "detail".
                this.MarkDirty("Detail");
            }
        }

        private WebTileChangeStateEventArgsDetailDescription _detail;
    }
}
