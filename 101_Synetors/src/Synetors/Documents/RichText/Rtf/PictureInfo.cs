/*
 * Collects the picture details gathered while reading RTF: crop and desired sizes, scale factors,
 * format, linked source, shape properties and the picture bytes kept as hex text. The hex text
 * stays as read and is turned into bytes only when GetHexData is called.
 */
using System.Collections.Generic;

namespace Synetors.Documents.RichText.Rtf
{
    internal class PictureInfo
    {
        #region Private Members

        private readonly List<ShapeProperty> _properties = new List<ShapeProperty>();

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Both scale factors start at 100 rather than 0, so a picture whose scale is never set
        /// keeps 100.
        /// </summary>
        public PictureInfo()
        {
            this.ScaleX = this.ScaleY = 100;
        }

        #endregion // Constructor

        #region Public Properties

        public int? CropBottomHeight { get; set; }
        public int? CropLeftWidth { get; set; }
        public int? CropRightWidth { get; set; }
        public int? CropTopHeight { get; set; }
        public int? DesiredHeight { get; set; }
        public int? DesiredWidth { get; set; }

        public RichTextImageFormat? Format { get; set; }
        public string HexDataText { get; set; }
        public string Link { get; set; }

        public string NodeId { get; set; }

        /// <summary>
        /// Read-only reference to one list that lives as long as the object; callers add shape
        /// properties to it directly.
        /// </summary>
        public List<ShapeProperty> Properties
        {
            get { return _properties; }
        }

        public int ScaleX { get; set; }

        public int ScaleY { get; set; }

        public int ShapeId { get; set; }
        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Decodes HexDataText on every call, so each call returns a new decode of the current
        /// text.
        /// </summary>
        public byte[] GetHexData()
        {
            return RtfUtilities.DecodeHexEncodedBytes(this.HexDataText);
        }

        #endregion // Public Methods
    }
}
