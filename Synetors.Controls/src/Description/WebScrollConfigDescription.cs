/*
 * Holds two numeric scroll settings, an edge threshold and a scroll speed, and reports each change
 * by property name to the inherited MarkDirty.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class WebScrollConfigDescription : Description
    {
        /// <summary>
        /// No range is checked, so zero, negative values and NaN are all stored as given.
        /// </summary>
        private double _edgeThreshold;
        private double _scrollSpeed;

        /// <summary>
        /// Must match "WebScrollConfig", the name WebScrollConfigDescriptionMetadata registers this
        /// class under.
        /// </summary>
        virtual public string Type
        {
            get
            {
                return "WebScrollConfig";
            }
        }

        /// <summary>
        /// Gets or sets the edge threshold.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("edgeThreshold")]
        public double EdgeThreshold
        {
            get
            {
                return this._edgeThreshold;
            }
            set
            {
                this._edgeThreshold = value;
                MarkDirty("EdgeThreshold");
            }
        }

        /// <summary>
        /// Gets or sets the scroll speed.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("scrollSpeed")]
        public double ScrollSpeed
        {
            get
            {
                return this._scrollSpeed;
            }
            set
            {
                this._scrollSpeed = value;
                // Called on every assignment, even when the speed is unchanged.
                MarkDirty("ScrollSpeed");
            }
        }
    }
}
