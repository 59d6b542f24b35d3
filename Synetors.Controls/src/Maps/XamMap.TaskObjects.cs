using System;
using System.Windows;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// A tile's position in a pyramid where level Z divides the unit square into 2^Z by 2^Z tiles.
    /// </summary>
    internal class Tile
    {
        /// <summary>
        /// The X position index of the tile.
        /// </summary>
        public int X;

        /// <summary>
        /// The Y position index of the tile.
        /// </summary>
        public int Y;

        /// <summary>
        /// The level of the tile within the pyramid structure od tiles.
        /// </summary>
        public int Z;

        /// <summary>
        /// Gets the bounding rectangle of the tile.
        /// </summary>
        public Rect Rect
        {
            get
            {
                // The side is 2^-Z of the unit square and is recomputed on every access. For
                // example, Z=2, X=1, Y=3 gives Rect(0.25, 0.75, 0.25, 0.25), and Z=0 covers the
                // whole square.
                double actualWidth = Math.Pow(2, -this.Z);
                double actualHeight = Math.Pow(2, -this.Z);
                return new Rect(this.X * actualWidth, this.Y * actualHeight, actualWidth, actualHeight);
            }
        }

        public int PositionX;

        public System.Windows.Controls.Image Image;

        public System.Windows.Controls.Image GhostImage;

        public System.DateTime FadeStart;

        /// <summary>
        /// Gets a value indicating whether this instance is a alternate download tile.
        /// </summary>
        public bool IsAlternateDownload { get; internal set; }

        /// <summary>
        /// Gets the alternate download URI.
        /// </summary>
        public Uri AlternateDownloadUri { get; internal set; }
    }
}
