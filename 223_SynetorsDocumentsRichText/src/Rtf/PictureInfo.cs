/*
 * Collects what RTF gives about a picture: crop amounts, desired size, scale, format, link, node
 * and shape ids, extra shape properties, and image bytes kept as hex text until they are asked
 * for.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Documents.RichText.Rtf
{
    internal class PictureInfo
    {
        /// <summary>
        /// Created once and exposed only through a getter, so callers add entries to this list
        /// rather than replacing it.
        /// </summary>
        readonly List<ShapeProperty> _properties = new List<ShapeProperty>();

        /// <summary>
        /// Both scale values start at 100; every other value stays null or zero until it is set.
        /// </summary>
        public PictureInfo()
        {
            this.ScaleX = 100;
            this.ScaleY = 100;
        }

        public Int32? CropBottomHeight { get; set; }
        public Int32? CropLeftWidth { get; set; }
        public Int32? CropRightWidth { get; set; }
        public Int32? CropTopHeight { get; set; }
        public Int32? DesiredHeight { get; set; }
        public Int32? DesiredWidth { get; set; }
        public RichTextImageFormat? Format { get; set; }
        public String HexDataText { get; set; }
        public String Link { get; set; }
        public String NodeId { get; set; }
        public List<ShapeProperty> Properties
        {
            get { return _properties; }
        }
        public Int32 ScaleX { get; set; }
        public Int32 ScaleY { get; set; }
        public Int32 ShapeId { get; set; }

        /// <summary>
        /// Decodes HexDataText anew on each call; the bytes are not cached.
        /// </summary>
        public Byte[] GetHexData()
        {
            return RtfUtilities.DecodeHexEncodedBytes(this.HexDataText);
        }
    }
}
