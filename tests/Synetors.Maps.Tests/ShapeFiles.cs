/*
 * Builds these files as byte arrays in memory; Polygon and Table are independent, and each returns
 * a new array.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace Synetors.Maps.Tests
{
    /// <summary>
    /// Writes a small ESRI shapefile (.shp) with one polygon record and its dBase table (.dbf).
    /// </summary>
    internal static class ShapeFiles
    {
        public static byte[] Polygon(params Point[] ring)
        {
            // The record content counted in 16-bit words: shape type, box, part count, point
            // count, one part index, and 16 bytes per point. Five points give (48 + 80) / 2 = 64.
            int contentWords = (4 + 32 + 4 + 4 + 4 + (16 * ring.Length)) / 2;
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            BigEndian(w, 9994);
            for (int i = 0; i < 5; i++)
            {
                w.Write(0);
            }

            // The file length in 16-bit words: 50 for the 100-byte header, 4 for the record
            // header, then the content.
            BigEndian(w, 50 + 4 + contentWords);
            w.Write(1000);
            w.Write(5);
            Box(w, ring);
            // Zeros for the Z and M ranges, which bring the header to 100 bytes.
            w.Write(new byte[32]);
            BigEndian(w, 1);
            BigEndian(w, contentWords);
            w.Write(5);
            Box(w, ring);
            w.Write(1);
            w.Write(ring.Length);
            // The single part starts at point index 0.
            w.Write(0);
            foreach (Point p in ring)
            {
                w.Write(p.X);
                w.Write(p.Y);
            }

            return stream.ToArray();
        }

        /// <summary>
        /// One record; each field is (name, type char, text of the value).
        /// </summary>
        public static byte[] Table(params Tuple<string, char, string>[] fields)
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            // One byte for the deletion flag plus each field's width, which is exactly the length
            // of its value text. For example, values "abc" and "42" give 6.
            int recordBytes = 1 + fields.Sum(f => f.Item3.Length);
            w.Write((byte)3);
            w.Write(new byte[] { 124, 1, 31 });
            w.Write(1u);
            // The header length is 32 bytes, then 32 per field descriptor, then the 0x0D
            // terminator; two fields give 97.
            w.Write((ushort)(32 + (32 * fields.Length) + 1));
            w.Write((ushort)recordBytes);
            w.Write(new byte[20]);
            foreach (var f in fields)
            {
                w.Write(Encoding.ASCII.GetBytes(f.Item1.PadRight(11, '\0')));
                w.Write((byte)f.Item2);
                w.Write(new byte[4]);
                w.Write((byte)f.Item3.Length);
                w.Write(new byte[15]);
            }

            w.Write((byte)13);
            // A space marks the record as not deleted.
            w.Write((byte)' ');
            foreach (var f in fields)
            {
                w.Write(Encoding.ASCII.GetBytes(f.Item3));
            }

            return stream.ToArray();
        }

        private static void Box(BinaryWriter w, Point[] points)
        {
            // Written in the order Xmin, Ymin, Xmax, Ymax; an empty ring makes Min throw.
            w.Write(points.Min(p => p.X));
            w.Write(points.Min(p => p.Y));
            w.Write(points.Max(p => p.X));
            w.Write(points.Max(p => p.Y));
        }

        private static void BigEndian(BinaryWriter w, int value)
        {
            // BitConverter gives bytes in machine order, so reversing them writes big-endian on a
            // little-endian host.
            w.Write(BitConverter.GetBytes(value).Reverse().ToArray());
        }
    }
}
