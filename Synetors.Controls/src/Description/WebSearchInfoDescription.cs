/*
 * Extends the base search-info description with a reference string for a match cache and the index
 * of the active match. Each change is reported to MarkDirty by property name.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class WebSearchInfoDescription : WebBaseSearchInfoDescription
    {
        /// <summary>
        /// Holds a string reference, not the cache itself; its metadata entry marks it as a data
        /// reference.
        /// </summary>
        private string _matchInfoCacheRef;
        /// <summary>
        /// A double, so index 2 is stored as 2.0; it is not checked against the number of matches.
        /// </summary>
        private double _activeMatchIndex;

        public override string Type
        {
            get
            {
                return "WebSearchInfo";
            }
        }

        /// <summary>
        /// Gets or sets the match info cache ref.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("matchInfoCacheRef")]
        public string MatchInfoCacheRef
        {
            get
            {
                return this._matchInfoCacheRef;
            }
            set
            {
                this._matchInfoCacheRef = value;
                MarkDirty("MatchInfoCacheRef");
            }
        }

        /// <summary>
        /// Gets or sets the active match index.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("activeMatchIndex")]
        public double ActiveMatchIndex
        {
            get
            {
                return this._activeMatchIndex;
            }
            set
            {
                this._activeMatchIndex = value;
                MarkDirty("ActiveMatchIndex");
            }
        }
    }
}
