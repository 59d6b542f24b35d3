/*
 * Holds a shape read from RTF: its id, format, link, extra properties, an optional nested picture,
 * and image bytes kept as hex text.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Documents.RichText.Rtf
{
    internal class ShapeInfo
    {
        readonly List<ShapeProperty> _properties = new List<ShapeProperty>();

        public RichTextImageFormat? Format { get; set; }
        public String HexDataText { get; set; }
        public String Link { get; set; }
        public PictureInfo PictureInfo { get; set; }
        public List<ShapeProperty> Properties
        {
            get { return _properties; }
        }
        public Int32 ShapeId { get; set; }

        /// <summary>
        /// Each call decodes HexDataText again; nothing is cached.
        /// </summary>
        public byte[] GetHexData()
        {
            return RtfUtilities.DecodeHexEncodedBytes(this.HexDataText);
        }
    }
}
