/*
 * Describes the event arguments sent when a dashboard tile's content changes. It carries one
 * string, ContentJson, under the client name contentJson, and Type returns the name its metadata
 * class registers a factory under.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileChangingContentEventArgsDescription : Description
    {
        private string _contentJson;
        public virtual string Type
        {
            get
            {
                return "DashboardTileChangingContentEventArgs";
            }
        }
        public DashboardTileChangingContentEventArgsDescription()
        {
        }
        [System.Runtime.CompilerServices.ClientName("contentJson")]
        public string ContentJson
        {
            get
            {
                return this._contentJson;
            }
            set
            {
                this._contentJson = value;
                // The key passed to MarkDirty is the same string as the metadata key
                // "ContentJson", so both must be renamed together.
                this.MarkDirty("ContentJson");
            }
        }
    }
}
