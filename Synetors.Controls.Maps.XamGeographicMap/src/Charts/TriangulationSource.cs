using System;
using System.Linq;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Collections.ObjectModel;
#if !SILVERLIGHT
#endif
using Synetors.Controls.Charts;
using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents exactly one triangle of a triangle mesh.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class Triangle
	{
        /// <summary>
        /// The index of the first vertex of this triangle.
        /// </summary>
        public int V1 { get; set; }

        /// <summary>
        /// The index of the second vertex of this triangle.
        /// </summary>
        public int V2 { get; set; }

        /// <summary>
        /// The index of the third vertex of this triangle.
        /// </summary>
        public int V3 { get; set; }
    }

    /// <summary>
    /// An object that represent the triangulation data defined in an ITF.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class TriangulationSource
	{
        /// <summary>
        /// Is the default spatial reference system used for saving ITFs.
        /// </summary>
        private const string CRS = "LOCAL_CS[]";

        /// <summary>
        /// Creates a new TriangulationSource that wraps the given point data.
        /// </summary>
        /// <param name="count">The number of points.</param>
        /// <param name="getXY">Returns the location of the point at an index.</param>
        /// <param name="getValue">Returns the value of the point at an index.</param>
        /// <returns>A TriangulationSource holding the points and their triangulation.</returns>
        public static TriangulationSource Create(int count, Func<int, System.Windows.Point> getXY, Func<int, float> getValue)
        {
            TriangulationSource retVal = new TriangulationSource();

            ObservableCollection<TriangulationSourcePointRecord> points = new ObservableCollection<TriangulationSourcePointRecord>();

            TriangulationSourcePointRecord record;
            Point xy;
            double[] xArray = new double[count];
            double[] yArray = new double[count];
            double x = 0;
            double y = 0;

            for (int i = 0; i < count; i++)
            {
                record = new TriangulationSourcePointRecord();
                xy = getXY(i);
                x = xy.X;
                y = xy.Y;
                record.Point = xy;
                record.Value = getValue(i);
                points.Add(record);
                xArray[i] = x;
                yArray[i] = y;
            }

            retVal.Points = points;

            Triangulator triangulator = new Triangulator(count, xArray, yArray);

            triangulator.Triangulate();

            retVal.Triangles = new ObservableCollection<Triangle>(triangulator.GetResult() ?? new List<Triangle>());

            return retVal;
        }

        /// <summary>
        /// Reads ITF data from a Stream.
        /// </summary>
        /// <param name="stream">A stream whose current position is at the beginning of the ITF data.</param>
        /// <returns>An ITF object populated.</returns>
        public static TriangulationSource LoadItf(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            return LoadItf(reader);
        }

        /// <summary>
        /// Reads the ITF data from a BinaryReader.
        /// </summary>
        /// <param name="reader">A BinaryReader reading the ITF from the beginning of the ITF.</param>
        /// <returns>An ITF object populated.</returns>
        public static TriangulationSource LoadItf(BinaryReader reader)
        {
            reader.ReadBytes(5);
            int vertex = reader.ReadInt32();
            int triangle = reader.ReadInt32();
            reader.ReadInt32();
            int coordinateSystemLength = reader.ReadInt32();
            if (vertex < 0 || triangle < 0 || coordinateSystemLength < 0)
            {
                throw new InvalidDataException("The ITF header contains a negative count or length.");
            }
            Stream baseStream = reader.BaseStream;
            if (baseStream != null && baseStream.CanSeek)
            {
                long required = (long)coordinateSystemLength + (long)vertex * 20L + (long)triangle * 12L;
                if (required > baseStream.Length - baseStream.Position)
                {
                    throw new EndOfStreamException();
                }
            }
            SkipBytes(reader, coordinateSystemLength);
            TriangulationSource retVal = new TriangulationSource();

            // read the vertices
            ObservableCollection<TriangulationSourcePointRecord> points = new ObservableCollection<TriangulationSourcePointRecord>();
            TriangulationSourcePointRecord record;
            for (int i = 0; i < vertex; i++)
            {
                record = new TriangulationSourcePointRecord();
                record.Point = new Point(reader.ReadDouble(), reader.ReadDouble());
                record.Value = reader.ReadSingle();
                points.Add(record);
            }

            retVal.Points = points;

            ObservableCollection<Triangle> triangles = new ObservableCollection<Triangle>();

            // read the triangles
            Triangle t;
            for (int i = 0; i < triangle; i++)
            {
                t = new Triangle();
                t.V1 = reader.ReadInt32();
                t.V2 = reader.ReadInt32();
                t.V3 = reader.ReadInt32();
                if (t.V1 < 0 || t.V1 >= vertex || t.V2 < 0 || t.V2 >= vertex || t.V3 < 0 || t.V3 >= vertex)
                {
                    throw new InvalidDataException("The ITF data contains a triangle vertex index out of range.");
                }
                triangles.Add(t);
            }

            retVal.Triangles = triangles;

            return retVal;
        }

        private static void SkipBytes(BinaryReader reader, int count)
        {
            byte[] buffer = new byte[Math.Min(count, 4096)];
            while (count > 0)
            {
                int read = reader.Read(buffer, 0, Math.Min(count, buffer.Length));
                if (read <= 0)
                {
                    throw new EndOfStreamException();
                }
                count -= read;
            }
        }

        /// <summary>
        /// A record for each point in the triangulation set along with its data value.
        /// </summary>
        public ObservableCollection<TriangulationSourcePointRecord> Points { get; set; }

        /// <summary>
        /// A triangle for each triangle in the triangulation set.
        /// </summary>
        public ObservableCollection<Triangle> Triangles { get; set; }

        /// <summary>
        /// Saves the content of this object to a stream in ITF format.
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        public void SaveItf(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(new char[] { 't', 'i', 'n', '0', '1' });
            writer.Write(this.Points.Count);
            writer.Write(this.Triangles.Count);
            int coordinateSystemLength = CRS.Length;
            int offset = 21 + coordinateSystemLength;
            writer.Write(offset);
            writer.Write(coordinateSystemLength);
            writer.Write(CRS.ToCharArray());

            for (int i = 0; i < this.Points.Count; i++)
            {
                Point p = this.Points[i].Point;
                writer.Write(p.X);
                writer.Write(p.Y);
                writer.Write(this.Points[i].Value);
            }

            for (int i = 0; i < this.Triangles.Count; i++)
            {
                writer.Write(this.Triangles[i].V1);
                writer.Write(this.Triangles[i].V2);
                writer.Write(this.Triangles[i].V3);
            }
            writer.Close();
            writer.Dispose();
        }
    }
}
