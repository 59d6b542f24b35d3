/*
 * Parses a shape stream and an optional companion XBase attribute stream into map rows. ReadHeader
 * must be called first on both readers: it checks the shape file code, keeps the shape type and
 * bounds and, when an attribute reader is given, reads the field descriptors that ReadShape later
 * uses to slice each attribute record. ReadShape is then called once per record. It dispatches on
 * the record's own shape type to a geometry reader, then consumes one attribute record so the two
 * streams advance in step. The Z readers reuse the 2D readers and then read past the Z and M
 * blocks; corrupt input, unhandled shape types and unconverted field kinds surface as exceptions.
 */
using System;
using System.Windows;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// This class contains constants and structures related to Shapefiles and the XBase Dbf format, as well as utilities to read one from a stream
    /// </summary>
    /// <remarks>
    /// Shapefile Specification: http://www.esri.com/library/whitepapers/pdfs/shapefile.pdf
    /// </remarks>
    internal static class ShapeFileUtil
    {
        /// <summary>
        /// Maps the one-letter type code of an XBase field descriptor to its enum value; the static
        /// constructor fills it, and a letter absent from it makes the lookup in ReadHeader throw
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<char, XBaseDataType> dbfBaseDataTypes = new Dictionary<char, XBaseDataType>();

        /// <summary>
        /// Field kinds an attribute file may declare; ReadShape converts only Number,
        /// FloatingPoint, Character, Date, Logical and Integer and throws on the rest.
        /// </summary>
        public enum XBaseDataType
        {
            Character	= 0,
            Number	= 1,		// N
            Logical	= 2,		// L
            Date	= 3,		// D
            Memo	= 4,		// M
            FloatingPoint = 5,	// F
            Binary	= 6,		// B
            General	= 7,		// G
            Picture	= 8,		// P
            Currency= 9,		// Y
            DateTime= 10,		// T
            Integer	= 11,		// I
            VariField=12,		// V
            Variant	= 13,		// X
            Timestamp=14,		// @
            Double	= 15,		// O
            AutoIncrement=16	// +
        }

        /// <summary>
        /// One field descriptor from the attribute header; Length is the byte width of the field in
        /// every record, which ReadShape uses to read fixed-width values in descriptor order.
        /// </summary>
        public class XBaseField
        {
            public string Name;
            public XBaseDataType Type;
            public byte Length;
        }

        /// <summary>
        /// Result of ReadHeader, passed back into each ReadShape call; its field list stays empty
        /// when no attribute reader was supplied, and ReadHeader sets Bounds but not XYMin or
        /// XYMax.
        /// </summary>
        public class Header
        {
            public ShapefileRow.RowType ShapeType { get; set; }
            public Rect Bounds { get; set; }
            public Point XYMin { get; set; }
            public Point XYMax { get; set; }
            public List<XBaseField> dbfBaseFields = new List<XBaseField>();
        }

        /// <summary>
        /// Runs before the class is first used, so the letter table is complete before any header
        /// is parsed.
        /// </summary>
        static ShapeFileUtil()
        {
            dbfBaseDataTypes['C'] = XBaseDataType.Character;
            dbfBaseDataTypes['N'] = XBaseDataType.Number;
            dbfBaseDataTypes['L'] = XBaseDataType.Logical;
            dbfBaseDataTypes['D'] = XBaseDataType.Date;
            dbfBaseDataTypes['M'] = XBaseDataType.Memo;
            dbfBaseDataTypes['F'] = XBaseDataType.FloatingPoint;
            dbfBaseDataTypes['B'] = XBaseDataType.Binary;
            dbfBaseDataTypes['G'] = XBaseDataType.General;
            dbfBaseDataTypes['P'] = XBaseDataType.Picture;
            dbfBaseDataTypes['Y'] = XBaseDataType.Currency;
            dbfBaseDataTypes['T'] = XBaseDataType.DateTime;
            dbfBaseDataTypes['I'] = XBaseDataType.Integer;
            dbfBaseDataTypes['V'] = XBaseDataType.VariField;
            dbfBaseDataTypes['X'] = XBaseDataType.Variant;
            dbfBaseDataTypes['@'] = XBaseDataType.Timestamp;
            dbfBaseDataTypes['O'] = XBaseDataType.Double;
            dbfBaseDataTypes['+'] = XBaseDataType.AutoIncrement;
        }

        #region Reader code

        /// <summary>
        /// Reads the 100-byte shape header and, if present, the attribute header up to its
        /// descriptor terminator, leaving each reader at its first record.
        /// </summary>
        public static Header ReadHeader(BinaryReader shpReader, BinaryReader dbfReader)
        {
            Header h = new Header();

            // The file code is stored big-endian while BinaryReader reads little-endian, so it
            // goes through swap; any value but 9994 is rejected before anything else is read.
            int fileCode = swap(shpReader.ReadInt32());
            if (fileCode != 9994)
            {
                throw new Exception(SR.GetString("Exception_CorruptShapefileIncorrectFileCode"));
            }
            shpReader.ReadInt32(); // 0
            shpReader.ReadInt32(); // 0
            shpReader.ReadInt32(); // 0
            shpReader.ReadInt32(); // 0
            shpReader.ReadInt32(); // 0
            int fileLength = swap(shpReader.ReadInt32());
            int version = shpReader.ReadInt32(); //1000

            // The header's shape type is kept, though each record is still dispatched on the type
            // it carries itself.
            h.ShapeType = (ShapefileRow.RowType)shpReader.ReadInt32();
            Point xyMin = new Point();
            Point xyMax = new Point();
            xyMin.X = shpReader.ReadDouble(); //Minimum X
            xyMin.Y = shpReader.ReadDouble(); //Minimum Y
            xyMax.X = shpReader.ReadDouble(); //Maximum X
            xyMax.Y = shpReader.ReadDouble(); //Maximum Y
            shpReader.ReadDouble(); //Minimum Z
            shpReader.ReadDouble(); //Maximum Z
            shpReader.ReadDouble(); //Minimum M
            shpReader.ReadDouble(); //Maximum M
            // Rect takes a corner and a size, so the extent is built from the minimum and the
            // differences; e.g. min (10, 20) and max (15, 28) give a rect at (10, 20) of width 5
            // and height 8.
            h.Bounds = new Rect(xyMin.X, xyMin.Y, xyMax.X - xyMin.X, xyMax.Y - xyMin.Y);

            if (dbfReader != null)
            {
                //only parse DBF header if it is found
                int dbfVersion = dbfReader.ReadByte(); //03 version number
                // Only a first byte of 3 is accepted; any other value is reported as a corrupt
                // attribute file.
                if (dbfVersion != 3)
                {
                    throw new Exception(SR.GetString("Exception_CorruptDbfFileWrongVersion"));
                }
                dbfReader.ReadByte(); // year of last update
                dbfReader.ReadByte(); // month of last update
                dbfReader.ReadByte(); // day of last update
                dbfReader.ReadUInt32(); // number of records
                dbfReader.ReadUInt16(); // number of header bytes
                // Record width in bytes, including the one leading deleted-flag byte; it bounds
                // the descriptor loop below.
                ushort recordBytes = dbfReader.ReadUInt16();
                dbfReader.ReadBytes(2); // reserved, all 0
                dbfReader.ReadBytes(1); // dBase IV encryption flag
                dbfReader.ReadBytes(1); // multi-user flag
                dbfReader.ReadBytes(4); // production mdx flag, found in dBase IV
                dbfReader.ReadBytes(8); // language driver id, used in dBase IV
                dbfReader.ReadBytes(1); // reserved, 00
                dbfReader.ReadBytes(1); // reserved, 00
                dbfReader.ReadBytes(2); // reserved, 00

                // Descriptors are read until their widths sum to at least the record width minus
                // the flag byte, so their count comes from the widths rather than a stored count.
                // E.g. with recordBytes 31 and fields of width 10 and 20, two descriptors are read
                // and the loop stops at bytesRead 30.
                int bytesRead = 0;
                while (bytesRead < recordBytes - 1)
                {
                    XBaseField field = new XBaseField();
                    // Names occupy 11 bytes; only the first 10 are decoded and NUL padding is
                    // stripped.
                    field.Name = Encoding.UTF8.GetString(dbfReader.ReadBytes(11), 0, 10).Replace("\0", "");
                    field.Type = dbfBaseDataTypes[Encoding.UTF8.GetString(dbfReader.ReadBytes(1), 0, 1)[0]];
                    dbfReader.ReadBytes(4); // field memory address, not used
                    field.Length = dbfReader.ReadByte();
                    // Skipping these bytes completes the 32-byte descriptor (11 + 1 + 4 + 1 + 15)
                    // so the next one starts at its boundary.
                    dbfReader.ReadBytes(15); // decimal count and reserved bytes
                    h.dbfBaseFields.Add(field);
                    bytesRead += field.Length;
                }
                

                // A 0x0D byte must follow the last descriptor; any other byte means the descriptor
                // list and the record width disagree.
                if (dbfReader.ReadByte() != 13) // required header terminator
                {
                    throw new Exception(SR.GetString("Exception_CorruptDbfFileMissingFieldDescriptor"));
                }
            }

            return h;
        }

        /// <summary>
        /// Reads one shape record and, if an attribute reader is present, its matching attribute
        /// record, returning the geometry with the attributes attached. The header must come from
        /// ReadHeader on the same attribute stream so the field widths line up.
        /// </summary>
        public static ShapefileRow ReadShape(Header shapeHeader, BinaryReader shpReader, BinaryReader dbfReader)
        {
            // Both values are read to advance past the 8-byte big-endian record header; the
            // results are discarded.
            swap(shpReader.ReadInt32()); // record number
            swap(shpReader.ReadInt32()); // content length
            // Unlike the record header, the shape type is little-endian and is read without
            // swapping.
            ShapefileRow.RowType type =  (ShapefileRow.RowType)shpReader.ReadInt32();
            ShapefileRow s = null;
            // Point, polyline, polygon and the Z forms of polyline and polygon are handled; any
            // other type leaves s null and throws below.
            switch (type)
            {
                case ShapefileRow.RowType.Point:
                    s = ReadSymbol(shpReader);
                    break;
                case ShapefileRow.RowType.PolyLine:
                    s = ReadPath(shpReader);
                    break;
                case ShapefileRow.RowType.Polygon:
                    s = ReadSurface(shpReader);
                    break;
                case ShapefileRow.RowType.PolyLineZ:
                    s = ReadPathZ(shpReader);
                    break;
                case ShapefileRow.RowType.PolygonZ:
                    s = ReadSurfaceZ(shpReader);
                    break;
            }
            if (s == null)
            {
                throw new Exception(string.Format(SR.GetString("Exception_CorruptShapefileFailToRead"), type.ToString()));
            }

            if (dbfReader != null)
            {
                // Consuming the one-byte deleted flag puts the field values that follow at their
                // declared offsets; the flag's value is not checked.
                dbfReader.ReadBytes(1); // record deleted flag, 1 = deleted
                foreach (XBaseField field in shapeHeader.dbfBaseFields)
                {
                    // Each field is read at its full declared width even when its value is then
                    // dropped, so the next field and the next record start where expected.
                    byte[] value = dbfReader.ReadBytes(field.Length);
                    string strValue = Encoding.UTF8.GetString(value, 0, field.Length);
                    switch (field.Type)
                    {
                        case XBaseDataType.Number:
                            {
                                double dValue;
                                // Parsing with the invariant culture makes '.' the decimal point
                                // regardless of host settings; text that fails to parse, such as
                                // an all-blank field, adds no attribute, so rows can carry
                                // different attribute sets.
                                if (double.TryParse(strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dValue))
                                {
                                    s.Attributes.Add(new KeyValuePair<string, object>(field.Name, dValue));
                                }
                                break;
                            }
                        case XBaseDataType.FloatingPoint:
                            {
                                float fValue;
                                if (float.TryParse(strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out fValue))
                                {
                                    s.Attributes.Add(new KeyValuePair<string, object>(field.Name, fValue));
                                }
                                break;
                            }
                        case XBaseDataType.Character:
                            {
                                // Character values are padded with spaces to the field width, so
                                // they are trimmed.
                                s.Attributes.Add(new KeyValuePair<string, object>(field.Name, strValue.Trim()));
                                break;
                            }
                        case XBaseDataType.Date:
                            {
                                DateTime dValue;
                                // The stored form is eight digits, year then month then day; if
                                // that fails, a general parse in the current culture is tried, and
                                // a value neither parse accepts adds no attribute.
                                if (DateTime.TryParseExact(strValue.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue)
                                    || DateTime.TryParse(strValue, out dValue))
                                {
                                    s.Attributes.Add(new KeyValuePair<string, object>(field.Name, dValue));
                                }
                                break;
                            }
                        case XBaseDataType.Logical:
                            {
                                // Accepts T, Y, F or N in either case; T and Y become true, F and
                                // N false, and any other value, such as '?', adds no attribute.
                                string lValue = strValue.Trim().ToUpperInvariant();
                                if (lValue == "T" || lValue == "Y" || lValue == "F" || lValue == "N")
                                {
                                    s.Attributes.Add(new KeyValuePair<string, object>(field.Name, lValue == "T" || lValue == "Y"));
                                }
                                break;
                            }
                        case XBaseDataType.Integer:
                            {
                                // Integer fields hold binary data rather than text, so the first
                                // four bytes are converted directly; BitConverter uses the host's
                                // byte order.
                                s.Attributes.Add(new KeyValuePair<string, object>(field.Name, BitConverter.ToInt32(value, 0)));
                                break;
                            }
                        default:
                            // Memo, binary and the other unconverted kinds have no case above, so
                            // any such field makes the whole record fail.
                            throw new Exception(SR.GetString("Exception_UnrecognizedFieldType"));
                    }
                }
            }

            return s;
        }
        

        // swaps a little-endian int to a big-endian int or vice-versa
        private static int swap(int i)
        {
            // Reverses the four bytes; e.g. the file code 9994 (0x0000270A) stored big-endian is
            // read as 0x0A270000 and swaps back to 0x0000270A. The top-byte mask is widened to
            // long so it is not a negative int and the shift brings in no sign bits; the cast back
            // to int restores the sign.
            return (int)(((i & 0xFF) << 24) |
                        ((i & 0xFF00) << 8) |
                        ((i & 0xFF0000) >> 8) |
                        ((i & (long)0xFF000000) >> 24));
        }

        // part and point counts must fit into the bytes that remain in the stream
        private static void ValidateCounts(BinaryReader shpReader, ShapefileRow.RowType type, int numParts, int numPoints)
        {
            // Each part index takes 4 bytes and each point 16, so larger counts cannot fit; e.g.
            // with 160 bytes left, more than 10 points fails before any array is sized. Reading
            // Length and Position needs a seekable stream.
            long remaining = shpReader.BaseStream.Length - shpReader.BaseStream.Position;
            if (numParts < 0 || numPoints < 0 || numParts > remaining / 4 || numPoints > remaining / 16)
            {
                throw new Exception(string.Format(SR.GetString("Exception_CorruptShapefileFailToRead"), type.ToString()));
            }
        }

        // part start indexes must be ascending and lie within the point count
        private static void ValidateParts(int[] parts, int numPoints, ShapefileRow.RowType type)
        {
            for (int i = 0; i < parts.Length; i++)
            {
                // Indexes must be non-decreasing and within 0..numPoints, which keeps each part
                // size the readers compute non-negative; e.g. parts {0, 5, 3} fail at the third
                // entry.
                if (parts[i] < 0 || parts[i] > numPoints || (i > 0 && parts[i] < parts[i - 1]))
                {
                    throw new Exception(string.Format(SR.GetString("Exception_CorruptShapefileFailToRead"), type.ToString()));
                }
            }
        }

        /// <summary>
        /// A point record is just X then Y, with no bounding box or counts.
        /// </summary>
        private static ShapefileRow ReadSymbol(BinaryReader shpReader)
        {
            Point pos = new Point();
            pos.X = shpReader.ReadDouble();
            pos.Y = shpReader.ReadDouble();
            return new ShapefileRow() { Type = ShapefileRow.RowType.Point, Origin = pos };

        }

        /// <summary>
        /// After the 2D data come a Z range, one Z per point, an M range and one M per point; all
        /// are read only to move the stream to the next record.
        /// </summary>
        private static ShapefileRow ReadPathZ(BinaryReader shpReader)
        {
            int numParts;
            int numPoints;
            ShapefileRow p = ReadPath(shpReader, out numParts, out numPoints);
            shpReader.ReadDouble(); //zMin
            shpReader.ReadDouble(); //zMax
            for (int i = 0; i < numPoints; i++)
            {
                shpReader.ReadDouble(); //z
            }
            shpReader.ReadDouble(); //mMin
            shpReader.ReadDouble(); //mMax
            for (int i = 0; i < numPoints; i++)
            {
                shpReader.ReadDouble(); //m
            }
            return p;
        }

        /// <summary>
        /// Reads the bounding box, the part and point counts, the part start indexes, then the
        /// points, splitting them into one polyline per part; the counts are passed out so the Z
        /// reader knows how many values follow.
        /// </summary>
        private static ShapefileRow ReadPath(BinaryReader shpReader, out int numParts, out int numPoints)
        {
            Point p = new Point();
            Point min = new Point();
            Point max = new Point();
            min.X = shpReader.ReadDouble();
            min.Y = shpReader.ReadDouble();
            max.X = shpReader.ReadDouble();
            max.Y = shpReader.ReadDouble();
            Rect bounds = new Rect(min.X, min.Y, max.X - min.X, max.Y - min.Y);

            numParts = shpReader.ReadInt32();
            numPoints = shpReader.ReadInt32();
            ValidateCounts(shpReader, ShapefileRow.RowType.PolyLine, numParts, numPoints);
            int[] parts = new int[numParts];
            for (int i = 0; i < numParts; i++)
            {
                parts[i] = shpReader.ReadInt32();
            }
            ValidateParts(parts, numPoints, ShapefileRow.RowType.PolyLine);

            MapPolylineCollection polylines = new MapPolylineCollection();
            for (int i = 0; i < numParts; i++)
            {
                // A part runs from its start index to the next part's start, or to numPoints for
                // the last part; e.g. parts {0, 4} with 10 points give sizes 4 and 6.
                int end = ((i < numParts - 1) ? parts[i + 1] : numPoints);
                int size = end - parts[i];
                MapPolyline collection = new MapPolyline();
                collection.Capacity = size - 1;
                for (int j = 0; j < size; j++)
                {
                    p.X = shpReader.ReadDouble();
                    p.Y = shpReader.ReadDouble();
                    collection.Add(p);
                }
                // Parts with no points are not added to the row.
                if (collection.Count > 0)
                {
                    polylines.Add(collection);
                }
            }

            return new ShapefileRow() { Type = ShapefileRow.RowType.PolyLine, PointCollections = polylines, Bounds = bounds };
        }

        /// <summary>
        /// Plain polylines have nothing after the points, so the counts are discarded.
        /// </summary>
        private static ShapefileRow ReadPath(BinaryReader shpReader)
        {
            int numParts;
            int numPoints;
            return ReadPath(shpReader, out numParts, out numPoints);
        }

        /// <summary>
        /// Same trailing Z and M layout as ReadPathZ, read after a polygon's rings.
        /// </summary>
        private static ShapefileRow ReadSurfaceZ(BinaryReader shpReader)
        {
            int numParts;
            int numPoints;
            ShapefileRow p = ReadSurface(shpReader, out numParts, out numPoints);
            shpReader.ReadDouble(); //zMin
            shpReader.ReadDouble(); //zMax
            for (int i = 0; i < numPoints; i++)
            {
                shpReader.ReadDouble(); //z
            }
            shpReader.ReadDouble(); //mMin
            shpReader.ReadDouble(); //mMax
            for (int i = 0; i < numPoints; i++)
            {
                shpReader.ReadDouble(); //m
            }
            return p;
        }

        private static ShapefileRow ReadSurface(BinaryReader shpReader)
        {
            int numParts;
            int numPoints;
            return ReadSurface(shpReader, out numParts, out numPoints);
        }
        /// <summary>
        /// Same layout as ReadPath, except that each part is a closed ring.
        /// </summary>
        private static ShapefileRow ReadSurface(BinaryReader shpReader, out int numParts, out int numPoints)
        {
            Point min = new Point();
            Point max = new Point();
            min.X = shpReader.ReadDouble();
            min.Y = shpReader.ReadDouble();
            max.X = shpReader.ReadDouble();
            max.Y = shpReader.ReadDouble();
            Rect bounds = new Rect(min.X, min.Y, max.X - min.X, max.Y - min.Y);

            Point p = new Point();
            numParts = shpReader.ReadInt32();
            numPoints = shpReader.ReadInt32();
            ValidateCounts(shpReader, ShapefileRow.RowType.Polygon, numParts, numPoints);
            int[] parts = new int[numParts];
            for (int i = 0; i < numParts; i++)
            {
                parts[i] = shpReader.ReadInt32();
            }
            ValidateParts(parts, numPoints, ShapefileRow.RowType.Polygon);
            MapPolylineCollection polylines = new MapPolylineCollection();
            for (int i = 0; i < numParts; i++)
            {
                int end = ((i < numParts - 1) ? parts[i + 1] : numPoints);
                int size = end - parts[i];
                MapPolyline collection = new MapPolyline();
                collection.Capacity = size;
                // the first point of a ring is repeated as its last point, so it is skipped
                p.X = shpReader.ReadDouble();
                p.Y = shpReader.ReadDouble();
                for (int j = 1; j < size; j++)
                {
                    p.X = shpReader.ReadDouble();
                    p.Y = shpReader.ReadDouble();
                    collection.Add(p);
                }
                // Dropping the first point leaves the closing repeat at the end; e.g. A, B, C, A
                // becomes B, C, A, and a ring left with fewer than two points is not added.
                if (collection.Count > 1)
                {
                    polylines.Add(collection);
                }
            }

            // The row is typed Polygon even for PolygonZ records, just as ReadPath types PolyLineZ
            // records as PolyLine.
            return new ShapefileRow() { Type = ShapefileRow.RowType.Polygon, PointCollections = polylines, Bounds = bounds };
        }
        #endregion
    }
}
