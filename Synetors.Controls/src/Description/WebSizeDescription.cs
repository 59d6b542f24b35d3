namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Defines a descriptive object for 'WebSize'.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSizeDescription : Description
    {
        private double _width;
        private double _height;

        public virtual string Type => "WebSize";
    
        public WebSizeDescription()
        {
        }

        /// <summary>
        /// Gets/sets the width of the element measured in pixels.
        /// </summary>

        [ClientName("width")]
        public double Width
        {
            get
            {
                return this._width;
            }
            set
            {
                this._width = value;
                // Every assignment marks the property dirty, even when the new value equals the
                // old one.
                MarkDirty(nameof(Width));
            }
        }

        /// <summary>
        /// Gets/sets the height of the element measured in pixels.
        /// </summary>

        [ClientName("height")]
        public double Height
        {
            get
            {
                return this._height;
            }
            set
            {
                this._height = value;
                MarkDirty(nameof(Height));
            }
        }
    }
}
