/*
 * Describes the payload of tile drag and resize events. Unlike the state-change args, Detail holds
 * a WebTileDescription directly rather than a separate detail object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="", MarshalByValueAlias="TileComponentEventArgs")]
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebTileComponentEventArgsDescription : Description
    {

        /// <summary>
        /// Has no reader in this class; it matches the "__marshalByValue" key in the metadata
        /// table.
        /// </summary>
        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "TileComponentEventArgs";
        public virtual string Type
        {
            get
            {
               return "WebTileComponentEventArgs";
            }
        }
        public WebTileComponentEventArgsDescription() { }
        [ClientName("detail")]
        public WebTileDescription Detail
        {
            get
            {
               return this._detail;
            }
            
            set
            {
                this._detail = value;
                // The C# name "Detail" is passed, not the client name.
                this.MarkDirty("Detail");
            }
        }

        private WebTileDescription _detail;
    }
}
