using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace Synetors.Documents.RichText.Serialization
{
    /// <summary>
    /// Detects an image format from its first bytes and reads the pixel size from that format's
    /// header. Multi-byte values are read with an explicit byte order, whatever the byte order of
    /// the machine.
    /// </summary>
    internal static class ImageDimensionsHelper
    {
        /// <summary>
        /// The byte arrays are keys compared by reference, so they can be reached only by
        /// iterating, never by lookup. Each GIF version, each TIFF byte order and each
        /// non-placeable WMF variant needs its own entry.
        /// </summary>
        private static readonly Dictionary<byte[], Tuple<RichTextImageFormat, Func<BinaryReader, Size?>>> ImageFormatDecoders = new Dictionary
            <byte[], Tuple<RichTextImageFormat, Func<BinaryReader, Size?>>>
            {
                {new byte[] {66, 77}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Bmp, GetBitmapDimensions)},
                {new byte[] {71, 73, 70, 56, 55, 97}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Gif, GetGifDimensions)},
                {new byte[] {71, 73, 70, 56, 57, 97}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Gif, GetGifDimensions)},
                {new byte[] {137, 80, 78, 71, 13, 10, 26, 10}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Png, GetPngDimensions)},
                {new byte[] {255, 216}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Jpeg, GetJfifDimensions)},
                {new byte[] {1, 0, 0, 0}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Emf, GetEmfDimensions)},
                {new byte[] {73, 73, 42, 0}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Tiff, r => GetTiffDimensions(r, true))},
                {new byte[] {77, 77, 0, 42}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Tiff, r => GetTiffDimensions(r, false))},
                {new byte[] {215, 205, 198, 154}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Wmf, GetWmfDimensions)},
                {new byte[] {1, 0, 9, 0, 0, 1}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Wmf, GetWmfNonPlaceableDimensions)},
                {new byte[] {1, 0, 9, 0, 0, 3}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Wmf, GetWmfNonPlaceableDimensions)},
                {new byte[] {2, 0, 9, 0, 0, 1}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Wmf, GetWmfNonPlaceableDimensions)},
                {new byte[] {2, 0, 9, 0, 0, 3}, Tuple.Create<RichTextImageFormat, Func<BinaryReader, Size?>>(RichTextImageFormat.Wmf, GetWmfNonPlaceableDimensions)},
            };

        /// <summary>
        /// Disposing the reader also closes the stream that was passed in.
        /// </summary>
        public static Size? GetDimensions(MemoryStream imageData)
        {
            using (var binaryReader = new BinaryReader(imageData))
                return GetDimensions(binaryReader);
        }

        /// <summary>
        /// The reader is left just after the matched signature, and each decoder reads on from that
        /// position.
        /// </summary>
        public static Size? GetDimensions(BinaryReader binaryReader)
        {
            var helper = GetHelper(binaryReader, ImageFormatDecoders);

            return helper != null
                ? helper.Item2(binaryReader)
                : null;
        }

        /// <summary>
        /// Reads one byte at a time. After byte i, it tests the signatures whose length is i + 1,
        /// so the shortest match wins and no byte past the signature is consumed. A stream that is
        /// too short, or a read that fails, gives default(T).
        /// </summary>
        private static T GetHelper<T>(BinaryReader binaryReader, Dictionary<byte[], T> map)
        {
            // Initially only inspect the first 8(ish) bytes. Attempt to retrieve things in the smallest amount of processing
            // Prefix Byte Array
            // BMP  - 66, 77                  (2)
            // EMF  - 1, 0, 0, 0              (4)
            // GIF  - 71, 73, 70, 56, 57, 97  (6)
            // JPEG - 255, 216                (2)
            // PNG  - 137, 80, 78, 71, 13, 10, 26, 10 (8)
            // TIFF - 73, 73, 42, 0 @assumed little-endian or 77, 77, 0, 42 @assumed big-endian images
            // WMF  - 215,205,198,154 @assumed placeable 
            // or   - 1, 0, 9, 0, 0, 1 || 1, 0, 9, 0, 0, 3 || 2, 0, 9, 0, 0, 1 || 2, 0, 9, 0, 0, 3 @assumed non-placeable
            try
            {
                // The buffer is sized to the longest signature, which is 8 bytes, so StartsWith
                // never indexes past its end.
                var maxPrefixLength = map.Keys.Max(x => x.Length);
                var data = new byte[maxPrefixLength];
                // The bound uses the whole stream length, not the bytes that remain, so a stream
                // that does not start at position 0 may run out of bytes. That throws, and the
                // catch turns it into default(T).
                for (var i = 0; i < maxPrefixLength && i < binaryReader.BaseStream.Length; i++)
                {
                    data[i] = binaryReader.ReadByte();
                    // Only the signatures that end at the byte just read are checked. For example,
                    // after 2 bytes that is BMP and JPEG.
                    foreach (var kvp in map.Where(p => p.Key.Length-1 == i)) // The read bytes should match 
                    {
                        if (kvp.Key.Length-1 > i)
                            continue; // Don't inspect buffers that are larger than we actually inspected - this shouldn't be the case with the above code, but incase we refactor above.

                        if (StartsWith(data, kvp.Key))
                            return kvp.Value;
                    }
                }
            }
            catch (Exception)
            {
            }

            return default(T);
        }

        public static RichTextImageFormat? GetImageFormat(Stream imageData)
        {
            using (var binaryReader = new BinaryReader(imageData))
                return GetImageFormat(binaryReader);
        }

        /// <summary>
        /// Same as GetDimensions but returns the format only, with no size decoding, and the reader
        /// is left just after the signature.
        /// </summary>
        public static RichTextImageFormat? GetImageFormat(BinaryReader binaryReader)
        {
            var helper = GetHelper(binaryReader, ImageFormatDecoders);

            return helper != null
                ? helper.Item1
                : (RichTextImageFormat?)null;
        }

        /// <summary>
        /// Called after the 2 signature bytes have been read. Skipping 16 more bytes puts the
        /// reader at byte 18, the width. Height can be negative in this header (top-down), and
        /// its magnitude is used.
        /// </summary>
        private static Size? GetBitmapDimensions(BinaryReader binaryReader)
        {
            // BMP files: http://en.wikipedia.org/wiki/BMP_file_format
            // Info Header Size is specifed as the first four bytes, BITMAPINFOHEADER is at position 14
            // Next 4 bytes are WIDTH (14+4) 
            // and HEIGHT (14+4+4) as signed integers
            // Header: http://msdn.microsoft.com/en-us/library/windows/desktop/dd183376(v=vs.85).aspx
            binaryReader.ReadBytes(16);
            var width = binaryReader.ReadInt32(isLittleEndian: true);
            var height = binaryReader.ReadInt32(isLittleEndian: true);
            return new Size(width, Math.Abs((double) height));
        }

        /// <summary>
        /// Called after the 4-byte record type has been read. The size is the bounds rectangle,
        /// right minus left and bottom minus top. The device and millimetre values are read only to
        /// move the reader forward.
        /// </summary>
        private static Size? GetEmfDimensions(BinaryReader binaryReader)
        {
            //http://wvware.sourceforge.net/caolan/enhmeta.html for notes on interpreting EMFs
            //General note on records: Emf Records are a sequence of 4-byte ints where the first 4-byte integer always refers to the record type. The second always refers to the record size
            // Skip the 4 byte record size value
            binaryReader.ReadBytes(4);

            var bounds_left = binaryReader.ReadInt32(true);
            var bounds_top = binaryReader.ReadInt32(true);
            var bounds_right = binaryReader.ReadInt32(true);
            var bounds_bottom = binaryReader.ReadInt32(true);

            // Skip the next 4 integers
            binaryReader.ReadInt32(true);
            binaryReader.ReadInt32(true);
            binaryReader.ReadInt32(true);
            binaryReader.ReadInt32(true);

            // Skip 8 floats
            binaryReader.ReadBytes(4);
            binaryReader.ReadBytes(4);
            binaryReader.ReadBytes(4);
            binaryReader.ReadBytes(4);
            binaryReader.ReadBytes(4);
            binaryReader.ReadBytes(4);
            binaryReader.ReadBytes(4);
            binaryReader.ReadBytes(4);

            var device_x = binaryReader.ReadInt32(true);
            var device_y = binaryReader.ReadInt32(true);
            var millimeters_x = binaryReader.ReadInt32(true);
            var millimeters_y = binaryReader.ReadInt32(true);

            // For example, bounds of 10,20 to 110,70 give a size of 100 by 50.
            return new Size(bounds_right - bounds_left, bounds_bottom - bounds_top);
        }

        /// <summary>
        /// Called after the 6 signature bytes, so the reader is already at the 16-bit little-endian
        /// width at 0006h.
        /// </summary>
        private static Size? GetGifDimensions(BinaryReader binaryReader)
        {
            /*
                0000h - "GIF87a" or "GIF89a" ("GIF" + 3x Version Number + ".")
                0006h - Logical Screen Width (16-bit value, screen width in pixels)
                0008h - Logical Screen Height (16-bit value, screen height in pixels)
             */
            var gifWidth = binaryReader.ReadInt16(true);
            var gifHeight = binaryReader.ReadInt16(true);

            return new Size((int) gifWidth, (int) gifHeight);
        }

        /// <summary>
        /// Called after the FF D8 signature. It walks the marker segments until a start-of-frame
        /// segment (FF C0 to FF CF, except C4, C8 and CC), and returns null when the next byte is not 0xFF.
        /// </summary>
        private static Size? GetJfifDimensions(BinaryReader binaryReader)
        {
            /*
                Offset   Name                 Size     Description
                ...     ...                 ...     unknown header data
                ...     embedded images     ...     unknown amount of embedded data in unknown format
                ...     JPEG FF C0          2       Start Of Frame (SOF) marker
                ...     JPEG length         2       length of the SOF section.
                ...     JPEG data precision 1       This must be 8. (Other values occur only in lossless and/or arithmetic coding schemes.)
                ...     JPEG height         2       The height of the image.
                ...     JPEG width          2       The width of the image.
             */

            while (binaryReader.ReadByte() == 0xff)
            {
                var frameType = binaryReader.ReadByte();
                // The segment length counts its own 2 bytes, which is why 2 is taken off before
                // skipping. For example, a length of 16 skips 14 bytes.
                var blockSize = binaryReader.ReadUInt16(isLittleEndian: false);

                if (frameType >= 0xc0 && frameType <= 0xcf && frameType != 0xc4 && frameType != 0xc8 && frameType != 0xcc) // Start of Frame Marker
                {
                    binaryReader.ReadByte(); // Data Precision, should be 8
                    // Image Size
                    var height = binaryReader.ReadInt16(isLittleEndian: false);
                    var width = binaryReader.ReadInt16(isLittleEndian: false);

                    return new Size(width, height);
                }
                // A JPEG without any start-of-frame marker falls through to the end of the stream
                // and the read fails there.
                binaryReader.ReadBytes(blockSize - 2);
            }

            return null;
        }

        /// <summary>
        /// Called after the 8 signature bytes. It skips the IHDR length and type, then reads
        /// big-endian width and height from bytes 16 to 23.
        /// </summary>
        private static Size? GetPngDimensions(BinaryReader binaryReader)
        {
            /*
                8-11 = file position 8: if both bytes are zero, IHDR block follows immediately 
                12-15 = the IHDR block type, should be 0x52444849, pretty much worthless, basically the same as us requiring the 0xFF byte at the beginning of the header.
                16-19 = Image Width (positive integer only)
                20-23 = Image Height (positive integer only)
            */
            binaryReader.ReadBytes(8); // Skip over the first 8 bytes

            var pngWidth = binaryReader.ReadInt32(isLittleEndian: false);
            var pngHeight = binaryReader.ReadInt32(isLittleEndian: false);

            return new Size(pngWidth, pngHeight);
        }

        /// <summary>
        /// Called after the 4-byte byte-order signature, so the first read is the offset of the
        /// first IFD. The IFDs are followed until both tag 256 (width) and tag 257 (length) are
        /// found.
        /// </summary>
        private static Size? GetTiffDimensions(BinaryReader binaryReader, bool isLittleEndian)
        {
            // http://www.fileformat.info/format/tiff/egff.htm
            // http://www.fileformat.info/format/tiff/corion.htm
            // http://partners.adobe.com/public/developer/en/tiff/TIFF6.pdf
            /* TIFF layout is;
                        Offset  Bytes  Type             Value
                        0 - 1      4    byteorder        always "MM\x00\x2A" or "II\x2A\x00"
                        4 - 7      4    ulong            offset to first IFD

                        IDFs look like
                        O - 1       2   ushort           number of fields 
                        2 - (2+12*n )   A   IDField[]   
            */
            uint? width = null, length = null;
            // The offsets already visited stop a loop of IFDs from running forever.
            var visitedOffsets = new HashSet<int>();

            do
            {
                // Read the 4 byte offset to the next IFD
                var offset = binaryReader.ReadInt32(isLittleEndian);
                // An offset of 0 ends the IFD chain. Reaching it without both tags gives null.
                if (offset == 0)
                    return null;

                // An IFD that has already been read would start the same chain over again
                if (!visitedOffsets.Add(offset))
                    return null;

                binaryReader.BaseStream.Position = offset;
                // After the last 12-byte entry, the reader sits on the next-IFD offset, which the
                // next pass of the loop reads.
                var fieldCount = binaryReader.ReadInt16(isLittleEndian);
                for (var i = 0; i < fieldCount; i++)
                {
                    //  Offset Description
                    //  -------------------
                    //  0       tag
                    //  2       type
                    //  4       count 
                    //  6       Value or Offset to the Value
                    // Each of those fields is 12 bytes

                    var tag = binaryReader.ReadInt16(isLittleEndian); // Tag
                    var type = binaryReader.ReadInt16(isLittleEndian); // Data Type for the value
                    var count = binaryReader.ReadInt32(isLittleEndian); // Value Count
                    var valueOffset = binaryReader.ReadInt32(isLittleEndian); // Value


                    // Type can be 1 - Byte, 2 - ASCII, 3 - Word, 4 - DWord, 5 - Rational
                    // Count will be 1 for the types we care about. 
                    // If the count is 1 go get the valueOffset
                    if (tag == 256)
                    {
                        // Image Width
                        width = GetTiffValue(binaryReader, isLittleEndian, type, count, valueOffset);
                    }
                    else if (tag == 257)
                    {
                        // Image Length
                        length = GetTiffValue(binaryReader, isLittleEndian, type, count, valueOffset);
                    }
                }
            } while (!width.HasValue || !length.HasValue);

            return new Size(width.Value, length.Value);
        }

        /// <summary>
        /// A single value is stored inside the 4-byte value field. A SHORT in big-endian order is
        /// in the high half, so a field of 0x01000000 gives 256. Any other value is read at
        /// valueOffset, and the position is restored afterwards so the walk over IFD entries can
        /// continue.
        /// </summary>
        private static uint GetTiffValue(BinaryReader binaryReader, bool isLittleEndian, short type, int valueCount, int valueOffset)
        {
            if (valueCount == 1)
            {
                if (type == 3 && !isLittleEndian)
                    return (uint) valueOffset >> 16; // For Word data types we need to reverse them.

                return (uint) valueOffset;
            }

            var tempOffset = binaryReader.BaseStream.Position;
            try
            {
                binaryReader.BaseStream.Position = valueOffset;
                if (type == 3) // Short format
                    return binaryReader.ReadUInt16(isLittleEndian);
                if (type == 4) // Long format
                    return binaryReader.ReadUInt32(isLittleEndian);
            }
            finally
            {
                binaryReader.BaseStream.Position = tempOffset;
            }
            // Types other than 3 or 4 that have more than one value give 0.
            return 0; // Not supported
        }

        /// <summary>
        /// Called after the 4 placeable-header key bytes. It skips the 2-byte handle and reads the
        /// 16-bit bounding box. The size is in metafile units.
        /// </summary>
        private static Size? GetWmfDimensions(BinaryReader binaryReader)
        {
            binaryReader.ReadBytes(2);
            // Extract the values
            var liLeft = binaryReader.ReadInt16(isLittleEndian: true);
            var liTop = binaryReader.ReadInt16(isLittleEndian: true);
            var liRight = binaryReader.ReadInt16(isLittleEndian: true);
            var liBottom = binaryReader.ReadInt16(isLittleEndian: true);

            return new Size(liRight - liLeft, liBottom - liTop);
        }

        /// <summary>
        /// Non-placeable WMF is recognised as a format but always gives a null size.
        /// </summary>
        private static Size? GetWmfNonPlaceableDimensions(BinaryReader binaryReader)
        {
            // WMV format is very complicated, for non-placeable we actually mimic the initial six bytes and then all bets are off.
            //http://wvware.sourceforge.net/caolan/ora-wmf.html
            return null; // Don't load wmf without the placable header
        }

        /// <summary>
        /// A value is reversed only when the byte order of the file differs from the byte order of
        /// this machine.
        /// </summary>
        private static short ReadInt16(this BinaryReader binaryReader, bool isLittleEndian)
        {
            return (isLittleEndian == BitConverter.IsLittleEndian) 
                ? binaryReader.ReadInt16()
                : binaryReader.ReadInt16Reverse();
        }

        private static short ReadInt16Reverse(this BinaryReader binaryReader)
        {
            var data = new byte[2];
            for (var i = 0; i < 2; i++)
                data[1-i] = binaryReader.ReadByte();
            return BitConverter.ToInt16(data, 0);
        }

        private static int ReadInt32(this BinaryReader binaryReader, bool isLittleEndian)
        {
            return (isLittleEndian == BitConverter.IsLittleEndian)
                ? binaryReader.ReadInt32()
                : binaryReader.ReadInt32Reverse();
        }

        private static int ReadInt32Reverse(this BinaryReader binaryReader)
        {
            var data = new byte[4];
            for (var i = 0; i < 4; i++)
                data[3 - i] = binaryReader.ReadByte();
            return BitConverter.ToInt32(data, 0);
        }

        private static ushort ReadUInt16(this BinaryReader binaryReader, bool isLittleEndian)
        {
            return (isLittleEndian == BitConverter.IsLittleEndian)
                ? binaryReader.ReadUInt16()
                : binaryReader.ReadUInt16Reverse();
        }

        private static ushort ReadUInt16Reverse(this BinaryReader binaryReader)
        {
            var data = new byte[2];
            for (var i = 0; i < 2; i++)
                data[1 - i] = binaryReader.ReadByte();
            return BitConverter.ToUInt16(data, 0);
        }

        private static uint ReadUInt32(this BinaryReader binaryReader, bool isLittleEndian)
        {
            return (isLittleEndian == BitConverter.IsLittleEndian)
                ? binaryReader.ReadUInt32()
                : binaryReader.ReadUInt32Reverse();
        }

        private static uint ReadUInt32Reverse(this BinaryReader binaryReader)
        {
            var data = new byte[4];
            for (var i = 0; i < 4; i++)
                data[3 - i] = binaryReader.ReadByte();
            return BitConverter.ToUInt32(data, 0);
        }

        /// <summary>
        /// Expects source to be at least as long as comparison. The buffer in GetHelper is sized to
        /// meet this.
        /// </summary>
        private static bool StartsWith(this byte[] source, byte[] comparison)
        {
            for (var index = 0; index < comparison.Length; index++)
            {
                if (source[index] != comparison[index])
                    return false;
            }
            return true;
        }
    }

    #region ListTemplateWrapper class

    internal class ListTemplateWrapper
    {
        public int AbstractNumId;
        public readonly ListTemplate ListTemplate;
        public string NumStyleLink;
        public string StyleLink;

        public ListTemplateWrapper(ListTemplate listTemplate)
        {
            ListTemplate = listTemplate;
        }
    }

    #endregion ListTemplateWrapper class

    #region ListWrapper class

    internal class ListWrapper
    {
        public readonly RichTextList List;
        public ListTemplateWrapper ListTemplateWrapper;

        public int NumId;

        /// <summary>
        /// A null rootNode (loading) leaves ListTemplateWrapper null, so that it can be set later.
        /// </summary>
        private ListWrapper(RichTextList list, DocumentRootNode rootNode,
                            ListTemplate listStyleListTemplate, Dictionary<ListTemplate, ListTemplateWrapper> sharedTemplateWrappers)
        {
            this.List = list;

            if (rootNode != null)
                this.ListTemplateWrapper = this.GetListTemplateResolved(rootNode, listStyleListTemplate, sharedTemplateWrappers);
        }

        public static ListWrapper CreateForLoading(RichTextList list)
        {
            return new ListWrapper(list, rootNode: null, listStyleListTemplate: null, sharedTemplateWrappers: null);
        }

        public static ListWrapper CreateForSaving(RichTextList list, DocumentRootNode rootNode,
                                                    ListTemplate listStyleListTemplate = null, Dictionary<ListTemplate, ListTemplateWrapper> sharedTemplateWrappers = null)
        {
            return new ListWrapper(list, rootNode, listStyleListTemplate, sharedTemplateWrappers);
        }

        /// <summary>
        /// The order of precedence is: the list's own template (its shared wrapper is reused when
        /// one exists), then the template passed in for the list style, then a numStyleLink to the
        /// style, and otherwise an empty template.
        /// </summary>
        private ListTemplateWrapper GetListTemplateResolved(DocumentRootNode rootNode, ListTemplate listStyleListTemplate, Dictionary<ListTemplate, ListTemplateWrapper> sharedTemplateWrappers)
        {
            ListTemplateWrapper listTemplateWrapper;

            // A specified listTemplate overrides all others
            if (this.List.Template != null)
                return sharedTemplateWrappers != null && sharedTemplateWrappers.TryGetValue(this.List.Template, out listTemplateWrapper)
                    ? listTemplateWrapper
                    : new ListTemplateWrapper(this.List.Template);

            if (this.List.ListStyleId == null)
                return new ListTemplateWrapper(new ListTemplate()); // No list style or list template is perfectly valid for a list

            // The id must be a key in rootNode.Styles. A style that is not a ListStyle gives an
            // empty template.
            var listStyle = rootNode.Styles[this.List.ListStyleId] as ListStyle;

            if (listStyle == null)
                return new ListTemplateWrapper(new ListTemplate());

            // If we've been told the custom list template this list will ultimately have then that's the one to use - always favor custom templates
            if (listStyleListTemplate != null)
                return new ListTemplateWrapper(listStyleListTemplate) { StyleLink = this.List.ListStyleId };

            // If no list template then we can use a default one and just list the numStyleLink
            return listStyle.Template == null
                ? new ListTemplateWrapper(new ListTemplate()) // Did a list style not specify a list template? - unfortunate, but valid
                : new ListTemplateWrapper(new ListTemplate()) { NumStyleLink = this.List.ListStyleId };
        }
    }

    #endregion ListWrapper class
}
