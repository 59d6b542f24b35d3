using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls
{
    /// <summary>
    /// Class to hold the contents of the Image tile load image asynchronously event
    /// </summary>
    [DontObfuscate]
    public class TileImageCreatedEventArgs : EventArgs
    {
        /// <summary>
        /// The image data retrieved when processing the tile.
        /// </summary>
        public byte[] ImageData { get; internal set; }

        /// <summary>
        /// the zoom level/resolution of the tile image
        /// </summary>
        public int Z { get; internal set; }
        

        /// <summary>
        /// Tile X coordinate
        /// </summary>
        public int X { get; internal set; }
        
        /// <summary>
        /// Tile Y coordinate
        /// </summary>
        public int Y { get; internal set; }
        
        /// <summary>
        /// Url used to render the map image for this tile.
        /// </summary>
        public string Url { get; internal set; }
    }


    /// <summary>
    /// Class to hold the Heat Map tiles load image asynchronously event
    /// </summary>
    [DontObfuscate]
    public class HeatTileImageCreatedEventArgs : TileImageCreatedEventArgs
    {
        /// <summary>
        /// Minimum value for the heatmap tiles loaded. This is the min value for the entire heatmap.
        /// </summary>
        public double GlobalMinimumValue { get; internal set; }

        /// <summary>
        /// Maximum value for the heatmap tiles loaded. This is the max value for the entire heatmap.
        /// </summary>
        public double GlobalMaximumValue { get; internal set; }

        /// <summary>
        /// Longitude location of the maximum data value in the entire heatmap
        /// </summary>
        public double GlobalMaximumValueLongitude { get; internal set; }

        /// <summary>
        /// Latitude location of the maximum data value in the entire heatmap
        /// </summary>
        public double GlobalMaximumValueLatitude { get; internal set; }

        /// <summary>
        /// Longitude location of the minimum data value in the entire heatmap
        /// </summary>
        public double GlobalMinimumValueLongitude { get; internal set; }

        /// <summary>
        /// Latitude location of the minimum data value in the entire heatmap
        /// </summary>
        public double GlobalMinimumValueLatitude { get; internal set; }
    }

    /// <summary>
    /// Class to hold the contents of the Image tile load asynchronously event
    /// </summary>
    [DontObfuscate]
    public class TileImageZoomChangingEventArgs : EventArgs
    {
        /// <summary>
        /// the zoom level/resolution of the tile image
        /// </summary>
        public int Z { get; internal set; }


        /// <summary>
        /// Tile X coordinate
        /// </summary>
        public int X { get; internal set; }

        /// <summary>
        /// Tile Y coordinate
        /// </summary>
        public int Y { get; internal set; }
    }
}
